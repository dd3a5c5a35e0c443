/*
 * Tree node that fronts a user screen model: Id, Title and transitions are read from the
 * IUserGraphicScreen rather than from base fields. It also carries the services other code needs
 * for that screen, such as its editor, visualization root, variable selector, transitions
 * repository, host variable manager and messenger, all hidden from the property grid. A rename is
 * made unique among siblings, written to the screen model and announced with a
 * ScreenNameChangeMessage. Moves are allowed only into user groups.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor;
using Jalmenex.LibraryGraphDisplay.Tree.Messages;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models
{
  /// <summary>
  ///   Модель узла дерева экранов, ссылающегося на пользовательский экран
  /// </summary>
  public class UserScreenNode : BaseTreeNode, IScreenTreeNodeModel
  {
    protected readonly IUserGraphicScreen _editorModel;

    public UserScreenNode(
      string title,
      IUserGraphicScreen editorModel,
      IMessenger? messenger,
      IGraphicEditor editor,
      IVisualizationRoot visualizationRoot,
      IVariableSelector variableSelector,
      ITransitionsRepository transitionsRepository,
      IHostVariableManager hostVariableManager) : base(title, Resources.Screen, messenger)
    {
      _editorModel = editorModel;
      Editor = editor;
      // The editor model and editor are stored unchecked. The remaining dependencies, including
      // the messenger, throw ArgumentNullException when null.
      VisualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
      VariableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
      TransitionsRepository = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));
      HostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));
      Messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
    }

    public override string? Title
    {
      get
      {
        return _editorModel.Title;
      }

      set
      {
        if (!CanRenameNode)
        {
          return;
        }

        // A blank name makes ValidateNameChange return the base _title, which is the title given
        // to the constructor, and that is what the screen model receives.
        _editorModel.Title = ValidateNameChange(value);
        // Sent after the model is updated, so FullName already holds the new title; renaming to S
        // inside group A reports "A.S".
        Messenger.Send(new ScreenNameChangeMessage(Id, _editorModel.Title, FullName));
        OnPropertyChanged(nameof(Title));
      }
    }

    public override Guid Id
    {
      get
      {
        return _editorModel.Id;
      }
    }

    /// <summary>
    ///   Модель экрана
    /// </summary>
    [Browsable(false)]
    public IUserGraphicScreen ScreenModel
    {
      get
      {
        return _editorModel;
      }
    }

    public override Image Image
    {
      get
      {
        return Resources.Screen_16;
      }
    }

    public override bool CanMoveTo(ITreeNode newParent, int position)
    {
      return newParent is UserGroupNode;
    }

    [Editor(typeof(TransitionsEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(TransitionsPropertyConverter))]
    [LocalizableDisplayName("Transitions")]
    [LocalizableCategory("Parameters")]
    public IEnumerable<ITransition> ScreenTransitions
    {
      get
      {
        return _editorModel.Transitions;
      }

      set
      {
        // The assigned value is not stored. The setter only raises PropertyChanged, and the getter
        // always reads the screen model's transitions.
        OnPropertyChanged(nameof(ScreenTransitions));
      }
    }

    /// <summary>
    /// Редактор экрана
    /// </summary>
    [Browsable(false)]
    public IGraphicEditor Editor { get; }

    /// <summary>
    ///   Была устанвоена связь со средой симуляции/визуализации - FBD
    /// </summary>
    [Browsable(false)]
    public IVisualizationRoot VisualizationRoot { get; }

    [Browsable(false)]
    public IVariableSelector VariableSelector { get; }

    /// <summary>
    /// Позволяет получать имена экранов по идентификаторам
    /// </summary>
    [Browsable(false)]
    public ITransitionsRepository TransitionsRepository { get; }

    [Browsable(false)]
    public IHostVariableManager HostVariableManager { get; }

    [Browsable(false)]
    public IMessenger Messenger { get; }
  }
}
