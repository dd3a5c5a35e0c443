using System;
using System.ComponentModel;
using System.Globalization;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters
{
    /// <summary>
    /// Shows the bound variable, or the constant when no variable is bound.
    /// </summary>
    internal sealed class PropertyConstantOptionalVariableConverter : TypeConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ConstantOptionalVariableState state)
            {
                // The constant is formatted with the given culture; the ! relies on Variable being
                // set whenever VariableIsEmpty is false.
                return state.VariableIsEmpty ? state.Constant.ToString(culture) : state.Variable!.ToString();
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
