/*
 * Moves one byte-sized value between a device parameter's text and a model property, which it
 * finds by reflection from the stored property name. UpdateModel parses the text into the model,
 * and UpdateParameter writes the property's text back. Each reports failure through its return
 * value and a bold-tagged message in error rather than throwing.
 */
using System;
using System.Reflection;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.SymbolScreen.Converters
{
    [Serializable]
    internal sealed class ByteValueConverter : ParameterValueBaseConverter
    {
        public ByteValueConverter(IParameter parameter, object model, string propertyName)
            : base(parameter, model, propertyName)
        {

        }

        public override bool UpdateModel(out string error)
        {
            var result = true;
            error = string.Empty;

            var modelProperty = _model.GetType().GetProperty(_propertyName);

            try
            {
                // Convert.ToByte accepts only 0 to 255: "70" gives 70, while "256" throws
                // OverflowException and "abc" throws FormatException, and either failure leaves
                // the model untouched.
                var modelValue = Convert.ToByte(_parameter.Value);
                modelProperty.SetValue(_model, modelValue, null);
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
}
