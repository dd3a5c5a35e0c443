/*
 * Group node that reports CanRenameNode as false; its description is Resources.ScreenGroup.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models
{
  public class SystemGroupNode : BaseGroupNode
  {
    protected override bool CanRenameNode
    {
      get
      {
        return false;
      }
    }

    public SystemGroupNode(string? title, IMessenger? messenger) 
      : base(title, Resources.ScreenGroup, messenger)
    {
    }
  }
}
