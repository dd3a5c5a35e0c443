/*
 * Base range check for values typed by a VariableType. It resolves the type, picks the minimum and
 * maximum, converts the value, and throws ArgumentException when the value falls outside the
 * bounds. Subclasses can fix the type and bounds through the three protected properties, which
 * override the defaults. Variable references are not range-checked, and the value is never
 * replaced.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.GraphicInterfaces;
using System;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal abstract class RangeValidatorBase : VariableBasedValidatorValidator
    {
        /// <summary>
        /// Used only when the parent has no VariableType property or its value is not a
        /// VariableType.
        /// </summary>
        protected VariableType? VariableTypeValue { get; set; }

        /// <summary>
        /// When null, the minimum comes from SelectAllowedMinValue for the resolved type.
        /// </summary>
        protected double? MinValue { get; set; }

        /// <summary>
        /// When null, the maximum defaults to 4294967295 for BaseInteger and float.MaxValue for
        /// RealSingle.
        /// </summary>
        protected double? MaxValue { get; set; }

        protected RangeValidatorBase(BasePropertyValidator next)
            : base(next)
        {
        }

        protected override void CheckValue(ref object newValue, IControl parent)
        {
            // The parent's property takes precedence, then VariableTypeValue, and with neither set
            // the call throws ArgumentNullException.
            VariableType thisValidatableValueVariableType = (parent.GetProperty("VariableType")?.Value as VariableType?) ?? VariableTypeValue ?? throw new ArgumentNullException(nameof(VariableTypeValue));

            // Values bound to a variable are accepted as they are, with no range check.
            if (newValue is IVariable)
            {
                return;
            }

            double minValue = MinValue ?? SelectAllowedMinValue(thisValidatableValueVariableType);
            double maxValue = MaxValue ?? thisValidatableValueVariableType switch
            {
                VariableType.BaseInteger => 4294967295f,
                VariableType.RealSingle => float.MaxValue,
                _ => throw new ArgumentOutOfRangeException("variableTypeValue", thisValidatableValueVariableType, null),
            };
            float thisValidatableValue;
            // A ConstantOptionalVariableState supplies its Constant directly, skipping conversion.
            // This lets subclasses pass in an already converted number.
            if (newValue is ConstantOptionalVariableState state)
            {
                thisValidatableValue = state.Constant;
            }
            else
            {
                thisValidatableValue = thisValidatableValueVariableType switch
                {
                    VariableType.BaseInteger => ToInt32(newValue, (int)minValue, (int)maxValue),
                    VariableType.RealSingle => ToSingle(newValue, (float)minValue, (float)maxValue),
                    _ => throw new ArgumentOutOfRangeException("variableTypeValue", thisValidatableValueVariableType, null),
                };
            }
            // The comparison is inclusive, so values equal to either bound pass.
            if (thisValidatableValue < minValue || thisValidatableValue > maxValue)
            {
                throw new ArgumentException(string.Format(Resources.ErrorValueRange, minValue, maxValue));
            }
        }
    }
}
