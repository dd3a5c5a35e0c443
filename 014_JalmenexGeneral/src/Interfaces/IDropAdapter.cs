/*
 * Names a data format and maps dropped data to the real object.
 */
namespace Jalmenex.General.Interfaces
{
    public interface IDropAdapter
    {
        string FormatData { get; }

        object GetRealObject(object data);
    }
}
