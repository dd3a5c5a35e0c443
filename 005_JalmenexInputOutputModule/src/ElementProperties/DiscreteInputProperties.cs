/*
 * Exposes a discrete input's filter and comment in a property grid and writes straight to the
 * shared DiscreteInputModel. The filter is shown only while the model's IsFilter flag, exposed as
 * the hidden CanFilter, is true. Copying between sheets carries Comment and Filter but not
 * CanFilter. Device parameters and JSON both come from the model.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.InputOutputModule.ElementProperties.Converters;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text.Json;

namespace Jalmenex.InputOutputModule.ElementProperties
{
	[Serializable]
	sealed class DiscreteInputProperties : BaseElementProperties, IDiscreteInputProperties, IModelSerializable
	{
		readonly DiscreteInputModel _modelInfo;

		/// <summary>
		/// Hidden from the grid, but the DependentBrowsable on Filter still reads it by name.
		/// </summary>
		[Browsable(false)]
		public bool CanFilter
		{
			get => _modelInfo.IsFilter;
			set => _modelInfo.IsFilter = value;
		}

		#region Properties

		[MyCategory(nameof(Category.Settings))]
		[MyDisplayName(nameof(DisplayName.DiscreteFilter))]
		[MyDescription(nameof(Description.DiscreteFilter))]
		[Int32Range(MinValue = Validators.Constants.DiscreteInputMinFilterValue, MaxValue = Validators.Constants.DiscreteInputMaxFilterValue)]
		[TypeConverter(typeof(Int32ValueConverter))]
		[DependentBrowsable(NameProperty = nameof(CanFilter), Value = true)]
		public int Filter
		{
			get => _modelInfo.Filter;
			set => _modelInfo.Filter = value;
		}

		bool ShouldSerializeFilter() => false;

		public override string Comment
		{
			get => _modelInfo.Comment;
			set => _modelInfo.Comment = value;
		}
		bool ShouldSerializeComment() => false;
		#endregion

		public override IModelInfo Model => _modelInfo;

		#region Constructor

		public DiscreteInputProperties()
		{
		}

		public DiscreteInputProperties(DiscreteInputModel modelInfo)
		{
			_modelInfo = modelInfo;
		}
		#endregion

		public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
		{
			return _modelInfo.GetDeviceParameters(parameterFactory);
		}

		/// <summary>
		/// Only Filter is copied, and the target keeps its own CanFilter, so the copied filter may
		/// be hidden in the target.
		/// </summary>
		protected override void CopyToProperty(BaseElementProperties other)
		{
			if(!(other is DiscreteInputProperties result))
				throw new InvalidOperationException();
			result.Filter = Filter;
		}

		public string Serialize() => JsonSerializer.Serialize(InputOutputTranslator.To(_modelInfo));
	}
}
