namespace MVP {
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using Jalmenex.ExternalInterfaces;

	/// <summary>
	/// Базовый класс для объекта презентационной модели с возможностью автоматической валидации свойств.
	/// </summary>
	public abstract class BaseViewModelWithValidation : BaseViewModel, IDataErrorInfo {
		/// <summary>
		/// Validators and errors are keyed by property name, one validator and one message per
		/// property.
		/// </summary>
		private readonly Dictionary<string, Func<object, ValidationResult>> _validators;
		private readonly Dictionary<string, string> _errors;

		protected BaseViewModelWithValidation() {
			_validators = new Dictionary<string, Func<object, ValidationResult>>();
			_errors = new Dictionary<string, string>();
		}

		/// <summary>
		/// Validates the property.
		/// </summary>
		/// <param name="newValue">The new value.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <returns>If validation success.</returns>
		protected bool Validate(object newValue, string propertyName) {
			// A property with no registered validator counts as valid, and any stale error left
			// for it is cleared.
			if(!_validators.TryGetValue(propertyName, out Func<object, ValidationResult> validator)) {
				_errors.Remove(propertyName);
				return true;
			}

			ValidationResult result = validator(newValue);

			if(result.Success) {
				_errors.Remove(propertyName);
				return true;
			}

			// A failing result replaces any earlier message for the property, so only the latest
			// failure is reported.
			_errors[propertyName] = result.Message;
			return false;
		}

		/// <summary>
		/// Keeps the same error bookkeeping as Validate, but returns the full result so callers can
		/// read its message.
		/// </summary>
		protected ValidationResult ValidateWithResult(object newValue, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
			if(!_validators.TryGetValue(propertyName, out Func<object, ValidationResult> validator)) {
				_errors.Remove(propertyName);
				return ValidationResult.SuccessResult;
			}

			ValidationResult result = validator(newValue);

			if(result.Success) {
				_errors.Remove(propertyName);
				return result;
			}

			_errors[propertyName] = result.Message;
			return result;
		}

		protected void SetError(string propertyName, string error) {
			_errors[propertyName] = error;
		}

		protected void RemoveError(string propertyName) {
			_errors.Remove(propertyName);
		}

		protected void ClearErrors() {
			_errors.Clear();
		}

		/// <summary>
		/// Adds the validator.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="func">The validation function.</param>
		protected void AddValidator(string propertyName, Func<object, ValidationResult> func) {
			// Registering the same name again replaces the previous validator rather than adding a
			// second one.
			_validators[propertyName] = func;
		}

		/// <summary>
		/// The validator registered for the property, or null.
		/// </summary>
		public Func<object, ValidationResult> GetValidator(string propertyName) {
			return _validators.TryGetValue(propertyName, out Func<object, ValidationResult> validator) ? validator : null;
		}

		/// <summary>
		/// Returns an empty string, never null, when the property has no error, which binding
		/// treats as valid.
		/// </summary>
		public string this[string columnName] {
			get {
				if(_errors.TryGetValue(columnName, out string error)) {
					return error;
				}

				return string.Empty;
			}
		}

		[Browsable(false)]
		public string Error {
			// All current messages are joined with line breaks, and the result is empty when there
			// are no errors.
			get { return string.Join(Environment.NewLine, _errors.Values); }
		}
	}
}
