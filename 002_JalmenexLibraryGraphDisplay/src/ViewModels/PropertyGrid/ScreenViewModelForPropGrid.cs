/*
 * Exposes five access-level strings of a screen element in a property grid, each backed by one of
 * the element's property objects. The constructor takes the element's properties as an array. For
 * each AccessLevel1 to AccessLevel5 property declared on this type, it builds a descriptor from
 * that property's attributes, bound to the array entry with the same index. Both GetProperties
 * overloads return that fixed collection.
 */
using System;
using System.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.ProgrammableRelay;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Models.Properties;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using System.Linq;
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyConverters;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.PropertyGrid
{
  public class ScreenViewModelForPropGrid : ViewModelForPropertyGrid
  {
    /// <summary>
    /// Prefix for the reflected property names; the loop appends 1 to 5.
    /// </summary>
    const string nameAccessLevel = "AccessLevel";
    private readonly PropertyDescriptorCollection _propertyDescriptorCollection;
    /// <summary>
    /// Indexed by access level, so entries 1 to 5 are used. The constructor replaces this six-slot
    /// initializer with the element's own property array.
    /// </summary>
    private BasePropertyElement[] _accessLevel = new PropertyValue[6];

    public ScreenViewModelForPropGrid(IControlElement decoratedControl, CommonResources commonResources, ISelectVariableDescriptor selectVariableDescriptor, IVisualizationEditorHost host) : base(decoratedControl, commonResources, selectVariableDescriptor, host)
    {
      // Runtime type. All five AccessLevelN properties exist on this class, so five descriptors
      // are built.
      Type type = this.GetType();
      List<PropertyDescriptor> props = new List<PropertyDescriptor>(5);
      // The element's properties must come back as a BasePropertyElement array with at least six
      // entries, because the loop and the accessors index it 1 through 5 directly.
      _accessLevel = decoratedControl.GetElementProperties() as BasePropertyElement[];
      for (int i = 1; i <= 5; i++)
      {
        string s = nameAccessLevel + i;
        System.Reflection.PropertyInfo pi = type.GetProperty(s);
        if (pi != null)
        {
          object[] objAttrs = pi.GetCustomAttributes(true);
          Attribute[] attrs = new Attribute[objAttrs.Length];
          // Copies every custom attribute of the reflected property, so the descriptor carries its
          // Browsable, TypeConverter and localizable display-name and category attributes.
          for (uint j = 0; j < objAttrs.Length; j++)
          {
            attrs[j] = (Attribute)objAttrs[j];
          }
          // Binds the element's property object at the same index to this reflected property and
          // passes that object's current value as the default value.
          props.Add(new ElementPropertyDescriptor(_accessLevel[i], pi, _accessLevel[i].Value, attrs));
        }
      }
      _propertyDescriptorCollection = new PropertyDescriptorCollection(props.ToArray());
    }

    

    [Browsable(true)]
    [TypeConverter(typeof(PropertyGridValueConverter))]
    [LocalizableDisplayName("PgAccessLevel1")]
    [LocalizableCategory("PgGroupParameters")]
    public string AccessLevel1
    {
      // Returns null when the stored value is not a string.
      get { return _accessLevel[1].Value as string; }
      set
      {
        // Only a real change writes the value and raises the notification.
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
    /// Ignores the attribute filter and returns the collection built in the constructor.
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
