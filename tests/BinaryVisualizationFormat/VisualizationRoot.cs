using System.Windows;
using System.Windows.Media;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.Tests.BinaryVisualizationFormat
{
    // Small implementations of 003's interfaces: the display project that 002 hands to 011.
    class Variable : IVariable
    {
        /// <summary>
        /// Each instance gets a fresh Id, so two variables never share one, which the lookup in
        /// Root.GetVariableById relies on.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();
        public string Name { get; set; }
        /// <summary>
        /// Never empty, so every variable counts as bound.
        /// </summary>
        public bool IsEmpty => false;
        public VariableType Type { get; set; }
    }

    class Property : IElementProperty, IFormatterType
    {
        /// <summary>
        /// The type is fixed at construction; only Value and FormatterType can change afterwards.
        /// </summary>
        public Property(string name, object value, VariableType type) { Name = name; Value = value; TypeProperty = type; }
        public object Value { get; set; }
        public string Name { get; }
        public Guid Id { get; } = Guid.NewGuid();
        public string DisplayName => Name;
        public VariableType TypeProperty { get; }
        public FormatterType FormatterType { get; set; }
    }

    class VariableProperty : Property, IVariableProperty
    {
        /// <summary>
        /// Value holds the Variable itself, and the property takes the variable's type.
        /// </summary>
        public VariableProperty(string name, Variable variable) : base(name, variable, variable.Type) { }
        /// <summary>
        /// VariablesIds and SelectNotEmptyVariables cast Value, so they need Value to hold an
        /// IVariable.
        /// </summary>
        public IEnumerable<Guid> VariablesIds => new[] { ((IVariable)Value).Id };
        public IEnumerable<IVariable> SelectNotEmptyVariables() => new[] { (IVariable)Value };
        /// <summary>
        /// Clears the binding whatever id is given, since this property binds exactly one variable.
        /// </summary>
        public void RemoveVariableById(Guid variableId) => Value = null;
        /// <summary>
        /// The old value must be an IVariable, as Value is here.
        /// </summary>
        public IEnumerable<Guid> GetVariableIdsFromOldValue(object oldValue) => new[] { ((IVariable)oldValue).Id };
        public bool IsReadWriteBinding => true;
        public bool IsVariableReadOnly(IControl control) => false;
    }

    class Control : IControl
    {
        /// <summary>
        /// The properties array is kept as given and not copied.
        /// </summary>
        public Control(string name, params IElementProperty[] properties) { Name = name; Properties = properties; }
        public Guid Id { get; } = Guid.NewGuid();
        public IEnumerable<IElementProperty> Properties { get; }
        public string Title => Name;
        public string Name { get; }
        public bool IsSetsVariableBindingToReadonly => false;
        public void VerifyValue(ref object value, IPropertyValidator validator) { }
    }

    class Screen : IUserGraphicScreen
    {
        /// <summary>
        /// The controls serve both as the screen's controls and as its interactive elements.
        /// </summary>
        public Screen(params IControl[] controls) { ControlElements = controls; }
        public Guid Id { get; } = Guid.NewGuid();
        public string FullName => Title;
        public string Title { get; set; }
        /// <summary>
        /// Properties, device buttons and transitions are always empty, with a new array on each
        /// read.
        /// </summary>
        public IEnumerable<IElementProperty> Properties => new IElementProperty[0];
        public IEnumerable<IControl> ControlElements { get; set; }
        public IEnumerable<IDeviceButton> DeviceButtons => new IDeviceButton[0];
        public IEnumerable<IControl> InteractiveElements => ControlElements;
        public IEnumerable<ITransition> Transitions => new ITransition[0];
    }

    /// <summary>
    /// One object serves 011 as visualization root, variable selector, theme source and device
    /// formatting configuration.
    /// </summary>
    class Root : IVisualizationRoot, IVariableSelector, IReadOnlyThemeManager, IDeviceFormattingConfiguration
    {
        public Root(Variable[] variables, params IUserGraphicScreen[] screens) { Variables = variables; UserScreens = screens; }
        public Variable[] Variables { get; }
        public IEnumerable<IUserGraphicScreen> UserScreens { get; }
        public IEnumerable<IGraphicScreen> SystemScreens => new IGraphicScreen[0];
        /// <summary>
        /// The tree and name lookups below always return null, so a caller that needs screen trees
        /// gets nothing from this root.
        /// </summary>
        public IEnumerable<IScreenTreeNodeModel> UserScreenNodes => null;
        public IEnumerable<IEditableTreeNodeModel> ScreenNodes => null;
        public IEnumerable<ITreeNode> ScreenGroups => null;
        public IEnumerable<int> ColorEditorCustomColors { get; set; }
        public IScreenTreeNodeModel GetScreenWithControl(Guid controlId) => null;
        public IUserGraphicScreen GetScreenByFullName(string screenName) => null;
        public string GetScreenNameById(Guid id) => null;
        public ITreeNode GetNodeById(Guid id) => null;

        /// <summary>
        /// Hands back the current variable unchanged, as if the user kept it.
        /// </summary>
        public IVariable SelectVariable(IEnumerable<VariableType> allowedTypes, IVariable current = null) => current;
        /// <summary>
        /// Ignores allowedTypes and offers every variable.
        /// </summary>
        public IEnumerable<IVariable> SelectVariables(IEnumerable<VariableType> allowedTypes, IVariable current = null) => Variables;
        /// <summary>
        /// Single throws when no variable, or more than one, has the id.
        /// </summary>
        public IVariable GetVariableById(Guid variableId) => Variables.Single(v => v.Id == variableId);

        /// <summary>
        /// One theme per root, created with it.
        /// </summary>
        public IReadOnlyTheme CurrentTheme { get; } = new Theme();

        public bool ZOrderIsDirect => false;
        public string VisualizationContainerTemplatePath => "Container.template";
        public string VisualizationContainerPath => "Container.exp";
        /// <summary>
        /// These values fix how the container is written: UTF-8 text, format version 2, the
        /// low-resource graphic display.
        /// </summary>
        public System.Text.Encoding Encoding => System.Text.Encoding.UTF8;
        public int Version => 2;
        public string DisplayType => nameof(DisplayTypes.GraphicDisplayLowResources);
    }

    class Theme : IReadOnlyTheme
    {
        /// <summary>
        /// Every colour is default(Color), which has all four channels at zero.
        /// </summary>
        public Color ScreenBackgroundColor => default(Color);
        public Color ControlBackgroundColor => default(Color);
        public Color ControlBorderColor => default(Color);
        public Color ControlSelectedBorderColor => default(Color);
        public Color ControlBackgroundReadonlyColor => default(Color);
        public Color ControlBorderReadonlyColor => default(Color);
        public Color ControlActiveColor => default(Color);
        public Color ControlItemBackgroundColor => default(Color);
        public Color ControlItemReadonlyBackgroundColor => default(Color);
        public Color ControlItemEditBackgroundColor => default(Color);
        public Color ForegroundColor => default(Color);
        public Color ControlForegroundReadonlyColor => default(Color);
        public Color ControlForegroundColor => default(Color);
        public Color ControlEditForegroundColor => default(Color);
        public Color ControlFillColor => default(Color);
        public HorizontalAlignment HorizontalTextAlignment => HorizontalAlignment.Left;
        public int DefaultFontSize => 12;
        public int Padding => 2;
        public int ControlBorderWidth => 1;
        public int ControlSelectedBorderWidth => 2;
        public string Title => "Default";
        public int Id => 7;
    }
}
