/*
 * Moves an unsigned integer model property, found by name through reflection, to and from a
 * parameter string, and returns false with an HTML-formatted error on failure.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Properties;
using System;

namespace Jalmenex.InterfaceRs485.Converters;

[Serializable]
internal sealed class UIntValueConverter : ParameterValueBaseConverter
{

    public UIntValueConverter(IParameter parameter, object model, string propertyName) : base(parameter, model, propertyName) { }

    public override bool UpdateModel(out string error)
    {
        error = string.Empty;
        var modelProperty = _model.GetType().GetProperty(_propertyName);
        try
        {
            // Text that is not a number, a negative value, or a value above 4294967295 throws and
            // ends in the error branch. The property must accept a uint, or SetValue throws as
            // well.
            var paramValue = Convert.ToUInt32(_parameter.Value);
            modelProperty.SetValue(_model, paramValue, null);
            return true;
        }
        catch (Exception ex)
        {
            error = string.Format("<b>{0} {1}.</b> {2}", Resources.ReadFromParameterError, _propertyName, ex.Message);
        }
        return false;
    }

    public override bool UpdateParameter(out string error)
    {
        var result = true;
        error = string.Empty;
        try
        {
            var value = _model.GetType().GetProperty(_propertyName).GetValue(_model, null);
            _parameter.Value = value.ToString();
        }
        catch (Exception ex)
        {
            error = string.Format("<b>{0} {1}.</b> {2}", Resources.WriteToParameterError, _propertyName, ex.Message);
            result = false;
        }
        return result;
    }
}
