/*
 * Moves an enum model property, found by name through reflection, to and from a parameter string.
 * The parameter holds the numeric value, and Enum.Parse reads it back into the property's enum
 * type.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Properties;
using System;
using System.Globalization;

namespace Jalmenex.InterfaceRs485.Converters;

[Serializable]
internal sealed class EnumValueConverter : ParameterValueBaseConverter
{
    public EnumValueConverter(IParameter parameter, object model, string propertyName) : base(parameter, model, propertyName) { }

    public override bool UpdateModel(out string error)
    {
        var result = true;
        error = string.Empty;

        try
        {
            var modelProperty = _model.GetType().GetProperty(_propertyName);
            // Enum.Parse takes member names as well as numeric text, and it accepts numbers with
            // no defined member. For example, Rs485Parity.Even is written as "2", and "2" parses
            // back to Even.
            var paramValue = Enum.Parse(modelProperty.PropertyType, _parameter.Value);
            modelProperty.SetValue(_model, paramValue, null);
        }
        catch (Exception ex)
        {
            error = string.Format("<b>{0} {1}.</b> {2}", Resources.ReadFromParameterError, _propertyName, ex.Message);
            result = false;
        }
        return result;
    }

    public override bool UpdateParameter(out string error)
    {
        var result = true;
        error = string.Empty;
        try
        {
            var value = _model.GetType().GetProperty(_propertyName).GetValue(_model, null);
            // Convert.ToUInt32 throws OverflowException for a negative enum value, which is then
            // reported as a write error.
            _parameter.Value = Convert.ToUInt32(value).ToString(CultureInfo.InvariantCulture);
        }
        catch (Exception ex)
        {
            error = string.Format("<b>{0} {1}.</b> {2}", Resources.WriteToParameterError, _propertyName, ex.Message);
            result = false;
        }
        return result;
    }
}
