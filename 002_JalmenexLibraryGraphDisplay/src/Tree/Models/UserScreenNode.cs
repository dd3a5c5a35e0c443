/*
 * Tree node for a user screen that keeps its title, id and transitions in the wrapped
 * IUserGraphicScreen model and carries the services a screen editor needs. Renames are validated
 * against sibling titles and announced with a ScreenNameChangeMessage carrying the new full name.
 * The background color is editable only when the model is also an IGraphicalUserScreen, and
 * otherwise the ICustomTypeDescriptor implementation hides that property from the property grid.
 * Most other descriptor calls are forwarded to TypeDescriptor for the runtime type.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ColorSelection;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor;
using System.ComponentModel;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models;

public class UserScreenNode : BaseTreeNode
    , IScreenTreeNodeModel, ICustomTypeDescriptor
{
    /// <summary>
    /// Backing model for the title, id, transitions and background color; the node holds no copy of
    /// these values.
    /// </summary>
    protected readonly IUserGraphicScreen _editorModel;

    public UserScreenNode
    (
        string title,
        IUserGraphicScreen editorModel,
        IMessenger messenger,
        IGraphicEditor editor,
        IVisualizationRoot visualizationRoot,
        IVariableSelector variableSelector,
        ITransitionsRepository transitionsRepository,
        IHostVariableManager hostVariableManager
    )
        : base(title, Resources.Screen, messenger)
    {
        _editorModel = editorModel;
        Editor = editor;
        // Every dependency except the editor model and editor is null-checked here, so a missing
        // one fails at construction rather than on first use.
        VisualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
        VariableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
        TransitionsRepository = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));
        HostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));
        Messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
    }

    #region BaseTreeNode

    public override string Title
    {
        get => _editorModel.Title;
        set
        {
            if (!CanRenameNode)
            {
                return;
            }

            // The validated title is written to the screen model before the message is built, so
            // the message carries the final title and a FullName computed from it.
            _editorModel.Title = ValidateNameChange(value);
            Messenger.Send(new ScreenNameChangeMessage(Id, _editorModel.Title, FullName));
            OnPropertyChanged(nameof(Title));
        }
    }

    public override Guid Id => _editorModel.Id;

    [Browsable(false)] public IUserGraphicScreen ScreenModel => _editorModel;

    public override Image Image => Resources.Screen_16;

    /// <summary>
    /// Screens may sit only inside user groups; the position is ignored.
    /// </summary>
    public override bool CanMoveTo(ITreeNode newParent, int position)
    {
        return newParent is UserGroupNode;
    }

    #endregion

    #region IScreenTreeNodeModel
    [Editor(typeof(TransitionsEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(TransitionsPropertyConverter))]
    [LocalizableDisplayName(nameof(Resources.Transitions))]
    [LocalizableCategory(nameof(Resources.Parameters))]
    public IEnumerable<ITransition> ScreenTransitions
    {
        get => _editorModel.Transitions;
        // Assignment stores nothing, because the transitions live in the screen model; the setter
        // only raises PropertyChanged.
        set => OnPropertyChanged(nameof(ScreenTransitions));
    }

    [LocalizableDisplayName(nameof(Resources.ScreenBackground))]
    [LocalizableCategory(nameof(Resources.Parameters))]
    [Editor(typeof(ColorEditor), typeof(UITypeEditor))]
    [TypeConverter(typeof(ColorCodeToStringConverter))]
    public long ScreenBackgroundColor
    {
        // Screens whose model is not an IGraphicalUserScreen report a fixed fallback value and
        // ignore writes.
        get => (_editorModel as IGraphicalUserScreen)?.BackgroundColor ?? 0xFFFFFFFF;
        set
        {
            if (_editorModel is not IGraphicalUserScreen graphicalModel)
            {
                return;
            }

            // Equal values return early, so no ScreenBackgroundColorChangedMessage is sent for an
            // edit that changes nothing.
            if (graphicalModel.BackgroundColor == value)
            {
                return;
            }

            graphicalModel.BackgroundColor = value;
            Messenger.Send(new ScreenBackgroundColorChangedMessage());
            OnPropertyChanged(nameof(ScreenBackgroundColor));
        }
    }

    [Browsable(false)]
    public IGraphicEditor Editor { get; }

    [Browsable(false)]
    public IVisualizationRoot VisualizationRoot { get; }

    [Browsable(false)]
    public IVariableSelector VariableSelector { get; }

    [Browsable(false)]
    public ITransitionsRepository TransitionsRepository { get; }

    [Browsable(false)]
    public IHostVariableManager HostVariableManager { get; }

    [Browsable(false)]
    public IMessenger Messenger { get; }

    #endregion

    #region ICustomTypeDescriptor

    string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(GetType());

    string ICustomTypeDescriptor.GetComponentName() => TypeDescriptor.GetComponentName(GetType());

    EventDescriptor? ICustomTypeDescriptor.GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(GetType());

    TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(GetType());

    PropertyDescriptor? ICustomTypeDescriptor.GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(GetType());

    AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(GetType());

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => TypeDescriptor.GetEvents(GetType());

    EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[]? attributes) => TypeDescriptor.GetEvents(GetType(), attributes);

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
    {
        // The parameterless overload delegates to the filtered one with no attribute filter, so
        // both apply the same background-color rule.
        return ((ICustomTypeDescriptor) this).GetProperties(null);
    }

    PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[]? attributes)
    {
        var standardProperties = TypeDescriptor.GetProperties(GetType(), attributes)
            .Cast<PropertyDescriptor>()
            .ToList();
        // The background color descriptor is always removed and is re-added, at the end of the
        // list, only for graphical models; for them it moves after the other properties, and for
        // the rest it is absent.
        var backgroundColorProperty = standardProperties.First(p => p.Name == nameof(ScreenBackgroundColor));
        standardProperties.Remove(backgroundColorProperty);
        if (_editorModel is IGraphicalUserScreen)
        {
            standardProperties.Add(backgroundColorProperty);
        }
        return new PropertyDescriptorCollection(standardProperties.ToArray());
    }

    object? ICustomTypeDescriptor.GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(GetType(), editorBaseType);

    /// <summary>
    /// All property descriptors are resolved against this node itself.
    /// </summary>
    object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor? pd) => this;

    #endregion
}
