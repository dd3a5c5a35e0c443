/*
 * Extensions for WinForms code. They escape text to simple HTML and strip it back, turn on double
 * buffering through reflection, and collect error text for a property grid. They also walk a
 * control's parent chain, show errors and notifications through the host's message interface, and
 * list enum values with their descriptions, plus small fluent helpers.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ExternalInterfaces
{
	public static class ExtensionMethods
	{
		public static string ToHtml(this string text)
		{
			if (String.IsNullOrEmpty(text))
			{
				// Null or empty input gives null here, while FromHtml gives an empty string.
				return null;
			}

			// Matches <, > and & plus any character outside letters, numbers, punctuation, symbols
			// and separators. A newline falls in that last group and becomes <br/>, while other
			// control characters are dropped: "a\r\nb" becomes "a<br/>b".
			return Regex.Replace(text, @"[<>&]|[^\p{L}\p{N}\p{P}\p{S}\p{Z}]", match =>
				{
					switch (match.Value)
					{
						case "<":
							return "&lt;";
						case ">":
							return "&gt;";
						case "&":
							return "&amp;";
						case "\n":
							return "<br/>";
						default:
							return string.Empty;
					}
				}, RegexOptions.Compiled);
		}

		public static string FromHtml(this string html)
		{
			if (String.IsNullOrEmpty(html))
			{
				return string.Empty;
			}

			// Removes every tag, and only the exact text <br/> turns into a newline, so <br> or
			// <BR/> disappear.
			return Regex.Replace(html, "<[^>]*>", match =>
			{
				return match.Value == "<br/>" ? Environment.NewLine : string.Empty;
			}, RegexOptions.Compiled);
		}

		public static void SetDoubleBuffered(this Control control, bool value)
		{
			// DoubleBuffered is protected on Control, so it needs a non-public lookup; if nothing
			// is found, the call does nothing.
			PropertyInfo propertyInfo = control.GetType().GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic);
			propertyInfo?.SetValue(control, value, null);
		}

		public static string GetDataError(this PropertyGrid propertyGrid, PropertyDescriptor propertyDescriptor)
		{
			if (propertyDescriptor == null)
			{
				throw new ArgumentNullException(nameof(propertyDescriptor));
			}

			var dataErrorMessage = GetDataErrorMessage(propertyGrid.SelectedObject, propertyDescriptor.Name);

			// A converter that intercepts exceptions takes priority, and the message of its
			// released exception is returned in place of the data error. Otherwise the data error
			// gets a leading newline, or the result is empty when there is none.
			if (propertyDescriptor.Converter is not IExceptionInterceptor exceptionInterceptor)
			{
				return dataErrorMessage != null
					? Environment.NewLine + dataErrorMessage
					: "";
			}

			return GetExceptionMessage(exceptionInterceptor);
		}

		private static string GetDataErrorMessage(object obj, string propertyName)
		{
			if (obj is not IDataErrorInfo dataErrorInfo)
			{
				return null;
			}

			return dataErrorInfo[propertyName];
		}

		private static string GetExceptionMessage(IExceptionInterceptor interceptor)
		{
			var exception = interceptor?.Release();
			return exception?.GetBaseException().Message;
		}

		public static System.Collections.Generic.IEnumerable<Control> GetParents(this Control control)
		{
			while (control != null)
			{
				// Yields each ancestor, not the control itself, and then a final null after the
				// top-level control.
				yield return control = control.Parent;
			}
		}

		/// <summary>
		/// Shows the innermost exception with its stack trace through the host's own message box.
		/// </summary>
		public static DialogResult ShowErrorMessageWithDetails(this IShowingMessage showingMessage, Exception exception, string title = null)
		{
			var details = exception.GetBaseException().ToString();
			// A given title goes on its own line above the details.
			return showingMessage.ShowMessage(title == null ? details : title + Environment.NewLine + details, MessageBoxButtons.OK, JalmenexSystemImages.Error);
		}

		/// <summary>
		/// Shows a notification with its title through the host's own message box.
		/// </summary>
		public static void ShowNotification(this IShowingMessage showingMessage, string title, string message, System.Drawing.Image image)
		{
			showingMessage.ShowMessage(title + Environment.NewLine + message, MessageBoxButtons.OK, image);
		}

		/// <summary>
		/// Each distinct value of the enum with its description.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<Tuple<string, TEnum>> GetValuesFromEnum<TEnum>()
		{
			// Enum.GetValues throws unless TEnum is an enum; Distinct merges names that share one
			// value into a single entry.
			return Enum.GetValues(typeof(TEnum)).Cast<TEnum>().Distinct().Select(item => Tuple.Create(EnumHelper.GetDescription((Enum)(object)item), item));
		}
	
		/// <summary>
		/// Runs the action on the item and returns that same item, so it fits inside expression
		/// chains.
		/// </summary>
		public static T Do<T>(this T item, Action<T> action) { action(item); return item; }

		public static string GetPropertyName<T>(System.Linq.Expressions.Expression<Func<T>> property) => MVP.BaseViewModel.GetPropertyName(property);
	}
}
