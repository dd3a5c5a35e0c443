/*
 * Range-checks scale constants by first setting fixed bounds for the control's variable type and
 * then handing the work to RangeValidatorBase. BaseInteger values are limited to 0 through
 * 4294967295, and RealSingle values to int.MinValue/100 through int.MaxValue/100. The converted
 * number is wrapped in a ConstantOptionalVariableState, which replaces newValue. The base class
 * then compares it with the MinValue and MaxValue this call has just stored on the instance.
 */
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels;
using Jalmenex.GraphicInterfaces;
using System;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators
{
    [Serializable]
    internal sealed class ScaleRangeValidator : RangeValidatorBase
    {
        /// <summary>
        /// These come to about -21474836.48 and 21474836.47.
        /// </summary>
        private const float MinFloatValue = int.MinValue / 100f;
        private const float MaxFloatValue = int.MaxValue / 100f;

        public ScaleRangeValidator(BasePropertyValidator next)
            : base(next)
        {
        }

        protected override void CheckValue(ref object newValue, IControl parent)
        {
            // Unlike the base class, this validator requires a VariableType property and throws
            // ArgumentNullException without one.
            IElementProperty thisValidatableValueVariableTypeProperty = parent.GetProperty("VariableType") ?? throw new ArgumentNullException(nameof(parent));

            if (newValue is IVariable)
            {
                return;
            }

            // Each switch matches the boxed property value against the enum constants, and any
            // other type throws ArgumentOutOfRangeException.
            float minValue = thisValidatableValueVariableTypeProperty.Value switch
            {
                VariableType.BaseInteger => 0,
                VariableType.RealSingle => MinFloatValue,
                _ => throw new ArgumentOutOfRangeException(nameof(thisValidatableValueVariableTypeProperty.TypeProperty), thisValidatableValueVariableTypeProperty.TypeProperty, null),
            };
            // Stored on the instance so the base check can use these bounds. They must be set
            // before base.CheckValue runs, and they stay set until the next call.
            MinValue = minValue;
            float maxValue = thisValidatableValueVariableTypeProperty.Value switch
            {
                VariableType.BaseInteger => 4294967295,
                VariableType.RealSingle => MaxFloatValue,
                _ => throw new ArgumentOutOfRangeException(nameof(thisValidatableValueVariableTypeProperty.TypeProperty), thisValidatableValueVariableTypeProperty.TypeProperty, null),
            };
            MaxValue = maxValue;
            float thisValidatableValue = thisValidatableValueVariableTypeProperty.Value switch
            {
                VariableType.BaseInteger => ToUInt32(newValue, uint.MinValue, uint.MaxValue),
                VariableType.RealSingle =>  ToSingle(newValue, MinFloatValue, MaxFloatValue),
                _ => throw new ArgumentOutOfRangeException(nameof(thisValidatableValueVariableTypeProperty.TypeProperty), thisValidatableValueVariableTypeProperty.TypeProperty, null),
            };
            // After this, newValue is always the wrapper rather than the raw entry. The base check
            // then reads its Constant instead of converting again.
            newValue = new ConstantOptionalVariableState()
            {
                Constant = thisValidatableValue
            };
            base.CheckValue(ref newValue, parent);
        }
    }
}
