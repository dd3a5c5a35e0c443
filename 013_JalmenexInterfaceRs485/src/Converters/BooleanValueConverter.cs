/*
 * Moves a boolean model property, found by name through reflection, to and from a parameter that
 * holds a number, with InvertValue flipping the meaning in both directions. Failures are caught
 * and returned as false with an HTML-formatted error text.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Properties;
using System;

namespace Jalmenex.InterfaceRs485.Converters;

[Serializable]
internal sealed class BooleanValueConverter : ParameterValueBaseConverter
{
    public BooleanValueConverter(IParameter parameter, object model, string propertyName) : base(parameter, model, propertyName) { }

    private bool _invertValue;

    internal bool InvertValue
    {
        get { return _invertValue; }
        set { _invertValue = value; }
    }

    public override bool UpdateModel(out string error)
    {
        var result = true;
        error = string.Empty;
        var model = _model.GetType().GetProperty(_propertyName);
        try
        {
            // Any non-zero number means true before the XOR: "2" gives true, and "0" with
            // InvertValue set also gives true. Text that is not a number throws and is reported as
            // a read error.
            bool paramValue = Convert.ToUInt32(_parameter.Value) != 0 ^ _invertValue;
            model.SetValue(_model, paramValue);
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
            var value = Convert.ToBoolean(_model.GetType().GetProperty(_propertyName).GetValue(_model, null)) ^ _invertValue;
            // Writes "1" or "0" after applying InvertValue, so an inverted property
            // round-trips.
            _parameter.Value = value ? "1" : "0";
        }
        catch (Exception ex)
        {
            error = string.Format("<b>{0} {1}.</b> {2}", Resources.WriteToParameterError, _propertyName, ex.Message);
            result = false;
        }
        return result;
    }
}
