/*
 * Host for interface modules such as RS-485: beyond the module host it takes slot swap notices,
 * hands out the variable function manager, command manager and variable collection controller,
 * keeps interface default settings, and picks variable descriptors and free Modbus addresses.
 */
using Jalmenex.ProgrammableRelay;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IModuleInterfaceHost : IModuleHost, IShowingMessage, IDeviceDescriptor
    {
        void OnSlotNumberSwaped(INodeContainer sender, int oldNumber, int newNumber);
        NetworkVariableFunctionManager GetVariableFunctionManager();
        bool SelectVariableDescriptor(VariableType variableType, ref IVariableDescriptor variableDescriptor);
        object GetInterfaceDefaultSettings();
        void SetInterfaceDefaultSettings(object data);
        IVariableCollectionController GetVariableCollectionController ();
        Managers.CommandManager GetCommandManager();

        // Members the RS-485 interface (013) calls.
        IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes, IVariableDescriptor variableDescriptor = null);
        /// <summary>
        /// The new modifier hides IModuleHost.GetFreeSlotNumber: a call through this interface gets
        /// the Result&lt;uint&gt; form, a call through IModuleHost the plain uint form.
        /// </summary>
        new Jalmenex.General.Result<uint> GetFreeSlotNumber();
        string GetInitialNetDeviceLocalDirectory();
        System.Threading.Tasks.Task<IEnumerable<string>> RunDeviceTemplateConverter(IEnumerable<string> fileNames);
        bool GetFreeModbusAddress(IRs485DeviceInfo device, VariableType variableType, IEnumerable<StorageDescription> storages, out uint register, out uint bit);
    }
}
