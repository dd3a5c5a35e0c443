/*
 * Shows an ITreeNode in a property grid by answering every ICustomTypeDescriptor query through
 * TypeDescriptor on the node itself, and it reports the node as the owner of each property so
 * edits land on the node. It offers no IElementProperty list, performs no validation and holds
 * nothing to dispose. Notify only re-raises a change for all properties. The only dependency it
 * can supply is the IVisualizationRoot given at construction.
 */
using System.ComponentModel;
using System.Reflection;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties;

public class TreeNodePropertyGridDecorator : BasePropertyGridViewModel, ICustomTypeDescriptor
{
    private readonly ITreeNode _treeNode;
    private readonly Dictionary<Type, object> _dependencies;

    public TreeNodePropertyGridDecorator(
        ITreeNode treeNode,
        IVisualizationRoot visualizationRoot)
    {
        _treeNode = treeNode ?? throw new ArgumentNullException(nameof(treeNode));

        // The null check runs while the dictionary is built, so a missing visualization root
        // throws ArgumentNullException before the object exists.
        _dependencies = new Dictionary<Type, object>()
        {
            [typeof(IVisualizationRoot)] = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot))
        };
    }

    public override Guid Id => _treeNode.Id;

    public override IEnumerable<IElementProperty> Properties => Enumerable.Empty<IElementProperty>();

    public override string Title => _treeNode.Title;

    /// <summary>
    /// Uses the node's runtime class name; for example, a node of class FolderNode gives
    /// "FolderNode".
    /// </summary>
    public override string Name => _treeNode.GetType().Name;

    public override bool IsSetsVariableBindingToReadonly => false;

    public override void VerifyValue(ref object value, IPropertyValidator validator)
    {
    }

    /// <summary>
    /// Unlike GetProperties below, this call honors a custom type descriptor the node may provide,
    /// since it does not pass noCustomTypeDesc.
    /// </summary>
    public override PropertyDescriptorCollection GetPropertyDescriptorCollection() =>
        TypeDescriptor.GetProperties(_treeNode);

    /// <summary>
    /// Any type other than IVisualizationRoot throws InvalidOperationException; there is no
    /// fallback.
    /// </summary>
    public override T GetDependency<T>()
    {
        if (_dependencies.TryGetValue(typeof(T), out var value))
            return (T)value;

        throw new InvalidOperationException();
    }

    public override void Notify(bool affectsProgram = true) =>
        OnPropertyChanged(string.Empty);

    public override void Dispose()
    {
    }

    public string GetClassName() =>
        TypeDescriptor.GetClassName(_treeNode);

    public string GetComponentName() =>
        TypeDescriptor.GetComponentName(_treeNode);

    public EventDescriptor GetDefaultEvent() =>
        TypeDescriptor.GetDefaultEvent(_treeNode);

    public TypeConverter GetConverter() =>
        TypeDescriptor.GetConverter(_treeNode);

    /// <summary>
    /// Passing true for noCustomTypeDesc reads the node's own type metadata and bypasses any
    /// ICustomTypeDescriptor the node implements.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes) =>
        TypeDescriptor.GetProperties(_treeNode, attributes, true);

    public PropertyDescriptorCollection GetProperties() =>
        TypeDescriptor.GetProperties(_treeNode, true);

    public EventDescriptorCollection GetEvents(Attribute[] attributes) =>
        TypeDescriptor.GetEvents(_treeNode, attributes, true);

    public EventDescriptorCollection GetEvents() =>
        TypeDescriptor.GetEvents(_treeNode, true);

    public object GetPropertyOwner(PropertyDescriptor pd) =>
        _treeNode;

    public object GetEditor(Type editorBaseType) =>
        TypeDescriptor.GetEditor(_treeNode, editorBaseType);

    public PropertyDescriptor GetDefaultProperty() =>
        TypeDescriptor.GetDefaultProperty(_treeNode);

    public AttributeCollection GetAttributes() =>
        TypeDescriptor.GetAttributes(_treeNode);
}
