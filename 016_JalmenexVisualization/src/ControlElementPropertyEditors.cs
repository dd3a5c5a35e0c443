/*
 * Wraps a control element so it can be edited through a property grid while answering interface
 * lookups from an extra set of objects. Descriptor queries, identity, title, element properties,
 * value checks and change subscriptions are handed to the wrapped element, while
 * GetSelectableElementProperty hands out the wrapper itself. GetElementInterface first searches
 * the supplied objects, to which the wrapper adds itself, and only then asks the wrapped element.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.General.Monitoreable;

namespace Jalmenex.Visualization
{
    /// <summary>
    /// Добавляет интерфейсы и свойства редактирования для controlElement
    /// </summary>
    internal sealed class ControlElementPropertyEditors : IControlElement, IVisualizationItem, ISelectableElement, ICustomTypeDescriptor, INotifyPropertyChanged
    {
        /// <summary>
        /// Must also implement ICustomTypeDescriptor; the constructor checks this, so the
        /// descriptor casts below cannot fail.
        /// </summary>
        private readonly IControlElement _controlElement;
        private readonly ArrayList _elementInterfaces;

        public ControlElementPropertyEditors(IControlElement controlElement, ICollection elementInterfaces)
        {
            if (controlElement == null)
            {
                throw new ArgumentNullException("controlElement");
            }
            
            if (!(controlElement is ICustomTypeDescriptor))
            {
                throw new ArgumentException("controlElement не реализует ICustomTypeDescriptor.");
            }

            _controlElement = controlElement;
            // Copies the given objects into a new list and appends the wrapper, so a lookup for an
            // interface the wrapper implements can return it; a null collection makes the
            // ArrayList constructor throw ArgumentNullException.
            _elementInterfaces = new ArrayList(elementInterfaces) { this };
        }

        #region ICustomTypeDescriptor

        /// <summary>
        /// Every descriptor call is passed to the wrapped element, so a property grid shows its
        /// attributes, properties and events as the wrapper's own.
        /// </summary>
        public AttributeCollection GetAttributes()
        { return ((ICustomTypeDescriptor)_controlElement).GetAttributes(); }

        public string GetClassName()
        { return ((ICustomTypeDescriptor)_controlElement).GetClassName(); }

        public string GetComponentName()
        { return ((ICustomTypeDescriptor)_controlElement).GetComponentName(); }

        public TypeConverter GetConverter()
        { return ((ICustomTypeDescriptor)_controlElement).GetConverter(); }

        public EventDescriptor GetDefaultEvent()
        { return ((ICustomTypeDescriptor)_controlElement).GetDefaultEvent(); }

        public PropertyDescriptor GetDefaultProperty()
        { return ((ICustomTypeDescriptor)_controlElement).GetDefaultProperty(); }

        public object GetEditor(Type editorBaseType)
        { return ((ICustomTypeDescriptor)_controlElement).GetEditor(editorBaseType); }

        public EventDescriptorCollection GetEvents()
        { return ((ICustomTypeDescriptor)_controlElement).GetEvents(); }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        { return ((ICustomTypeDescriptor)_controlElement).GetEvents(attributes); }

        public PropertyDescriptorCollection GetProperties()
        { return ((ICustomTypeDescriptor)_controlElement).GetProperties(); }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        { return ((ICustomTypeDescriptor)_controlElement).GetProperties(attributes); }

        public object GetPropertyOwner(PropertyDescriptor pd)
        { return ((ICustomTypeDescriptor)_controlElement).GetPropertyOwner(pd); }

        #endregion

        #region IControlElement

        /// <summary>
        /// These are explicit casts, so a wrapped element that lacks IVisualizationItem or
        /// ISelectableElement throws InvalidCastException here.
        /// </summary>
        public string Name
        { get { return ((IVisualizationItem)_controlElement).Name; } }

        public Guid UniqueId
        { get { return ((IVisualizationItem)_controlElement).UniqueId; } }

        public string Title
        { get { return (((ISelectableElement)_controlElement).Title); } }

        /// <summary>
        /// Returns the wrapper, not the wrapped element, so whoever edits the selection works
        /// through this object's descriptors and interface lookups.
        /// </summary>
        public object GetSelectableElementProperty()
        { return this; }

        public IEnumerable<IElementProperty> GetElementProperties()
        { return _controlElement.GetElementProperties(); }

        public TInterface GetElementInterface<TInterface>() where TInterface : class
        {
            // SingleOrDefault throws InvalidOperationException when two list items implement
            // TInterface, for example a request for IControlElement while the list already holds
            // another control element besides the wrapper.
            var result = _elementInterfaces.OfType<TInterface>().SingleOrDefault();
            // A null result from the list falls through to the wrapped element's own lookup.
            return result ?? _controlElement.GetElementInterface<TInterface>();
        }

        public void VerifyValue(ref object value, IPropertyValidator validator)
        { _controlElement.VerifyValue(ref value, validator); }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // If the wrapped element does not implement INotifyPropertyChanged, adding and
                // removing handlers does nothing and no events ever arrive.
                var propertyChanged = _controlElement as INotifyPropertyChanged;
                if (propertyChanged != null)
                    propertyChanged.PropertyChanged += value;
            }
            remove
            {
                var propertyChanged = _controlElement as INotifyPropertyChanged;
                if (propertyChanged != null)
                    propertyChanged.PropertyChanged -= value;
            }
        }
        #endregion
    }
}
