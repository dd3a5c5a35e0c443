/*
 * Fixed tree node for the system loading-image screen. Its Id and Title come from the screen
 * model, renaming and moving are refused, and it carries the screen's editor. The constructor
 * rejects a null screen model but stores the editor as given.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models
{
  /// <summary>
  /// Модель экрана системного заставки
  /// </summary>
  public class LoadingImageScreenNode : BaseTreeNode, ISystemScreenTreeNodeModel
  {
    public LoadingImageScreenNode(
      string title,
      IGraphicScreen editorModel,
      IGraphicEditor editor,
      IMessenger? messenger) : 
      base(title, Resources.LoadingScreen, messenger)
    {
      ScreenModel = editorModel ?? throw new ArgumentNullException(nameof(editorModel));
      Editor = editor;
    }

    protected override bool CanRenameNode
    {
      get
      {
        return false;
      }
    }

    public override Guid Id
    {
      get
      {
        return ScreenModel.Id;
      }
    }

    /// <summary>
    /// Only the getter is overridden; the inherited setter stops at CanRenameNode, so title
    /// assignments are ignored.
    /// </summary>
    public override string Title
    {
      get
      {
        return ScreenModel.Title;
      }
    }

    public override bool CanMoveTo(ITreeNode newParent, int position)
    {
      return false;
    }

    public override Image Image
    {
      get
      {
        return Resources.LoadingImageScreenIcon;
      }
    }

    /// <summary>
    /// Модель экрана системного заставки
    /// </summary>
    [Browsable(false)]
    public IGraphicScreen ScreenModel { get; }

    /// <summary>
    /// Редактор экрана
    /// </summary>
    [Browsable(false)]
    public IGraphicEditor Editor { get; }
  }
}
