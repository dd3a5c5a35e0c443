/*
 * Moves a property to a new variable type for its maximum-value setting. It sets the type,
 * replaces the default while keeping the current value, and then installs the validator for that
 * type from the dictionary the caller passed in.
 */
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices
{
	public class ChangeMaxValueService
	{
		private readonly Dictionary<VariableType, object> _defaultValues;
		private readonly Dictionary<VariableType, BasePropertyValidator> _validators;
		private readonly HashSet<VariableType> _supportedVariableTypes;

		public ChangeMaxValueService(Dictionary<VariableType, BasePropertyValidator> validators)
		{
			this._defaultValues = new Dictionary<VariableType, object>
			{
				{ VariableType.TypeInt32, uint.MaxValue },
				{ VariableType.TypeDouble, 999_999.0 }
			};

			this._validators = validators;

			this._supportedVariableTypes = new HashSet<VariableType>
			{
				VariableType.TypeInt32,
				VariableType.TypeDouble
			};
		}

		public void ChangeProperty(BasePropertyElement? property, VariableType variableType)
		{
			if (property == null)
				return;

			// Each step looks up its own table, so a type missing from one table skips only that
			// step.
			if (this._supportedVariableTypes.Contains(variableType))
				property.TypeProperty = variableType;

			if (this._defaultValues.TryGetValue(variableType, out var defaultValue))
			{
				// Value is read before DefaultValue is replaced, so the value the property held
				// beforehand is the one that gets set again.
				var oldValue = property.Value;
				property.DefaultValue = defaultValue;
				property.SetValue(oldValue, true, true);
			}

			if (this._validators.TryGetValue(variableType, out var validator))
				property.SetValidator(validator);
		}
	}
}
