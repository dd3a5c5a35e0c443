/*
 * Presents a tree node in the property grid as a view model with no element properties of its own.
 * The grid's view of the node comes from System.ComponentModel.TypeDescriptor queries on the node,
 * and GetProperties uses the node's own ICustomTypeDescriptor when it has one. Services for
 * editors are held in a type-keyed table filled by the constructor and read back through
 * GetDependency. VerifyValue and Dispose do no work, and Notify only raises a full change
 * notification.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties
{
    public class TreeNodePropertyGridDecorator : BasePropertyGridViewModel, ICustomTypeDescriptor
    {
        private readonly ITreeNode _treeNode;
        /// <summary>
        /// Keyed by the exact interface type requested in GetDependency; a lookup for a derived or
        /// other type misses.
        /// </summary>
        private readonly Dictionary<Type, object> _dependencies;

        public TreeNodePropertyGridDecorator(ITreeNode treeNode, IVisualizationRoot visualizationRoot, IStyleRepository styleRepository, IGroupStyleApplicationService groupStyleApplicationService, IHostProject host)
        {
            _treeNode = treeNode ?? throw new ArgumentNullException(nameof(treeNode));
            // Three services are null-checked, but the host is stored as given, so
            // GetDependency<IHostProject>() can return null.
            _dependencies = new Dictionary<Type, object>
            {
                { typeof(IVisualizationRoot), visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot)) },
                { typeof(IStyleRepository), styleRepository ?? throw new ArgumentNullException(nameof(styleRepository)) },
                { typeof(IGroupStyleApplicationService), groupStyleApplicationService ?? throw new ArgumentNullException(nameof(groupStyleApplicationService)) },
                { typeof(IHostProject), host }
            };
        }

        public ITreeNode TreeNode => _treeNode;

        public override Guid Id => _treeNode.Id;

        public override IEnumerable<IElementProperty> Properties => Enumerable.Empty<IElementProperty>();

        public override string Title => _treeNode.Title;

        public override string Name => _treeNode.GetType().Name;

        public override bool IsSetsVariableBindingToReadonly => false;

        public override void VerifyValue(ref object value, IPropertyValidator validator)
        {
        }

        /// <summary>
        /// Uses the instance overload, so type description providers and a custom descriptor on the
        /// node are taken into account.
        /// </summary>
        public override PropertyDescriptorCollection GetPropertyDescriptorCollection()
        {
            return TypeDescriptor.GetProperties(_treeNode);
        }

        /// <summary>
        /// Returns the registered service; any type not given to the constructor throws
        /// InvalidOperationException instead of returning a default.
        /// </summary>
        public override T GetDependency<T>()
        {
            if (_dependencies.TryGetValue(typeof(T), out var service))
            {
                return (T)service;
            }

            throw new InvalidOperationException();
        }

        /// <summary>
        /// affectsProgram has no effect here; the empty property name signals that all properties
        /// changed.
        /// </summary>
        public override void Notify(bool affectsProgram = true)
        {
            OnPropertyChanged(string.Empty);
        }

        public override void Dispose()
        {
            // Nothing to dispose in this case
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(_treeNode);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(_treeNode);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(_treeNode);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(_treeNode);
        }

        /// <summary>
        /// Defers to the node when it implements ICustomTypeDescriptor; otherwise reads the
        /// properties of its runtime type, filtered by the attributes.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            if (_treeNode is ICustomTypeDescriptor customTypeDescriptor)
            {
                return customTypeDescriptor.GetProperties(attributes);
            }

            return TypeDescriptor.GetProperties(_treeNode.GetType(), attributes);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            if (_treeNode is ICustomTypeDescriptor customTypeDescriptor)
            {
                return customTypeDescriptor.GetProperties();
            }

            return TypeDescriptor.GetProperties(_treeNode.GetType());
        }

        /// <summary>
        /// The true argument is noCustomTypeDesc, so events are read without consulting the node's
        /// own custom descriptor.
        /// </summary>
        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(_treeNode, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(_treeNode, true);
        }

        /// <summary>
        /// The node owns every property described here, so the grid reads and writes values on the
        /// node rather than on this decorator.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return _treeNode;
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(_treeNode, editorBaseType);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(_treeNode);
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(_treeNode);
        }
    }
}
