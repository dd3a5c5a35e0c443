/*
 * Moves an Rs485StopBitsCount model property to and from a numeric parameter by reflection,
 * reducing every stored number to one of the two defined stop-bit values. Errors are caught and
 * returned as false with an HTML-formatted message.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Properties;
using System;
using System.Globalization;

namespace Jalmenex.InterfaceRs485.Converters;

[Serializable]
internal sealed class StopBitConverter : ParameterValueBaseConverter
{
    public StopBitConverter(IParameter parameter, object model, string propertyName) : base(parameter, model, propertyName) { }

    public override bool UpdateModel(out string error)
    {
        error = string.Empty;
        var modelProperty = _model.GetType().GetProperty(_propertyName);
        try
        {
            var paramValue = Convert.ToInt32(_parameter.Value);
            // Only 2 maps to Bits_2. Every other integer, including 1 and 0, becomes Bits_1, whose
            // numeric value is 0.
            if (paramValue != (int)Rs485StopBitsCount.Bits_2)
                paramValue = (int)Rs485StopBitsCount.Bits_1;
            if (!Enum.IsDefined(typeof(Rs485StopBitsCount), paramValue))
                throw new ArgumentException(string.Format(Jalmenex.InterfaceRs485.Properties.Resources.String11, paramValue));
            modelProperty.SetValue(_model, (Rs485StopBitsCount)paramValue, null);
            return true;
        }
        catch (Exception ex)
        {
            error = string.Format("<b>{0} {1}.</b><br/>{2}", Resources.ReadFromParameterError, _propertyName, ex.Message);
        }
        return false;
    }

    public override bool UpdateParameter(out string error)
    {
        var result = true;
        error = string.Empty;
        try
        {
            // Writes the enum's numeric value, so the parameter holds "0" for Bits_1 and "2" for
            // Bits_2, and UpdateModel reads both back unchanged.
            var value = Convert.ToUInt32(_model.GetType().GetProperty(_propertyName).GetValue(_model, null));
            _parameter.Value = value.ToString(CultureInfo.InvariantCulture);
        }
        catch (Exception ex)
        {
            error = string.Format("<b>{0} {1}.</b> {2}", Resources.WriteToParameterError, _propertyName, ex.Message);
            result = false;
        }
        return result;
    }
}
