/*
 * Limits the enum's standard values in the settings list to those the edited device supports.
 * GetStandardValues requires context.Instance to be an IDeviceDescriptor that returns a
 * description, reads its float and string abilities, and then skips each value whose field
 * attributes rule it out. Surviving values keep the base order.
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
    /// Настраиваемые значения всегда по списку
    /// </summary>
    public sealed class EnumTypeStandartValuesConverter : EnumTypeConverter
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="type">Тип данных</param>
        public EnumTypeStandartValuesConverter(Type type) : base(type){}

        /// <summary>
        /// Получаем список значений, которые отображать в окне настроек GxBox
        /// </summary>
        /// <param name="context">Контекст объекта</param>
        /// <returns>Список значений</returns>
        public override StandardValuesCollection
            GetStandardValues(ITypeDescriptorContext context)
        {
            // An instance without IDeviceDescriptor throws with its type name in the message.
            var descriptor = (context.Instance as IDeviceDescriptor)
                             ?? throw new InvalidOperationException(string.Format(
                                 Properties.Resources.InterfaceNotImplement, context.Instance.GetType().FullName,
                                 typeof(IDeviceDescriptor)));
            
            // A missing description throws without a message.
            var deviceDescription = descriptor.GetDeviceDescription()
                                    ?? throw new InvalidOperationException();
            
            var isDeviceFloat = deviceDescription.CanFloat;
            var isDeviceString = deviceDescription.CanString;

            var list = new ArrayList();
            foreach (var value in base.GetStandardValues(context))
            {
                // The field is found through the value's name so that its attributes can be read.
                var field = EnumType.GetField(Enum.GetName(EnumType, value));
                // A float-only value is hidden only when its field also carries
                // BrowsableAttribute; without it the value stays even on a device without float
                // support.
                if (field.IsDefined(typeof(BrowsableAttribute)) && !isDeviceFloat &&
                    field.IsDefined(typeof(BrowsableFloatAttribute))) continue;
                if (!isDeviceString && field.IsDefined(typeof(BrowsableStringAttribute))) continue;
                // Every DeviceBrowsableAttribute on the field must accept the description; a
                // single refusal hides the value.
                if (field.GetCustomAttributes(typeof(DeviceBrowsableAttribute)).Cast<DeviceBrowsableAttribute>().Any(item => !item.IsBrowsable(deviceDescription))) continue;
                list.Add(value);
            }

            // An empty list is possible when every value is filtered out.
            return new StandardValuesCollection(list);
        }
    }
}
