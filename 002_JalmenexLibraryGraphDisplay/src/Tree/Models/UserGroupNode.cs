/*
 * User-created screen group that carries a style id for the property grid and can move only within
 * the root, after the system groups. It subscribes to StyleModifiedMessage so that it keeps
 * referencing a style whose label changes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.StyleSelection;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Tree.Editors;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models;

public class UserGroupNode : BaseGroupNode
{
    private Guid _styleId;

    public UserGroupNode(string title, IMessenger messenger) : base(title, Resources.ScreenGroup, messenger)
    {
        // StyleIdPropertyConverter shows Guid.Empty as the system style.
        _styleId = Guid.Empty;
        messenger.Register<UserGroupNode, StyleModifiedMessage>(this, (r, m) => r.OnStyleModified(m));
    }

    #region Style

    [TypeConverter(typeof(StyleIdPropertyConverter))]
    [LocalizableDisplayName(nameof(Resources.Style))]
    [LocalizableCategory(nameof(Resources.Parameters))]
    [Editor(typeof(StyleIdEditor), typeof(UITypeEditor))]
    public Guid StyleId
    {
        get => _styleId;
        set
        {
            if (_styleId == value)
            {
                return;
            }

            _styleId = value;
            OnPropertyChanged(nameof(StyleId));
        }
    }

    private void OnStyleModified(StyleModifiedMessage message)
    {
        if (StyleId == message.OldLabel)
        {
            StyleId = message.NewLabel;
        }
    }

    #endregion

    #region BaseGroupNode

    public override bool CanMoveTo(ITreeNode newParent, int position)
    {
        if (newParent is not RootNode root)
        {
            return false;
        }

        // A negative position means the end, and a larger one is clamped to the last index. With
        // five root children, two of them system groups, position -1 gives 4 and is allowed, while
        // position 1 gives 1 and is refused because it lies among the system groups.
        var effectivePosition = position < 0
            ? root.Children.Count - 1
            : Math.Min(position, root.Children.Count - 1);
        var systemNodeCount = root.Children.Count(node => node is SystemGroupNode);
        return effectivePosition >= systemNodeCount;
    }

    #endregion
}
