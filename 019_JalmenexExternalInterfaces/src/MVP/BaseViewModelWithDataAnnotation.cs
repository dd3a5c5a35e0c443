/*
 * View-model base that implements IDataErrorInfo from two stores of validation results kept per
 * property, one for errors and one for warnings. Validate runs DataAnnotations validation for one
 * property into the error store. The protected Set and Remove methods edit either store directly.
 * CatchExceptions runs an action and, through a fluent builder, turns chosen exception types into
 * error entries. The indexer gives errors priority over warnings, and Error joins only error
 * messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Jalmenex.ExternalInterfaces;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace MVP
{
	public abstract class BaseViewModelWithDataAnnotation : BaseViewModel, IDataErrorInfo
	{
		private readonly Dictionary<string, List<ValidationResult>> _errors;
		private readonly Dictionary<string, List<ValidationResult>> _warnings;
		/// <summary>
		/// Shared by every Validate call; its MemberName is overwritten each time.
		/// </summary>
		private readonly ValidationContext _validationContext;

		protected BaseViewModelWithDataAnnotation(IServiceProvider serviceProvider = null)
		{
			_validationContext = new ValidationContext(this, serviceProvider, null);
			_errors = new Dictionary<string, List<ValidationResult>>();
			_warnings = new Dictionary<string, List<ValidationResult>>();
		}

		/// <summary>
		/// When a property has both errors and warnings, only the errors are returned; null means
		/// it has neither.
		/// </summary>
		public string this[string columnName] =>
			GetErrorMessage(columnName) ??
			GetWarningMessage(columnName);

		[Browsable(false)]
		public string Error => string.Join(Environment.NewLine, _errors.Values.SelectMany(item => item).Select(item => item.ErrorMessage));

		private string GetErrorMessage(string columnName)
		{
			if (_errors.TryGetValue(columnName, out List<ValidationResult> validationResults) == false)
			{
				return null;
			}

			return string.Join(Environment.NewLine, validationResults.Select(item => item.ErrorMessage));
		}

		private string GetWarningMessage(string columnName)
		{
			if (_warnings.TryGetValue(columnName, out List<ValidationResult> validationResults) == false)
			{
				return null;
			}

			return string.Join(Environment.NewLine, validationResults.Select(item => item.ErrorMessage));
		}

		/// <summary>
		/// CallerMemberName fills propertyName with the calling member's name when it is called
		/// from a property setter.
		/// </summary>
		public bool Validate(object value, [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			_validationContext.MemberName = propertyName;

			if (_errors.TryGetValue(propertyName, out List<ValidationResult> validationResults) == false)
			{
				validationResults = new List<ValidationResult>();
				_errors[propertyName] = validationResults;
			}
			else
			{
				// The existing list is cleared and reused, so old messages do not survive a new
				// run.
				validationResults.Clear();
			}

			// On failure the new results stay stored under this property and show through the
			// indexer.
			if (Validator.TryValidateProperty(value, _validationContext, validationResults) == false)
			{
				return false;
			}

			// A passing value removes the entry, so the indexer returns null for this property
			// unless a warning exists.
			_errors.Remove(propertyName);

			return true;
		}

		protected bool IsError(string propertyName)
		{
			return this[propertyName] != null;
		}

		protected void SetError(string propertyName, string error)
		{
			_errors[propertyName] = new List<ValidationResult> { new ValidationResult(error) };
		}

		protected void RemoveError(string propertyName)
		{
			_errors.Remove(propertyName);
		}

		protected void SetWarning(string propertyName, string warning)
		{
			_warnings[propertyName] = new List<ValidationResult> { new ValidationResult(warning) };
		}

		protected void RemoveWarning(string propertyName)
		{
			_warnings.Remove(propertyName);
		}

		/// <summary>
		/// The action runs at once inside the builder's constructor, so chain handlers next, as in
		/// CatchExceptions(() =&gt; Apply(value),
		/// nameof(X)).HandleException&lt;FormatException&gt;().HandleUnhandledException().
		/// </summary>
		protected ExceptionHandlerBuilder CatchExceptions(Action action, string propertyName)
		{
			return new ExceptionHandlerBuilder(action, propertyName, _errors);
		}

		protected sealed class ExceptionHandlerBuilder
		{
			private readonly string _propertyName;
			private readonly Dictionary<string, List<ValidationResult>> _errors;
			private Exception _exception;

			internal ExceptionHandlerBuilder(Action action, string propertyName, Dictionary<string, List<ValidationResult>> errors)
			{
				_propertyName = propertyName;
				_errors = errors;

				try
				{
					action();
					// If an action is successfully completed, then clearing the validation results associated with this property
					errors.Remove(propertyName);
				}
				catch (Exception exception)
				{
					_exception = exception;
				}
			}

			public ExceptionHandlerBuilder HandleException<TException>(string targetPropertyName = null, string message = null)
			{
				// Only the first matching handler records an error, because it clears _exception;
				// later handlers then see null and return.
				if (_exception is not TException)
				{
					return this;
				}

				// The message defaults to the innermost exception's message, and
				// targetPropertyName can attach the error to another property.
				_errors[targetPropertyName ?? _propertyName] = new List<ValidationResult>
				{
					new ValidationResult(message ?? _exception.GetBaseException().Message)
				};

				_exception = null;

				return this;
			}

			public void HandleUnhandledException()
			{
				if (_exception == null)
				{
					return;
				}

				// An exception that no handler matched is shown to the user instead of being
				// rethrown.
				MessageBoxEx.ShowBaseErrorWithDetails(_exception);
				_exception = null;
			}
		}
	}
}
