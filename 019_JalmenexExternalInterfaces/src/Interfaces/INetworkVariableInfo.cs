using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    /// <summary>
    /// Network variable tied to a group name and its RS-485 variable model.
    /// </summary>
    public interface INetworkVariableInfo
    {
        string GroupName { get; }
        IRs485VariableInfo VariableModel { get; }
    }
}
