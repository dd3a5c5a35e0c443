/*
 * Property element whose value is a bound variable, edited with VariablePropertyEditor. New
 * instances start bound to EmptyVariable. The id and variable enumerations yield one item for a
 * non-empty variable and nothing for an empty or non-variable value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Converters;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Models
{
	/// <summary>
	/// Переменная свойства.
	/// </summary>
	[Serializable]
	internal sealed class PropertyVariable : BasePropertyElement, IVariableProperty
	{
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="name">Имя свойства.</param>
		/// <param name="typeProperty">Тип свойства.</param>
		public PropertyVariable(string name, VariableType typeProperty) : base(name, typeProperty)
		{
			// Only this constructor sets EmptyVariable. The copy constructor keeps whatever
			// base(other) sets.
			_value = EmptyVariable.Instance;
		}

		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="other">Свойство в базовом типе.</param>
		public PropertyVariable(BasePropertyElement other) : base(other)
		{
		}

		/// <inheritdoc />
		[System.ComponentModel.TypeConverter(typeof(PropertyVariableConverter))]
		[System.ComponentModel.Editor(typeof(VariablePropertyEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public override object Value
		{
			get => _value;
			// Unlike PropertyValue, there is no equality check, so every assignment goes through
			// SetValue.
			set { SetValue(value); }
		}

		/// <summary>
		/// The as-cast gives null for a non-variable value, and the property patterns below treat
		/// null as no match.
		/// </summary>
		internal IVariable Variable => Value as IVariable;

		[System.ComponentModel.Browsable(false)]
		public IEnumerable<Guid> VariablesIds =>
			Variable is { IsEmpty: false } variable ? variable.Id.ToEnumerable() : Enumerable.Empty<Guid>();

		public IEnumerable<IVariable> SelectNotEmptyVariables() =>
			Variable is { IsEmpty: false } variable ? variable.ToEnumerable() : Enumerable.Empty<IVariable>();

		public void RemoveVariableById(Guid variableId) => SetValue(EmptyVariable.Instance, true, false);

		/// <summary>
		/// Iterator: an empty or non-variable old value yields nothing, and a non-empty variable
		/// yields exactly its Id.
		/// </summary>
		public IEnumerable<Guid> GetVariableIdsFromOldValue(object oldValue)
		{
			if (oldValue is not IVariable {IsEmpty: false} variableInObject)
			{
				yield break;
			}

			yield return variableInObject.Id;
		}
		
		/// <summary>
		/// The binding is read-only when it is not a read-write binding or when the control forces
		/// variable bindings to read-only.
		/// </summary>
		public bool IsVariableReadOnly(IControl control) => !IsReadWriteBinding || control.IsSetsVariableBindingToReadonly;
	}
}
