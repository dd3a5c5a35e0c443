/*
 * Base view model that raises PropertyChanged by name. The name comes from the caller's member
 * name or from a property lambda, and GetCommandParameter pulls a typed Tag off an NCommand.
 */
namespace MVP {
	using System;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using Jalmenex.ExternalInterfaces.Annotations;
	using Nevron.UI.WinForm.Controls;
	using Jalmenex.ExternalInterfaces;
	using Jalmenex.ExternalInterfaces.Properties;

	/// <summary>
	/// Базовый класс для объекта презентационной модели.
	/// </summary>
	public abstract class BaseViewModel : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;

		[NotifyPropertyChangedInvocator]
		protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null) {
			// The subscriber list is read once into a local; with no subscribers, nothing is
			// raised.
			var handler = PropertyChanged;

			if(handler != null) {
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		protected void OnPropertyChanged<T>(Expression<Func<T>> action) {
			OnPropertyChanged(GetPropertyName(action));
		}

		public static string GetPropertyName<T>(Expression<Func<T>> action) {
			// The lambda body must be a member access, such as () => Name; any other body fails
			// the cast.
			return ((MemberExpression)action.Body).Member.Name;
		}

		protected static T GetCommandParameter<T>(NCommand command) where T : class {
			// Both a null Tag and a Tag of another type end in the ArgumentException below.
			T param = command.Properties.Tag as T;

			if(param is null) {
				throw new ArgumentException(Resources.CommandParameterNotFound);
			}

			return param;
		}
	}
}
