/*
 * Contract for a debug-view shape that reports its value type and bounds, takes new values as raw
 * bytes, and resets.
 */
using System.Drawing;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Compiling.OnlineDebugging
{
    public interface IOnlineDebugElementShape
    {
        //获取数值类型
        VariableType TypeValue { get; }

        //获取边界区域
        Rectangle GetBounds();

        //设置新值
        void SetNewValue(byte[] value);

        //复位
        void ResetValue();
    }
}
