/*
 * Answers ICustomTypeDescriptor queries from metadata that the constructor reads once through
 * TypeDescriptor for the given type. Properties starts as the browsable subset of
 * OriginalProperties and can then be edited with AddProperty and RemoveProperty. GetProperties
 * returns that edited collection whatever attribute filter is passed. GetPropertyOwner hands back
 * Component, which starts as this instance. Every cached field is marked NonSerialized, so none of
 * them is serialized.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Xml.Serialization;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    [Serializable]
    public class CustomTypeDescriptorRealization : ICustomTypeDescriptor
    {
        #region Fields

        #region Protected
        [NonSerialized]
        protected Type _type;
        
        [NonSerialized]
        protected AttributeCollection _attributes;
        
        [NonSerialized]
        protected TypeConverter _typeConverter;
        
        /// <summary>
        /// Holds only the UITypeEditor, ComponentEditor and InstanceCreationEditor entries that
        /// TypeDescriptor found for _type.
        /// </summary>
        [NonSerialized]
        protected Dictionary<Type, Object> _editors;
        
        [NonSerialized]
        protected EventDescriptor _defaultEvent;

        [NonSerialized]
        protected PropertyDescriptor _defaultProperty;
        
        [NonSerialized]
        protected EventDescriptorCollection _events;
        
        /// <summary>
        /// All properties of _type, browsable or not, as TypeDescriptor returned them.
        /// </summary>
        [NonSerialized]
        protected PropertyDescriptorCollection _originalProperties;
        
        /// <summary>
        /// Browsable subset that AddProperty and RemoveProperty change and that GetProperties
        /// returns.
        /// </summary>
        [NonSerialized]
        protected PropertyDescriptorCollection _properties;

        //that is, It may not be this object. ;-)
        [NonSerialized]
        protected Object _component;
        [NonSerialized]
        protected string _className;
        [NonSerialized]
        protected string _componentName;
        #endregion
        #endregion

        #region Properties
        [Browsable(false)]
        public Object Component
        {
            get { return _component; }
            protected set { _component = value; }
        }

        [Browsable(false)]
        public string ClassName
        {
            get { return _className; }
            set { _className = value; }
        }

        [Browsable(false)]
        public string ComponentName
        {
            get { return _componentName; }
            set { _componentName = value; }
        }
        #endregion

        #region Methods
        public CustomTypeDescriptorRealization(Type classType)
        {
            if (classType == null)
                throw new ArgumentNullException("classType");

            _type = classType;
            // Component defaults to this object, so GetPropertyOwner returns the descriptor itself
            // until a subclass sets Component.
            _component = this;
            _typeConverter = TypeDescriptor.GetConverter(_type);
            _defaultEvent = TypeDescriptor.GetDefaultEvent(_type);
            _defaultProperty = TypeDescriptor.GetDefaultProperty(_type);
            _events = TypeDescriptor.GetEvents(_type);
            
            //get only browsable properties
            List<PropertyDescriptor> newProps = new List<PropertyDescriptor>();
            _originalProperties = TypeDescriptor.GetProperties(_type);
            foreach (PropertyDescriptor prop in _originalProperties)
            {
                // Properties marked [Browsable(false)] are dropped here but remain in
                // _originalProperties.
                if (prop.IsBrowsable)
                {
                    newProps.Add(prop);
                }
            }

            // A new collection built from an array, so later Add and Remove calls change it
            // without touching _originalProperties.
            _properties = new PropertyDescriptorCollection(newProps.ToArray());
            _attributes = TypeDescriptor.GetAttributes(_type);

            //get editors for base class types
            Object editor;
            _editors = new Dictionary<Type, Object>();

            // An editor base type with no editor for _type gets no entry, so GetEditor returns
            // null for it.
            editor = TypeDescriptor.GetEditor(_type, typeof(UITypeEditor));

            if (editor != null)
            {
                _editors.Add(typeof(UITypeEditor), editor);
            }

            editor = TypeDescriptor.GetEditor(_type, typeof(ComponentEditor));

            if (editor != null)
            {
                _editors.Add(typeof(ComponentEditor), editor);
            }

            editor = TypeDescriptor.GetEditor(_type, typeof(InstanceCreationEditor));

            if (editor != null)
            {
                _editors.Add(typeof(InstanceCreationEditor), editor);
            }
        }

        public void RemoveProperty(string name)
        {
            if (name == null)
                throw new ArgumentNullException("name");
            // Removes only the first descriptor with that exact, case-sensitive name. Breaking
            // right after Remove stops the loop before it enumerates the changed collection. An
            // unknown name changes nothing.
            foreach (PropertyDescriptor descriptor in Properties)
            {
                if (descriptor.Name == name)
                {
                    Properties.Remove(descriptor);
                    break;
                }
            }
        }

        public void AddProperty(PropertyDescriptor property)
        {
            if (property == null)
                throw new ArgumentNullException("property");
            // There is no duplicate check, so adding a descriptor whose name already exists leaves
            // both in the collection.
            Properties.Add(property);
        }

        #region ICustomTypeDescriptor Members

        [XmlIgnore]
        [Browsable(false)]
        public PropertyDescriptorCollection OriginalProperties
        {
            get { return _originalProperties; }
            private set { _originalProperties = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public PropertyDescriptorCollection Properties
        {
            get { return _properties; }
            private set { _properties = value; }
        }

        AttributeCollection ICustomTypeDescriptor.GetAttributes()
        {
            return _attributes;
        }

        public void SetAttributesCollection(AttributeCollection attributeCollection)
        {
            // Replaces what GetAttributes returns; the attributes read from _type in the
            // constructor are not merged in.
            _attributes = attributeCollection;
        }

        String ICustomTypeDescriptor.GetClassName()
        {
            // Checks ClassName, then the name of _type, then Component's runtime type name. The
            // first one found is stored in ClassName, so later calls return it even if Component
            // changes.
            if (ClassName != null)
                return ClassName;

            if (_type != null)
            {
                ClassName = _type.Name;
                return ClassName;
            }

            if (Component != null)
            {
                ClassName = Component.GetType().Name;
                return ClassName;
            }

            return null;
        }

        String ICustomTypeDescriptor.GetComponentName()
        {
            if (ComponentName != null)
                return ComponentName;

            if (Component != null)
                return Component.ToString();

            return null;
        }

        TypeConverter ICustomTypeDescriptor.GetConverter()
        {
            return _typeConverter;
        }

        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
        {
            return _defaultEvent;
        }

        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
        {
            return _defaultProperty;
        }

        object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
        {
            object result;
            // Only the editor base types collected in the constructor can be found; any other type
            // returns null.
            if (_editors.TryGetValue(editorBaseType, out result))
                return result;
            return null;
        }

        /// <summary>
        /// The attribute filter is ignored, and the full cached event collection is returned.
        /// </summary>
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
        {
            return _events;
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return _events;
        }

        /// <summary>
        /// The attribute filter is ignored, so callers get the same edited Properties as from the
        /// parameterless overload.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            return Properties;
        }

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            return Properties;
        }

        Object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
        {
            // The same Component answers for every descriptor, including those added through
            // AddProperty.
            return Component;
        }
        #endregion
        #endregion
    }
}
