namespace Jalmenex.ExternalInterfaces {
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.Reflection;

	public static class EnumHelper {
		/// <summary>
		/// Получить описание члена перечислителя
		/// </summary>
		/// <param name="value">The value.</param>
		/// <exception cref="System.ArgumentNullException">value</exception>
		public static string GetDescription(this Enum value) {
			if(value == null) {
				throw new ArgumentNullException(nameof(value));
			}

			// The enum's name is used to find the matching field. A combined flags value or an
			// undefined number gives a name with no field.
			string description = value.ToString();

			// получаем поле из типа значения и затем получаем описание поля, 
			// если, таковое имеется
			if(!(Attribute.GetCustomAttribute(value.GetType().GetField(description), typeof(DescriptionAttribute), false) is DescriptionAttribute attribute)) {
				// Returns null, not the name, when the member has no Description.
				return null;
			}

			description = attribute.Description;

			return description;
		}

		/// <summary>
		/// Получить описание и вернуть перечислитель из текста описания
		/// </summary>
		/// <param name="description">Описание члена перечислителя</param>
		public static T GetFromDescription<T>(string description) {
			Type type = typeof(T);

			if(!type.IsEnum)
				throw new InvalidOperationException();

			// Members with a Description match on that text only; members without one match on
			// their field name. Both comparisons are case-sensitive under the current culture.
			foreach(FieldInfo field in type.GetFields()) {
				DescriptionAttribute? attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;

				if(attribute is not null) {
					if(string.Equals(attribute.Description, description, StringComparison.CurrentCulture)) {
						return (T)field.GetValue(null);
					}
				}
				else {
					if(string.Equals(field.Name, description, StringComparison.CurrentCulture)) {
						return (T)field.GetValue(null);
					}
				}
			}

			// Throws when nothing matches, and the exception message is just the parameter name.
			throw new ArgumentException(nameof(description));
		}

		/// <summary>
		/// Converts to array.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <exception cref="System.ArgumentNullException">type</exception>
		/// <exception cref="System.ComponentModel.InvalidEnumArgumentException">type</exception>
		public static object[] ToArray(Type type) {
			if(type is null) {
				throw new ArgumentNullException(nameof(type));
			}

			// Only enum types pass this check; the Enum base type itself does not.
			if(type.BaseType != typeof(Enum)) {
				throw new InvalidEnumArgumentException();
			}

			var list = new ArrayList();

			foreach(object? value in Enum.GetValues(type)) {
				var description = GetDescription((Enum)value);

				// Members without a Description are left out, so the array can be shorter than the
				// enum.
				if(description is not null) {
					list.Add(description);
				}
			}

			return list.ToArray();
		}
	}
}
