/*
 * Abstract base for an element model whose settings are held as a list of property elements. It
 * shows those settings in a property grid through ICustomTypeDescriptor and raises PropertyChanged
 * when any of them changes value. Both constructors fill the list, build a by-name lookup over it
 * and subscribe to each element's ValueChanged event. The lookup is excluded from serialization,
 * so GetProperty and GetVariableDescriptors rebuild it when it is null. After deserialization, and
 * again on insertion into a document, the event subscriptions are set up anew.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.Serialization;


using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.General.PModel;
using Jalmenex.ProgrammableRelay;
using Jalmenex.LibraryGraphDisplay.Models.Properties;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    /// <summary>
    /// Only _propList and the string fields take part in serialization, because the lookup
    /// dictionary and the PropertyChanged event are marked NonSerialized.
    /// </summary>
    [Serializable]
    public abstract class ElementModel : ICustomTypeDescriptor, INotifyPropertyChanged, IControlElement, IVisualizationItem, ISelectableElement, IVariableDescriptorContainer, ICloneable
    {
        #region Constants

        /// <summary>
        /// Key of the property whose value Title uses in preference to the library title.
        /// </summary>
        public const string UserNameProperty = "Name";

        #endregion

        #region Private Fields

        /// <summary>
        /// Ordered source of truth for the element's properties, which the grid descriptors,
        /// GetElementProperties and the event subscriptions all read.
        /// </summary>
        protected PropertyCollection _propList;

        protected readonly string _type;
        protected string _title;
        private readonly string _groupName;
        private readonly string _libraryElementDescription;

        #endregion

        #region Constructors

        /// <summary>
        /// Each new instance gets a fresh Guid, and the setter lets callers assign another one.
        /// </summary>
        public Guid UniqueId { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Each factory's Create result becomes one property element, kept in factory order.
        /// Because the lookup uses Dictionary.Add, two elements with the same Name make this
        /// constructor throw ArgumentException.
        /// </summary>
        protected ElementModel(string type, string title, string groupName, string libraryElementDescription, IEnumerable<PropertyElementFactory> properties)
        {
            _type = type;
            _title = title;
            _groupName = groupName;
            _libraryElementDescription = libraryElementDescription;

            _propList = new PropertyCollection(properties.Select((item) => item.Create()));
            OnPropertyListCreated();
            AttachToEvents();
        }

        /// <summary>
        /// Cloning each item means the new model shares no property elements with the source
        /// collection. Each item's Clone must return a BasePropertyElement, or the cast throws
        /// InvalidCastException.
        /// </summary>
        protected ElementModel(string type, string title, string groupName, string libraryElementDescription, PropertyCollection propList)
        {
            _type = type;
            _title = title;
            _groupName = groupName;
            _libraryElementDescription = libraryElementDescription;

            _propList = new PropertyCollection(propList.Select((item) => {return (BasePropertyElement)item.Clone(); }));
            OnPropertyListCreated();
            AttachToEvents();
        }

        #endregion

        #region Properties

        public string Type { get { return _type; } }
        /// <summary>
        /// Returns the type string, not the user-given name, which is read through Title instead.
        /// </summary>
        public string Name { get { return _type; } }
        public string Title {
            get {
                // Title prefers the value of the "Name" property and falls back to the library
                // title when no such property exists or its value is null.
                var property = GetProperty(ElementModel.UserNameProperty);
                if (property != null)
                {
                    // For example, a "Name" value of "Pump1" gives "Pump1", while a null value
                    // gives the library title.
                    return property.Value?.ToString() ?? _title;
                }
                return _title; 
            } 
        }
        public string GroupName { get { return _groupName; } }
        public string LibraryElementDescription { get { return _libraryElementDescription; } }

        #endregion

        #region ICustomTypeDescriptor Members


        /// <summary>
        /// Returning this makes every descriptor from GetProperties act on this model.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        #endregion

        #region IVisualizationItem

        /// <summary>
        /// Rebuilds the by-name lookup from _propList and subscribes to each element again.
        /// </summary>
        public void OnInsertedToDocument()
        {
            this.OnPropertyListCreated();
            this.AttachToEvents();
        }

        /// <summary>
        /// Each lambda captures its own property, so the PropertyChanged notification carries the
        /// name of the element that changed.
        /// </summary>
        private void AttachToEvents()
        {
            foreach (var property in _propList)
            {
                property.ValueChanged += new EventHandler<PropertyValueEventArgs>((object sender, PropertyValueEventArgs args) =>
                {
                    this.OnPropertyChanged(property.Name);
                });
            }
        }

        internal virtual void OnRemovedFromDocument()
        {
        }

        #endregion

        /// <summary>
        /// Returns null for an unknown name. A null lookup, as after deserialization, is rebuilt
        /// first.
        /// </summary>
        internal BasePropertyElement GetProperty(string name)
        {
            if (this._properties == null)
            {
                this.OnPropertyListCreated();
            }

            BasePropertyElement property;
            if (!this._properties.TryGetValue(name, out property))
            {
                return null;
            }

            return property;
        }

        #region ISelectableElement

        public IEnumerable<IElementProperty> GetElementProperties()
        {
            return _propList;
        }

        #endregion

        #region IControlElement

        public object GetSelectableElementProperty()
        {
            return this;
        }

        public TInterface GetElementInterface<TInterface>() where TInterface : class
        {
            return this as TInterface;
        }

        #endregion

        #region Implementing of ICustomTypeDescriptor

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        /// <summary>
        /// No property is preselected in the grid.
        /// </summary>
        public PropertyDescriptor GetDefaultProperty()
        {
            return null;
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return GetProperties(new Attribute[] { });
        }

        /// <summary>
        /// For every property element, creates one descriptor per public property of the element's
        /// runtime type. Attributes declared on that inner property take precedence, and the
        /// element's category, display name, description and read-only flag are added only where no
        /// attribute of the same type is already defined. For example, an inner property with its
        /// own CategoryAttribute keeps that category and does not receive the element's category.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            List<PropertyDescriptor> properties = new List<PropertyDescriptor>();

            foreach (BasePropertyElement property in _propList)
            {
                object oDefValue = property.DefaultValue;
                Attribute[] reqAttrs = new Attribute[] { new CategoryAttribute(property.Category), new DisplayNameAttribute(property.DisplayName), new DescriptionAttribute(property.Description), new ReadOnlyAttribute(property.IsReadOnly) };

                var innerProperties = property.GetType().GetProperties();
                properties.AddRange(innerProperties.Select(innerProperty => new { innerProperty, innerAttrsList = innerProperty.GetCustomAttributes(true).Cast<Attribute>().Concat(reqAttrs.Where(attribute => !Attribute.IsDefined(innerProperty, attribute.GetType()))).ToArray() })
                                                   .Select(a => new ElementPropertyDescriptor(property, a.innerProperty, oDefValue, a.innerAttrsList)));
            }

            return new PropertyDescriptorCollection(properties.ToArray());
        }

        #endregion

        #region Private members fields

        /// <summary>
        /// Excluded from serialization and rebuilt lazily whenever it is found null.
        /// </summary>
        [NonSerialized]
        protected Dictionary<string, BasePropertyElement> _properties;
        /// <summary>
        /// Replaces any existing lookup with a new one, and Add throws if two elements share a
        /// name.
        /// </summary>
        private void OnPropertyListCreated()
        {
            _properties = new Dictionary<string, BasePropertyElement>();

            foreach (BasePropertyElement property in _propList)
            {
                _properties.Add(property.Name, property);
            }
        }
        #endregion

        #region INotifyPropertyChanged

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when there are no subscribers.
        /// </summary>
        internal void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
        #endregion

        #region IVariableDescriptorContainer Implementation

        /// <summary>
        /// Returns only those property values that implement IVariableDescriptor, since OfType
        /// drops null values and values of any other type.
        /// </summary>
        public IEnumerable<IVariableDescriptor> GetVariableDescriptors()
        {
            if (this._properties == null)
            {
                this.OnPropertyListCreated();
            }
            return this._properties.Select(p => p.Value.Value).OfType<IVariableDescriptor>();
        }

        /// <summary>
        /// An unknown property name is ignored and no exception is thrown.
        /// </summary>
        public void SetVariableDescriptor(string propertyName, IVariableDescriptor variableDescriptor)
        {
            var property = this.GetProperty(propertyName);
            if (property != null)
            {
                property.Value = variableDescriptor;
            }
        }

        #endregion

        #region Validation

        /// <summary>
        /// A null validator leaves value unchanged, while a validator may replace value through ref
        /// and receives this model as its context.
        /// </summary>
        public void VerifyValue(ref object value, IPropertyValidator validator)
        {
            if (validator != null)
            {
                validator.Validate(ref value, this);
            }
        }

        #endregion

        #region ISerializable Implementing
        /// <summary>
        /// Restores the ValueChanged subscriptions after deserialization. The lookup dictionary
        /// stays null until the first call to GetProperty or GetVariableDescriptors.
        /// </summary>
        [OnDeserialized]
        private void OnDesirialized(StreamingContext context)
        {
            AttachToEvents();
        }
        #endregion

        /// <summary>
        /// Derived types define the copy, and the PropertyCollection constructor gives them a way
        /// to clone the property elements.
        /// </summary>
        public abstract object Clone();
    }
}
