/*
 * Group node for system screens whose title is fixed because CanRenameNode is false, and whose
 * description is the screen-group resource text.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models;

public class SystemGroupNode : BaseGroupNode
{
    public SystemGroupNode(string title, IMessenger messenger) : base(title, Resources.ScreenGroup, messenger)
    {
    }

    protected override bool CanRenameNode => false;
}
