/*
 * Picks a property's validator by its variable type, using one validator instance per type that
 * the constructor creates once and shares.
 */
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.ChangePropertiesServices
{
	public class ChangeCharactersCountService
	{
		private readonly Dictionary<VariableType, BasePropertyValidator> _validators;

		public ChangeCharactersCountService()
		{
			this._validators = new Dictionary<VariableType, BasePropertyValidator>
			{
				{ VariableType.TypeInt32, new IntegerCharactersCountValidator(null) },
				{ VariableType.TypeDouble, new FloatCharactersCountValidator(null) }
			};
		}
		/// <summary>
		/// A null property returns at once. A type with no entry (anything other than TypeInt32 and
		/// TypeDouble) also returns, so the property keeps the validator it already had.
		/// </summary>
		public void ChangeValidator(BasePropertyElement? property, VariableType variableType)
		{
			if (property == null)
				return;
			if (!this._validators.TryGetValue(variableType, out var validator))
				return;
			property.SetValidator(validator);

		}
	}
}
