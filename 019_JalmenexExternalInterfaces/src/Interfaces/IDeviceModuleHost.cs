/*
 * Host for device modules: combines module host, messages, device and module descriptions and wait
 * cursors, and manages device modules.
 */
using Jalmenex.ProgrammableRelay;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IDeviceModuleHost : IModuleHost, IShowingMessage, IDeviceDescriptor, IModuleDescriptionSource, IWaitingOperation
    {
        INodeContainer GetDeviceModuleContainer();
        void AddDeviceModule(IModelInfo deviceModuleModel);
        void RemoveDeviceModule(IModelInfo deviceModuleModel);
        T GetElement<T>(System.Guid elementId);
        void Sort(NTreeNodeCollection nodeCollection);
        /// <summary>
        /// Ref parameter: the current descriptor goes in and a chosen one can come back through it.
        /// </summary>
        bool SelectVariableDescriptor(VariableType variableType, ref IVariableDescriptor variableDescriptor);
    }
}
