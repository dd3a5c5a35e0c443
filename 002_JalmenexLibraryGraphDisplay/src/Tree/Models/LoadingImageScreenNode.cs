/*
 * Fixed tree entry for the system loading-image screen. Its id and title come straight from the
 * wrapped screen model, it cannot be renamed or moved, and it exposes the screen and its editor to
 * ISystemScreenTreeNodeModel consumers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models;

public class LoadingImageScreenNode : BaseTreeNode, ISystemScreenTreeNodeModel
{
    public LoadingImageScreenNode(string title, IGraphicScreen editorModel, IGraphicEditor editor,
        IMessenger messenger)
        : base(title, Resources.LoadingScreen, messenger)
    {
        ScreenModel = editorModel ?? throw new ArgumentNullException(nameof(editorModel));
        Editor = editor;
    }

    #region BaseTreeNode

    protected override bool CanRenameNode => false;

    public override Guid Id => ScreenModel.Id;

    /// <summary>
    /// Only the getter is overridden; the inherited setter still runs but returns at once because
    /// CanRenameNode is false.
    /// </summary>
    public override string Title => ScreenModel.Title;

    public override bool CanMoveTo(ITreeNode newParent, int position)
    {
        return false;
    }

    public override Image Image => Resources.LoadingImageScreenIcon;

    #endregion

    #region ISystemScreenTreeNodeModel

    [Browsable(false)] public IGraphicScreen ScreenModel { get; }

    [Browsable(false)] public IGraphicEditor Editor { get; }

    #endregion
}
