/*
 * Property grid view model for a screen that shows only five access level strings. The constructor
 * reads the control's property elements, finds the AccessLevel1 to AccessLevel5 properties by
 * reflection on the runtime type, and wraps each with its element, current value and attributes in
 * a descriptor. Both GetProperties overloads return that fixed collection. Reads and writes go
 * straight to the shared element objects, so every change reaches the decorated control's
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    public class ScreenViewModelForPropGrid : ViewModelForPropertyGrid
    {
        /// <summary>
        /// Prefix for the reflected property names; a digit from 1 to 5 is appended.
        /// </summary>
        private const string nameAccessLevel = "AccessLevel";
        /// <summary>
        /// The constructor replaces this with the control's own element array; entries 1 to 5 back
        /// the five properties, and entry 0 is not used here.
        /// </summary>
        private BasePropertyElement[] _accessLevel = new PropertyValue[6];
        private readonly PropertyDescriptorCollection _propertyDescriptorCollection;

        public ScreenViewModelForPropGrid(IControl decoratedControl, CommonResources commonResources, IHostProject host)
            : base(decoratedControl, commonResources, host)
        {
            var type = GetType();

            var descriptorList = new List<PropertyDescriptor>(5);
            // The control's Properties must be a BasePropertyElement array with at least six
            // entries, or the indexing below throws.
            _accessLevel = decoratedControl.Properties as BasePropertyElement[];
            for (var index = 1; index <= 5; index++)
            {
                var accessLevel = nameAccessLevel + index;
                var property = type.GetProperty(accessLevel);
                if (property != null)
                {
                    // Attributes, inherited ones included, are copied into an Attribute array so
                    // the descriptor keeps the display name, category, converter and Browsable
                    // settings.
                    var attributes = property.GetCustomAttributes(true);
                    var attrCollection = new Attribute[attributes.Length];
                    for (byte j = 0; j < attributes.Length; j++)
                    {
                        attrCollection[j] = (Attribute)attributes[j];
                    }
                    descriptorList.Add(new ElementPropertyDescriptor(_accessLevel[index], property, _accessLevel[index].Value,
                                                                     attrCollection));
                }
            }
            _propertyDescriptorCollection = new PropertyDescriptorCollection(descriptorList.ToArray());
        }

        [Browsable(true)]
        [TypeConverter(typeof(PropertyGridValueConverter))]
        [LocalizableDisplayName("PgAccessLevel1")]
        [LocalizableCategory("PgGroupParameters")]
        public string AccessLevel1
        {
            // Null when the element holds something other than a string.
            get { return _accessLevel[1].Value as string; }
            set
            {
                // Only a real change is written and announced; AccessLevel2 to AccessLevel5 follow
                // the same pattern with their own index.
                if (_accessLevel[1].Value as string != value)
                {
                    _accessLevel[1].Value = value;
                    RaisePropertyChanged("AccessLevel1");
                }
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(PropertyGridValueConverter))]
        [LocalizableDisplayName("PgAccessLevel2")]
        [LocalizableCategory("PgGroupParameters")]
        public string AccessLevel2
        {
            get { return _accessLevel[2].Value as string; }
            set
            {
                if (_accessLevel[2].Value as string != value)
                {
                    _accessLevel[2].Value = value;
                    RaisePropertyChanged("AccessLevel2");
                }
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(PropertyGridValueConverter))]
        [LocalizableDisplayName("PgAccessLevel3")]
        [LocalizableCategory("PgGroupParameters")]
        public string AccessLevel3
        {
            get { return _accessLevel[3].Value as string; }
            set
            {
                if (_accessLevel[3].Value as string != value)
                {
                    _accessLevel[3].Value = value;
                    RaisePropertyChanged("AccessLevel3");
                }
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(PropertyGridValueConverter))]
        [LocalizableDisplayName("PgAccessLevel4")]
        [LocalizableCategory("PgGroupParameters")]
        public string AccessLevel4
        {
            get { return _accessLevel[4].Value as string; }
            set
            {
                if (_accessLevel[4].Value as string != value)
                {
                    _accessLevel[4].Value = value;
                    RaisePropertyChanged("AccessLevel4");
                }
            }
        }

        [Browsable(true)]
        [TypeConverter(typeof(PropertyGridValueConverter))]
        [LocalizableDisplayName("PgAccessLevel5")]
        [LocalizableCategory("PgGroupParameters")]
        public string AccessLevel5
        {
            get { return _accessLevel[5].Value as string; }
            set
            {
                if (_accessLevel[5].Value as string != value)
                {
                    _accessLevel[5].Value = value;
                    RaisePropertyChanged("AccessLevel5");
                }
            }
        }

        /// <summary>
        /// Ignores the attribute filter and returns the same fixed collection, so the grid shows
        /// only the access levels and none of the base class's properties.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return _propertyDescriptorCollection;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return _propertyDescriptorCollection;
        }
    }
}
