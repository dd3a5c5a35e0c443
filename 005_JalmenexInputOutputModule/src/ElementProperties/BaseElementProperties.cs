/*
 * Base for the property sheets shown in a property grid, each backed by a model. As an
 * ICustomTypeDescriptor it answers the grid's queries. GetProperties goes through
 * GetPropertyDescriptorCollection, which drops properties whose DependentBrowsable conditions do
 * not all hold for the current values. The other queries go to TypeDescriptor with
 * noCustomTypeDesc set, which stops them from calling back into this class. Copying runs through
 * Clone and CopyTo: CopyTo writes Comment and then lets the subclass copy its own values in
 * CopyToProperty.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InputOutputModule.ElementProperties.Converters;
using Jalmenex.InputOutputModule.ElementProperties.Editors;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;

// ReSharper disable ExtractCommonBranchingCode
// ReSharper disable InvertIf

namespace Jalmenex.InputOutputModule.ElementProperties
{
	[Serializable]
	abstract class BaseElementProperties : IDynamicElementProperties, ICustomTypeDescriptor, ICloneable, ICopyable
	{
		[MyCategory(nameof(Category.Main))]
		[MyDisplayName(nameof(DisplayName.Comment))]
		[MyDescription(nameof(Description.Comment))]
		[Editor(typeof(MultilineTextEditor), typeof(UITypeEditor))]
		[TypeConverter(typeof(EditablePropertyTypeConverter))]
		public abstract string Comment { get; set; }

		[Browsable(false)]
		public abstract IModelInfo Model { get; }

		public abstract IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory);
		public virtual IEnumerable<IParameterModel> GetParameterModels() => Enumerable.Empty<IParameterModel>();
		public virtual void OnDeserialized(IDynamicElement parentElement)
		{
		}

		/// <summary>
		/// Pairs each descriptor with the reflected property of the same name on the runtime type
		/// and keeps the ones that IsBrowsableProperty accepts.
		/// </summary>
		protected virtual System.ComponentModel.PropertyDescriptorCollection GetPropertyDescriptorCollection(Attribute[] attributes)
		{
			return new PropertyDescriptorCollection(TypeDescriptor.GetProperties(this, attributes, noCustomTypeDesc: true)
				.Cast<PropertyDescriptor>().Select(pd => new
				{
					pd,
					info = GetType().GetProperty(pd.Name)
				})
				.Where(e => IsBrowsableProperty(e.info)).Select(e => e.pd)
				.ToArray());
		}
		/// <summary>
		/// Starts from true and ANDs every DependentBrowsable on the property. A property without
		/// any is always shown, and one with two, such as LowLimit, needs both to hold.
		/// </summary>
		internal virtual bool IsBrowsableProperty(PropertyInfo prInfo) => prInfo.GetCustomAttributes(typeof(DependentBrowsableAttribute)).OfType<DependentBrowsableAttribute>().Aggregate(true, (current, dpa) => current & (dpa == null || dpa.IsEquals(this)));

		public AttributeCollection GetAttributes()
		{
			return TypeDescriptor.GetAttributes(this, noCustomTypeDesc: true);
		}

		public string GetClassName()
		{
			return TypeDescriptor.GetClassName(this, noCustomTypeDesc: true);
		}

		public string GetComponentName()
		{
			return TypeDescriptor.GetComponentName(this, noCustomTypeDesc: true);
		}

		public TypeConverter GetConverter()
		{
			return TypeDescriptor.GetConverter(this, noCustomTypeDesc: true);
		}

		public EventDescriptor GetDefaultEvent()
		{
			return TypeDescriptor.GetDefaultEvent(this, noCustomTypeDesc: true);
		}

		public PropertyDescriptor GetDefaultProperty()
		{
			return null;
		}

		public object GetEditor(Type editorBaseType)
		{
			return TypeDescriptor.GetEditor(this, editorBaseType, noCustomTypeDesc: true);
		}

		public EventDescriptorCollection GetEvents()
		{
			return TypeDescriptor.GetEvents(this, noCustomTypeDesc: true);
		}

		public EventDescriptorCollection GetEvents(Attribute[] attributes)
		{
			return TypeDescriptor.GetEvents(this, noCustomTypeDesc: true);
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			// An empty attribute array applies no attribute filter, which leaves only the
			// DependentBrowsable filtering.
			return ((ICustomTypeDescriptor)this).GetProperties(new Attribute[0]);
		}

		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetPropertyDescriptorCollection(attributes);
		}

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Descriptors are resolved against this sheet itself.
			return this;
		}

		/// <summary>
		/// The clone is a shallow copy that shares this sheet's model (the parameterless constructor
		/// would leave it without one), so CopyTo can move values into it.
		/// </summary>
		public object Clone() => MemberwiseClone();

		/// <summary>
		/// Comment is copied here for every sheet type before the subclass copies the rest; a
		/// target that is not a sheet throws.
		/// </summary>
		public void CopyTo(object other)
		{
			if(!(other is BaseElementProperties result))
				throw new InvalidOperationException();
			result.Comment = Comment;
			CopyToProperty(result);
		}

		/// <summary>
		/// Does nothing by default, so a sheet whose only setting is Comment need not override it.
		/// </summary>
		protected virtual void CopyToProperty(BaseElementProperties other)
		{
		}
	}
}
