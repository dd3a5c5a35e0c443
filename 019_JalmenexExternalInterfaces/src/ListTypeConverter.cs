/*
 * Lets a property grid expand a collection of parameter objects into one editable row per
 * parameter. GetPropertiesSupported returning true makes the grid ask GetProperties, which wraps
 * each item in a ParameterPropertyDescriptor. Any value that is not such a collection gives no
 * rows. Each descriptor reads and writes the wrapped parameter's Value and ignores the component
 * the grid passes in. It also turns GroupName and Descriptor into the row's category and
 * description.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces
{
    public class ListTypeConverter : TypeConverter
    {
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            var list = new List<PropertyDescriptor>();
            // The cast goes to ICollection of IParameterInfoEx, so a list typed only as
            // IParameterInfo yields no rows.
            var collection = value as ICollection<IParameterInfoEx>;
            if (collection != null)
                foreach (var item in collection)
                    list.Add(new ParameterPropertyDescriptor(item));
            return new PropertyDescriptorCollection(list.ToArray(), false);
        }

        protected class ParameterPropertyDescriptor : SimplePropertyDescriptor, IParameterPropertyDescriptor
        {
            private readonly IParameterInfo _item;

            public IParameterInfo Parameter
            {
                get { return _item; }
            }

            public ParameterPropertyDescriptor(IParameterInfo item)
                : base(item.GetType(), item.Name, item.GetType())
            {
                _item = item;
            }

            /// <summary>
            /// Empty group or description strings add no attribute, so such rows fall into the
            /// grid's default category with no help text.
            /// </summary>
            protected override AttributeCollection CreateAttributeCollection()
            {
                var list = new List<Attribute>();
                if (!string.IsNullOrEmpty(_item.GroupName))
                    list.Add(new CategoryAttribute(_item.GroupName));
                if (!string.IsNullOrEmpty(_item.Descriptor))
                    list.Add(new DescriptionAttribute(_item.Descriptor));

                return new AttributeCollection(list.ToArray());
            }

            public override object GetValue(object component)
            {
                return _item.Value;
            }

            /// <summary>
            /// If the parameter already holds an error, that error is shown and cleared, and the
            /// incoming value is dropped; the next edit is then stored.
            /// </summary>
            public override void SetValue(object component, object value)
            {
                if (!string.IsNullOrEmpty(_item.Error))
                {
                    MessageBox.Show(_item.Error, Resources.String2, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    _item.Error = null;
                    return;
                }
                _item.Value = value;
            }
        }
    }
}
