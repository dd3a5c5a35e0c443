/*
 * Holds six access-level string properties named AccessLevel0 to AccessLevel5 and exposes them as
 * the element's editable properties, with a shared validator on levels 1 to 5. The constructor
 * builds the properties and points the descriptor's component at the instance itself. After
 * deserialization, OnDeserializedMethod refills the cached type-descriptor state from
 * TypeDescriptor for the runtime type.
 */
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Models.Properties;
using Jalmenex.LibraryGraphDisplay.Models.Properties.PropertyValidators;
using Jalmenex.ProgrammableRelay;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.Models
{
	/// <summary>
	/// УП "AccessLevel"
	/// </summary>
	public class AccessLevelsModel : CustomTypeDescriptorRealization, IControlElement, IVisualizationItem, ISelectableElement
	{
		#region Constants

		private const string _name = "AccessLevelsModel";
		private readonly  Guid _uniqueId;
		private readonly string _title;
		private const string nameAccessLevel = "AccessLevel";

		#endregion
		#region Transient Fields

		/// <summary>
		/// Indexes 0 to 5 match the numeric suffix of each property name. The array is typed as the
		/// base element but filled with PropertyValue instances.
		/// </summary>
		private readonly BasePropertyElement[] _accessLevel = new PropertyValue[6];

		#endregion

		#region Constructor

		public AccessLevelsModel(string title) : base(typeof(AccessLevelsModel))
		{
			_uniqueId = Guid.NewGuid();
			_title = title;
			// One validator instance, built by wrapping one validator in another, is shared by
			// levels 1 to 5. Level 0 gets no validator and no initial value.
			var passwordLength = new ValidatorPasswordLength(new ValidatorNoCyrillique(null));
			_accessLevel[0] = new PropertyValue(nameAccessLevel + 0, VariableType.XX_STRING);
			for (int i = 1; i <= 5; i++)
			{
				string nameAccess = nameAccessLevel + i;
				_accessLevel[i] = new PropertyValue(nameAccess, VariableType.XX_STRING);
				_accessLevel[i].SetValidator(passwordLength);
				_accessLevel[i].Value = i.ToString() + i.ToString() + i.ToString() + i.ToString();
			}

			_component = this;
		}

		#endregion

		#region Properties

		#region IControlElement Members

		/// <summary>
		/// Returns the same constant for every instance. UniqueId and Title, by contrast, differ
		/// per instance.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
		}

		public Guid UniqueId
		{
			get
			{
				return _uniqueId;
			}
		}

		public string Title
		{
			get
			{
				return _title;
			}
		}

		#endregion

		#endregion

		#region Methods

		#region IControlElement Members

		public object GetSelectableElementProperty()
		{
			return this;
		}

		public IEnumerable<IElementProperty> GetElementProperties()
		{
			// Returns the backing array itself, so callers see all six levels in index order.
			return _accessLevel;
		}

		/// <summary>
		/// A null validator leaves value untouched. Otherwise the validator may rewrite it in
		/// place, with this model as context.
		/// </summary>
		public void VerifyValue(ref object value, IPropertyValidator validator)
		{
			if (validator != null)
			{
				validator.Validate(ref value, this);
			}
		}

		#endregion

		/// <summary>
		/// Sets each descriptor field without going through the constructor. Only browsable
		/// properties go into _properties, and only non-null editors for the three editor base
		/// types are added, keyed by that base type.
		/// </summary>
		[System.Runtime.Serialization.OnDeserialized()]
		private void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
		{
			var type = this.GetType();
			this._type = type;
			this.Component = this;
			this._typeConverter = TypeDescriptor.GetConverter(type);
			this._defaultEvent = TypeDescriptor.GetDefaultEvent(type);
			this._defaultProperty = TypeDescriptor.GetDefaultProperty(type);
			this._events = TypeDescriptor.GetEvents(type);
			var browsableProperties = new List<PropertyDescriptor>();
			this._originalProperties = TypeDescriptor.GetProperties(type);
			foreach (PropertyDescriptor pd in this._originalProperties)
			{
				if (pd.IsBrowsable)
					browsableProperties.Add(pd);
			}
			this._properties = new PropertyDescriptorCollection(browsableProperties.ToArray());
			this._attributes = TypeDescriptor.GetAttributes(type);
			this._editors = new Dictionary<Type, object>();
			object editorObject = TypeDescriptor.GetEditor(type, typeof(System.Drawing.Design.UITypeEditor));
			if (editorObject != null)
				this._editors.Add(typeof(System.Drawing.Design.UITypeEditor), editorObject);
			editorObject = TypeDescriptor.GetEditor(type, typeof(System.ComponentModel.ComponentEditor));
			if (editorObject != null)
				this._editors.Add(typeof(System.ComponentModel.ComponentEditor), editorObject);
			editorObject = TypeDescriptor.GetEditor(type, typeof(System.ComponentModel.InstanceCreationEditor));
			if (editorObject != null)
				this._editors.Add(typeof(System.ComponentModel.InstanceCreationEditor), editorObject);

		}
		#endregion
	}
}
