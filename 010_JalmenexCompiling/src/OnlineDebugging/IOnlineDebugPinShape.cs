/*
 * Pin shown during online debugging, with bounds, background colour, a typed value set from raw
 * bytes or reset, and freezing of value changes.
 */
namespace Jalmenex.Compiling.OnlineDebugging
{
    using Jalmenex.ProgrammableRelay;
    using System.Drawing;

    public interface IOnlineDebugPinShape
    {
        Rectangle GetBounds();
        void SetNewValue(byte[] value);
        void ResetValue();
        void SetBackgroundColor(Color color);
        void FreezeChangeValue();
        void UnfreezeChangeValue();

        VariableType TypeValue { get; }
    }
}
