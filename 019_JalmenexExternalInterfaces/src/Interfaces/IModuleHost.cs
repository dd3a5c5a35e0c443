/*
 * Host services for modules: messages, device description, context commands for a node, a free
 * slot number and the selected node.
 */
using Jalmenex.ProgrammableRelay;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IModuleHost : IShowingMessage, IDeviceDescriptor
    {
        NCommand[] GetContextCommands(TreeNodeEx ownerNode);
        uint GetFreeSlotNumber();
        NTreeNode GetSelectedTreeNode();
    }
}
