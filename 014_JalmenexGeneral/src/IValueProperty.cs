/*
 * Defines a bounded value with a bool-returning setter, an export value and type, and a change
 * trigger.
 */
namespace Jalmenex.General
{
    public interface IValueProperty
    {
        object Value { get; set; }

        object MinValue { get; set; }

        object MaxValue { get; set; }

        bool SetValue(object value);

        object GetExportValue();

        void PerformValueChanged();

        string GetExportType();
    }
}
