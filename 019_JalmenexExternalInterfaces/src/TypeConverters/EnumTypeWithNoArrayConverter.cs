/*
 * Filters the enum's standard values for the edited device as the list converter does, and also
 * always hides the member named Array. GetStandardValues needs context.Instance to be an
 * IDeviceDescriptor with a non-null description. Its float and string abilities, the field
 * attributes and the member name then decide which values remain, in base order.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Attributes;

namespace Jalmenex.ExternalInterfaces.TypeConverters
{
    /// <summary>
    /// Настраиваемые значения всегда по списку без массивов
    /// </summary>
    public sealed class EnumTypeWithNoArrayConverter : EnumTypeConverter
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="type">Тип данных</param>
        public EnumTypeWithNoArrayConverter(Type type) : base(type){}

        /// <summary>
        /// Получаем список значений, которые отображать в окне настроек GxBox
        /// </summary>
        /// <param name="context">Контекст объекта</param>
        /// <returns>Список значений</returns>
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // A non-IDeviceDescriptor instance throws, naming its type and the required interface.
            var descriptor = (context.Instance as IDeviceDescriptor)
                             ?? throw new InvalidOperationException(string.Format(
                                 Properties.Resources.InterfaceNotImplement, context.Instance.GetType().FullName,
                                 typeof(IDeviceDescriptor)));
            
            // A null description throws without a message.
            var deviceDescription = descriptor.GetDeviceDescription()
                                    ?? throw new InvalidOperationException();
            
            var isDeviceFloat = deviceDescription.CanFloat;
            var isDeviceString = deviceDescription.CanString;

            var list = new ArrayList();
            foreach (var value in base.GetStandardValues(context))
            {
                // The value's name locates the enum field whose attributes are checked.
                var field = EnumType.GetField(Enum.GetName(EnumType, value));
                // Unlike the standard-values converter, a BrowsableFloatAttribute alone hides the
                // value when the device has no float support.
                if (!isDeviceFloat && field.IsDefined(typeof(BrowsableFloatAttribute))) continue;
                if (!isDeviceString && field.IsDefined(typeof(BrowsableStringAttribute))) continue;
                // Any DeviceBrowsableAttribute that rejects the description hides the value.
                if (field.GetCustomAttributes(typeof(DeviceBrowsableAttribute)).Cast<DeviceBrowsableAttribute>().Any(item => !item.IsBrowsable(deviceDescription))) continue;
                // The match ignores case, so "array" or "ARRAY" is hidden as well.
                if (string.Equals(field.Name, "Array", StringComparison.InvariantCultureIgnoreCase)) continue;
                list.Add(value);
            }
            // The list may be empty if all values are filtered out.
            return new StandardValuesCollection(list);
        }
    }
}
