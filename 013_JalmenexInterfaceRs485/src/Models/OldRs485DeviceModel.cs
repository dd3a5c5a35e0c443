/*
 * Scheme-1 model of a device on an RS-485 line. Each constructor only forwards to the base class,
 * and the device address is the only parameter it offers.
 */
using Jalmenex.ExternalInterfaces;
using System;
using System.Runtime.Serialization;
using Jalmenex.InterfaceRs485.Properties;
using Jalmenex.InterfaceRs485.Converters;
using System.Collections.Generic;
using System.Security.Permissions;




namespace Jalmenex.InterfaceRs485.Models
{
    //Модель устройства подключенного последовательным неразветвленным интерфейсом
    [Serializable]
    public sealed class OldRs485DeviceModel : BaseRs485DeviceModel
    {
        const int SchemeVersion = 1;

        public OldRs485DeviceModel(string deviceName, BaseInterfaceRs485Model interfaceModel, INodeContainerFactory deviceNodeContainerFactory)
            : base(deviceName, interfaceModel, deviceNodeContainerFactory)
        {
        }

        public OldRs485DeviceModel(BaseRs485DeviceModel template, BaseInterfaceRs485Model interfaceModel, INodeContainerFactory deviceNodeContainerFactory)
            : base(template, interfaceModel, deviceNodeContainerFactory)
        {
        }

        public OldRs485DeviceModel(Rs485DeviceSnapshot snapshot, INodeContainerFactory devicePresenterFactory)
            : base(snapshot, devicePresenterFactory)
        {
        }

        /// <summary>
        /// Deserialization constructor. The attribute demands serialization-formatter permission
        /// from callers, and all restoring of fields is left to the base.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        OldRs485DeviceModel(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // Cleared when enumeration starts, so the list holds only the address converter from
            // the latest pass.
            _parameterValueConverters.Clear();
            var address = parameterFactory.Create(
                Resources.Rs485Device_addr, typeof(byte), -1, Resources.Rs485Device_addrDesc, false);
            // The parameter is typed byte with -1 in the slot position, and its value is the
            // numeric address written in the invariant culture.
            address.Value = ((byte)_address).ToString(System.Globalization.CultureInfo.InvariantCulture);
            // A UIntValueConverter handles it, bound to this model's Address property.
            _parameterValueConverters.Add(new UIntValueConverter(address, this, ExtensionMethods.GetPropertyName(() => Address)));
            yield return address;
        }
    }
}
