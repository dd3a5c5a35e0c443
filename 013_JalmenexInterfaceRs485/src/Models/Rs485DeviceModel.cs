/*
 * Turns an RS-485 device into the list of parameters the relay configuration needs, choosing the
 * parameter set by the device mode. The class can be built four ways: from a name, by copying a
 * template, by binary deserialization, or from a snapshot, and each way is passed straight to the
 * base model. GetDeviceParameters rebuilds the shared _parameterValueConverters list on every
 * enumeration. Each converter links one created parameter back to a model property so that edits
 * can flow back to the model.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.InterfaceRs485.Converters;
using Jalmenex.InterfaceRs485.Properties;
using Jalmenex.ProgrammableRelay;
using ExtensionMethods = Jalmenex.ExternalInterfaces.ExtensionMethods;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace Jalmenex.InterfaceRs485.Models
{
    [Serializable]
    public sealed class Rs485DeviceModel : BaseRs485DeviceModel
    {
        public Rs485DeviceModel(string deviceName, BaseInterfaceRs485Model interfaceModel, INodeContainerFactory deviceNodeContainerFactory) :
            base(deviceName, interfaceModel, deviceNodeContainerFactory)
        {
        }

        /// <summary>
        /// Copy constructor: the base class takes the device settings from the template and
        /// attaches the copy to the given interface model.
        /// </summary>
        public Rs485DeviceModel(BaseRs485DeviceModel template, BaseInterfaceRs485Model interfaceModel, INodeContainerFactory deviceNodeContainerFactory)
            : base(template, interfaceModel, deviceNodeContainerFactory)
        {

        }

        /// <summary>
        /// Deserialization constructor required by the ISerializable pattern. It is private because
        /// only the formatter calls it, and the base class restores the fields.
        /// </summary>
        [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
        private Rs485DeviceModel(SerializationInfo info, StreamingContext context) :
            base(info, context)
        {
        }

        /// <summary>
        /// Rebuilds the device from a saved snapshot. The devicePresenterFactory argument fills the
        /// base's node-container factory parameter.
        /// </summary>
        public Rs485DeviceModel(Rs485DeviceSnapshot snapshot, INodeContainerFactory devicePresenterFactory) :
            base(snapshot, devicePresenterFactory)
        {
        }

        /// <summary>
        /// This is an iterator, so nothing runs, including the Clear and the master-index lookup,
        /// until the caller starts enumerating. Each enumeration empties and refills
        /// _parameterValueConverters. A master yields 4 parameters and a slave yields 3, and every
        /// parameter of one device uses the same index.
        /// </summary>
        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            // Converters from an earlier enumeration are dropped, so only the parameters from the
            // latest pass stay linked to the model.
            _parameterValueConverters.Clear();

            var slotIndex = GetSlotNumber();
            var startIndex = slotIndex;

            // In master mode the index is the device's position among the parent's children,
            // offset by 16 per slot. For example, slot 2 and child position 3 give 3 + 16 × 2 =
            // 35.
            if (_mode == Rs485Mode.Master)
            {
                startIndex = _parentModelInfo.GetModelChildren().IndexOf(this);
                // The device must be among its parent's children. If it is not, the exception is
                // thrown only when enumeration reaches this point.
                if (startIndex < 0)
                {
                    throw new ArgumentException(Resources.DeviceModelNotFound);
                }

                startIndex += 16 * slotIndex;

                var addressParameter = parameterFactory.Create(Resources.Rs485Device_masteAaddr, typeof(byte), startIndex, Resources.Rs485Device_masteAaddrDesc, false);
                // The value is written as invariant-culture text of the byte cast, so it does not
                // depend on the user's locale.
                addressParameter.Value = ((byte)_address).ToString(CultureInfo.InvariantCulture);
                // This converter writes edits of the parameter back into the Address property.
                _parameterValueConverters.Add(new UIntValueConverter(addressParameter, this, ExtensionMethods.GetPropertyName(() => Address)));
                yield return addressParameter;

                var attemptsCountParameter = parameterFactory.Create(Resources.Rs485Device_attempts, typeof(byte), startIndex, Resources.Rs485Device_attemptsDesc, false);
                attemptsCountParameter.Value = ((byte)_attempts).ToString(CultureInfo.InvariantCulture);
                _parameterValueConverters.Add(new UIntValueConverter(attemptsCountParameter, this, PropertyAttemptsName));
                yield return attemptsCountParameter;

                var pollingParameter = parameterFactory.Create(Resources.Rs485Device_polling, typeof(ushort), startIndex, Resources.Rs485Device_pollingDesc, false);
                pollingParameter.Value = ((ushort)_polling).ToString(CultureInfo.InvariantCulture);
                _parameterValueConverters.Add(new UIntValueConverter(pollingParameter, this, PropertyPollingName));
                yield return pollingParameter;

                var timeoutParameter = parameterFactory.Create(Resources.Rs485Device_timeout, typeof(ushort), startIndex, Resources.Rs485Device_timeoutDesc, false);
                timeoutParameter.Value = ((ushort)_timeOut).ToString(CultureInfo.InvariantCulture);
                _parameterValueConverters.Add(new UIntValueConverter(timeoutParameter, this, PropertyTimeoutName));
                yield return timeoutParameter;

                // Ends the sequence here so that master devices never get the slave parameters
                // below.
                yield break;
            }

            //Slave
            var slaveAddressParameter = parameterFactory.Create(Resources.Rs485Device_addr, typeof(byte), startIndex, Resources.Rs485Device_addrDesc, false);
            slaveAddressParameter.Value = ((byte)_address).ToString(CultureInfo.InvariantCulture);
            _parameterValueConverters.Add(new UIntValueConverter(slaveAddressParameter, this, ExtensionMethods.GetPropertyName(() => Address)));
            yield return slaveAddressParameter;

            var regForwardParameter = parameterFactory.Create(Resources.Rs485Device_eldRegFwd, typeof(byte), startIndex, Resources.Rs485Device_eldRegFwdDesc, false);
            // Register forwarding maps true to "1" and false to "0".
            regForwardParameter.Value = _isElderRegForward ? "1" : "0";
            _parameterValueConverters.Add(new BooleanValueConverter(regForwardParameter, this, PropertyEldRegFwdName));
            yield return regForwardParameter;

            var byteForwardParameter = parameterFactory.Create(Resources.Rs485Device_eldByteFwd, typeof(byte), startIndex, Resources.Rs485Device_eldByteFwdDesc, false);
            // Byte forwarding is stored inverted: true becomes "0" and false becomes "1".
            // InvertValue on the converter applies the same flip when the value is read back.
            byteForwardParameter.Value = _isElderByteForward ? "0" : "1";
            _parameterValueConverters.Add(new BooleanValueConverter(byteForwardParameter, this, PropertyEldByteFwdName) { InvertValue = true });
            yield return byteForwardParameter;
        }
    }
}
