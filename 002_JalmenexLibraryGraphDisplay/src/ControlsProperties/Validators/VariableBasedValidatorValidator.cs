using Jalmenex.GraphicInterfaces;
using System;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    /// <summary>
    /// Base for checks whose limits follow the type of the variable the value stands for.
    /// </summary>
    [Serializable]
    internal abstract class VariableBasedValidatorValidator : BasePropertyValidator
    {
        protected VariableBasedValidatorValidator(BasePropertyValidator next)
            : base(next)
        {
        }

        /// <summary>
        /// The lowest value of the type: integers are unsigned, reals reach down to -float.MaxValue.
        /// </summary>
        protected static double SelectAllowedMinValue(VariableType variableType) => variableType switch
        {
            VariableType.BaseInteger => 0,
            VariableType.RealSingle => float.MinValue,
            _ => throw new ArgumentOutOfRangeException(nameof(variableType), variableType, null),
        };
    }
}
