using System;
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Factories;

namespace Jalmenex.LibraryGraphDisplay.Editors
{
    /// <summary>
    /// Элемент управления экрана: тип из библиотеки элементов и набор его свойств.
    /// </summary>
    [Serializable]
    public abstract class ControlModel : IControl, IPropertyProvider, INotifyPropertyChanged, ICloneable, ICustomTypeDescriptor
    {
        /// <summary>
        /// Свойство с именем, которое пользователь дал элементу.
        /// </summary>
        public const string UserNameProperty = "Name";

        protected readonly string _type;
        protected readonly string _title;
        protected readonly PropertyCollection _propList;
        private readonly HashSet<string> _collapsedProperties = new HashSet<string>();

        /// <summary>
        /// Each factory creates a new property, so controls built from the same factories share
        /// none.
        /// </summary>
        protected ControlModel(string type, string title, IEnumerable<PropertyElementFactory> properties)
            : this(type, title, new PropertyCollection(properties.Select(item => item.Create())))
        {
        }

        protected ControlModel(string type, string title, PropertyCollection propList)
        {
            _type = type;
            _title = title;
            _propList = propList;
            // Only the properties present now are subscribed; each value change raises
            // PropertyChanged with that property's name.
            foreach (var property in _propList)
            {
                property.ValueChanged += (sender, args) => OnPropertyChanged(property.Name);
            }
        }

        /// <summary>
        /// Subscribers are not serialized with the control.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A new id for each instance; clones get their own.
        /// </summary>
        public Guid Id { get; } = Guid.NewGuid();

        public string Type => _type;

        /// <summary>
        /// The library type, not the user's name; the user's name is in Title.
        /// </summary>
        public string Name => _type;

        /// <summary>
        /// Имя, данное пользователем, или название элемента в библиотеке.
        /// </summary>
        public string Title => GetProperty(UserNameProperty)?.Value?.ToString() ?? _title;

        public IEnumerable<IElementProperty> Properties => _propList;

        public virtual bool IsSetsVariableBindingToReadonly => false;

        /// <summary>
        /// null, если у элемента нет свойства с таким именем.
        /// </summary>
        public BasePropertyElement GetProperty(string name) => _propList.FirstOrDefault(property => property.Name == name);

        /// <summary>
        /// The same lookup as GetProperty; a missing property gives null, not an exception.
        /// </summary>
        public BasePropertyElement TryGetProperty(string name) => GetProperty(name);

        /// <summary>
        /// A property of another type throws InvalidCastException; a missing one gives null.
        /// </summary>
        public T GetProperty<T>(string name) where T : BasePropertyElement => (T)GetProperty(name);

        /// <summary>
        /// Hides a property of the control from the property grid until ShowProperty.
        /// </summary>
        public void CollapseProperty(BasePropertyElement property)
        {
            // Keyed by name. HashSet.Add returns false when the property is already collapsed, so
            // PropertyChanged fires only on a real change; null is ignored.
            if (property != null && _collapsedProperties.Add(property.Name))
            {
                OnPropertyChanged(property.Name);
            }
        }

        public void ShowProperty(BasePropertyElement property)
        {
            // Likewise, only a property that was collapsed raises PropertyChanged.
            if (property != null && _collapsedProperties.Remove(property.Name))
            {
                OnPropertyChanged(property.Name);
            }
        }

        public bool IsPropertyCollapsed(string name) => _collapsedProperties.Contains(name);

        /// <summary>
        /// With no validator the value stays as it is; a validator may replace it through ref or
        /// throw.
        /// </summary>
        public void VerifyValue(ref object value, IPropertyValidator validator)
        {
            validator?.Validate(ref value, this);
        }

        public abstract object Clone();

        protected void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }

        /// <summary>
        /// The plain type description of the control, which the property grid's decorators read
        /// (class and component name, converter, editors); its rows come from the properties.
        /// </summary>
        AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        /// <summary>
        /// Passing true makes TypeDescriptor read the class's own metadata instead of calling this
        /// ICustomTypeDescriptor again, which would recurse without end.
        /// </summary>
        string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(this, true);
        string ICustomTypeDescriptor.GetComponentName() => TypeDescriptor.GetComponentName(this, true);
        TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(this, true);
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => TypeDescriptor.GetEvents(this, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => TypeDescriptor.GetProperties(this, true);
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) => TypeDescriptor.GetProperties(this, attributes, true);
        /// <summary>
        /// This control owns every property descriptor.
        /// </summary>
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;
    }
}
