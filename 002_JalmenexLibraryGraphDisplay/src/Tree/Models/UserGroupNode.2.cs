/*
 * Renamable group node for user screens; AddScreenCommand and UserScreenNode.CanMoveTo accept only
 * this group type as a screen container.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree.Messages;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models
{
  /// <summary>
  /// Группа для пользовательских экранов
  /// </summary>
  public class UserGroupNode : BaseGroupNode
  {
    public UserGroupNode(string? title, IMessenger? messenger) : base(title, Resources.ScreenGroup, messenger)
    {
    }
  }
}
