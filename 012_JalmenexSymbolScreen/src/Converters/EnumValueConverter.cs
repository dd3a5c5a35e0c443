/*
 * Moves an enum-typed model property to and from a device parameter. Reading parses the parameter
 * text into the property's own enum type. Writing stores the enum's numeric value as
 * invariant-culture digits, never its member name. As with the byte converter, failures come back
 * as false plus a bold-tagged message.
 */
using System;
using System.Globalization;
using System.Reflection;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.SymbolScreen.Converters
{
    [Serializable]
    internal sealed class EnumValueConverter : ParameterValueBaseConverter
    {
        public EnumValueConverter(IParameter parameter, object model, string propertyName)
            : base(parameter, model, propertyName)
        {

        }

        public override bool UpdateModel(out string error)
        {
            const bool result = true;
            error = string.Empty;

            try
            {
                var modelProperty = _model.GetType().GetProperty(_propertyName);
                // Enum.Parse takes names or digits: "2" yields BackLight.Active30Sec, and an
                // undefined number such as "9" still parses without error.
                var modelvalue = Enum.Parse(modelProperty.PropertyType, _parameter.Value);
                modelProperty.SetValue(_model, modelvalue, null);
            }
            catch (Exception ex)
            {
                error = string.Format("<b>{0} {1}.</b> {2}", Resources.ReadFromParameterError, _propertyName, ex.Message);
                return false;
            }

            return result;
        }

        public override bool UpdateParameter(out string error)
        {
            const bool result = true;
            error = string.Empty;

            try
            {
                var value = _model.GetType().GetProperty(_propertyName).GetValue(_model, null);
                // Active1Min becomes "3"; a negative underlying value would throw
                // OverflowException here.
                _parameter.Value = Convert.ToUInt32(value).ToString(CultureInfo.InvariantCulture);
            }
            catch (Exception ex)
            {
                error = string.Format("<b>{0} {1}.</b> {2}", Resources.WriteToParameterError, _propertyName, ex.Message);
                return false;
            }

            return result;

        }
    }
}
