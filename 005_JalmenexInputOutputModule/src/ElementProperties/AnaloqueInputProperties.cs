/*
 * Exposes an analogue input's settings to a property grid and reads and writes each value straight
 * through to the shared AnalogInputModel. WorkMode decides which settings are visible and which
 * filter range applies. Changing WorkMode first retypes the parent element's port, then updates
 * the model and resets the filter; if retyping fails, the message is published through DataError
 * instead of thrown. The sheet also listens to the model's WorkModeChanging event to retype the
 * port, and detaches while it changes the mode itself. After deserialization, OnDeserialized must
 * run to restore the parent element and the event subscription.
 */
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.InputOutputModule.ElementProperties.Converters;
using Jalmenex.InputOutputModule.Enums;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Serialization;
using Jalmenex.ProgrammableRelay;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json;


namespace Jalmenex.InputOutputModule.ElementProperties
{
	[Serializable]
	sealed class AnaloqueInputProperties : BaseElementProperties, IDataErrorPublisher, IDeviceDescriptor, IModelSerializable
	{
		/// <summary>
		/// Not serialized, so subscribers have to add themselves again after deserialization;
		/// Publish does nothing while no handler is attached.
		/// </summary>
		[NonSerialized]
		Action<object, string> _dataErrorHandler;
		readonly AnalogInputModel _modelInfo;
		/// <summary>
		/// Not serialized; OnDeserialized sets it again from the parent element it is given.
		/// </summary>
		[NonSerialized]
		IDynamicElement _dynamicElement;

		#region Properties

		public event Action<object, string> DataError
		{
			add
			{
				// A handler equal to one already in the invocation list is ignored, so adding the
				// same handler twice still delivers each error to it once.
				if(_dataErrorHandler != null && _dataErrorHandler.GetInvocationList().FirstOrDefault(item => Equals(value, item)) != null)
					return;
				_dataErrorHandler += value;
			}
			remove
			{
				_dataErrorHandler -= value;

			}
		}

		[MyCategory(nameof(Jalmenex.InputOutputModule.Category.Settings))]
		[MyDisplayName(nameof(Jalmenex.InputOutputModule.DisplayName.WorkMode))]
		[MyDescription(nameof(Jalmenex.InputOutputModule.Description.WorkMode))]
		[TypeConverter(typeof(DynamicPropertyEnumConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public TypeInputEnum WorkMode
		{
			get => _modelInfo.WorkMode;
			set
			{
				if(_modelInfo.WorkMode == value)
					return;
				// The port is retyped before the model changes; if that throws, the message is
				// published and the mode stays as it was.
				if(!OnWorkModeChanging(value))
					return;
				try
				{
					var oldValue = _modelInfo.WorkMode;
					// Detached so that, if the model raises WorkModeChanging while the mode is
					// being set, the port is not retyped a second time through
					// OnModelInfoWorkModeChanging.
					DetachFromWorkModeChangingEvent();
					_modelInfo.WorkMode = value;
					// The filter range depends on the mode (see MinFilterValue), so the old value
					// may not fit the new range; it is reset to the analogue minimum for whichever
					// mode is chosen.
					_modelInfo.Filter = Validators.Constants.AnalogInputMinFilterValue;
					_dynamicElement.OnPropertyTypeValueChanged(this, nameof(WorkMode), oldValue);
				}
				finally
				{
					// Re-attached in finally so the subscription survives an exception from the
					// model or the element.
					AttachToWorkModeChangingEvent();
				}
			}
		}

		/// <summary>
		/// A ShouldSerialize method returning false makes the property grid never show the value as
		/// modified and keeps designers from persisting it; the same holds for each ShouldSerialize
		/// method below.
		/// </summary>
		bool ShouldSerializeWorkMode() => false;

		/// <summary>
		/// Its bounds are read by name from MinFilterValue and MaxFilterValue, so the allowed range
		/// follows WorkMode.
		/// </summary>
		[MyCategory(nameof(Jalmenex.InputOutputModule.Category.Settings))]
		[MyDisplayName(nameof(Jalmenex.InputOutputModule.DisplayName.AntiBounceFilter))]
		[MyDescription(nameof(Jalmenex.InputOutputModule.Description.AntiBounceFilter))]
		[DependedFloatRange(nameof(MinFilterValue), nameof(MaxFilterValue))]
		[TypeConverter(typeof(DependedFloatValueConverter))]
		public float Filter
		{
			get => _modelInfo.Filter;
			set => _modelInfo.Filter = value;
		}

		bool ShouldSerializeFilter() => false;

		[MyCategory(nameof(Jalmenex.InputOutputModule.Category.Settings))]
		[MyDisplayName(nameof(Jalmenex.InputOutputModule.DisplayName.DotValue))]
		[MyDescription(nameof(Jalmenex.InputOutputModule.Description.DotValue))]
		[DependentBrowsable(NameProperty = nameof(WorkMode), Value = TypeInputEnum.Analogue)]
		[Int32Range(MinValue = Validators.Constants.MinDotValue, MaxValue = Validators.Constants.MaxDotValue)]
		[TypeConverter(typeof(Int32ValueConverter))]
		public int DotValue
		{
			get => _modelInfo.DotValue;
			set => _modelInfo.DotValue = value;
		}

		bool ShouldSerializeDotValue() => false;

		[MyCategory(nameof(Jalmenex.InputOutputModule.Category.Settings))]
		[MyDisplayName(nameof(Jalmenex.InputOutputModule.DisplayName.SensorType))]
		[MyDescription(nameof(Jalmenex.InputOutputModule.Description.SensorType))]
		[TypeConverter(typeof(DynamicPropertyEnumConverter))]
		[DependentBrowsable(NameProperty = nameof(WorkMode), Value = TypeInputEnum.Analogue)]
		[RefreshProperties(RefreshProperties.All)]
		public TypeSensorEnum TypeSensor
		{
			get => _modelInfo.SensorType;
			set
			{
				_modelInfo.SensorType = value;
				// Choosing Resistance overwrites the limits with 0 and 1; any other sensor type
				// leaves them as they are.
				if(value != TypeSensorEnum.Resistance)
					return;
				_modelInfo.LowLimit = 0;
				_modelInfo.HighLimit = 1f;
			}
		}

		bool ShouldSerializeTypeSensor() => false;

		[MyCategory(nameof(Jalmenex.InputOutputModule.Category.Settings))]
		[MyDisplayName(nameof(Jalmenex.InputOutputModule.DisplayName.Level0))]
		[MyDescription(nameof(Jalmenex.InputOutputModule.Description.DiscrettLevel0))]
		[DependentBrowsable(NameProperty = nameof(WorkMode), Value = TypeInputEnum.Discret)]
		[FloatRange(MinValue = Validators.Constants.AnalogInputLevel0MinValue, MaxValue = Validators.Constants.AnalogInputLevel0MaxValue)]
		[TypeConverter(typeof(FloatValueConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public float Level0
		{
			get => _modelInfo.Level0;
			set
			{
				_modelInfo.Level0 = value;
				// Keeps Level1 at least AnalogLevelDifference above Level0 by raising Level1. For
				// example, if the difference were 0.5, with Level1 at 2 a new Level0 of 1.9 moves
				// Level1 to 2.4, and Level1's setter then checks the gap from its side.
				if(Level1 - value < Validators.Constants.AnalogLevelDifference)
					Level1 = value + Validators.Constants.AnalogLevelDifference;
			}
		}

		bool ShouldSerializeLevel0() => false;

		[MyCategory(nameof(Jalmenex.InputOutputModule.Category.Settings))]
		[MyDisplayName(nameof(Jalmenex.InputOutputModule.DisplayName.Level1))]
		[MyDescription(nameof(Jalmenex.InputOutputModule.Description.DiscrettLevel1))]
		[DependentBrowsable(NameProperty = nameof(WorkMode), Value = TypeInputEnum.Discret)]
		[FloatRange(MinValue = Validators.Constants.AnalogInputLevel1MinValue, MaxValue = Validators.Constants.AnalogInputLevel1MaxValue)]
		[TypeConverter(typeof(FloatValueConverter))]
		[RefreshProperties(RefreshProperties.All)]
		public float Level1
		{
			get => _modelInfo.Level1;
			set
			{
				_modelInfo.Level1 = value;
				// Mirror of Level0: when Level1 comes within AnalogLevelDifference of Level0,
				// Level0 is lowered. For example, with a difference of 0.5, setting Level1 to 1
				// while Level0 is 0.8 moves Level0 to 0.5.
				if(value - Level0 < Validators.Constants.AnalogLevelDifference)
					Level0 = value - Validators.Constants.AnalogLevelDifference;
			}
		}

		bool ShouldSerializeLevel1() => false;

		/// <summary>
		/// Visibility needs both DependentBrowsable conditions to hold, because IsBrowsableProperty
		/// combines them with AND.
		/// </summary>
		[MyCategory(nameof(Jalmenex.InputOutputModule.Category.Settings))]
		[MyDisplayName(nameof(Jalmenex.InputOutputModule.DisplayName.LowLimit))]
		[MyDescription(nameof(Jalmenex.InputOutputModule.Description.LowLimit))]
		[DependentBrowsable(NameProperty = nameof(WorkMode), Value = TypeInputEnum.Analogue)]
		[DependentBrowsable(NameProperty = nameof(TypeSensor), Value = TypeSensorEnum.Resistance, IsNegative = true)]
		[TypeConverter(typeof(LowLimitConverter))]
		public float LowLimit
		{
			get => _modelInfo.LowLimit;
			set => _modelInfo.LowLimit = value;
		}

		bool ShouldSerializeLowLimit() => false;

		[MyCategory(nameof(Jalmenex.InputOutputModule.Category.Settings))]
		[MyDisplayName(nameof(Jalmenex.InputOutputModule.DisplayName.HighLimit))]
		[MyDescription(nameof(Jalmenex.InputOutputModule.Description.HighLimit))]
		[DependentBrowsable(NameProperty = nameof(WorkMode), Value = TypeInputEnum.Analogue)]
		[DependentBrowsable(NameProperty = nameof(TypeSensor), Value = TypeSensorEnum.Resistance, IsNegative = true)]
		[TypeConverter(typeof(HighLimitConverter))]
		public float HighLimit
		{
			get => _modelInfo.HighLimit;
			set => _modelInfo.HighLimit = value;
		}
		bool ShouldSerializeHighLimit() => false;

		public override string Comment
		{
			get => _modelInfo.Comment;
			set => _modelInfo.Comment = value;
		}
		bool ShouldSerializeComment() => false;

		public override IModelInfo Model => _modelInfo;

		/// <summary>
		/// Lower bound for Filter, read by name through DependedFloatRange; every mode other than
		/// Analogue uses the discrete-mode constants.
		/// </summary>
		[Browsable(false)]
		private float MinFilterValue => WorkMode != TypeInputEnum.Analogue ? Validators.Constants.AnalogInputDiscreteModeMinFilterValue : Validators.Constants.AnalogInputMinFilterValue;

		[Browsable(false)]
		private float MaxFilterValue => WorkMode != TypeInputEnum.Analogue ? Validators.Constants.AnalogInputDiscreteModeMaxFilterValue : Validators.Constants.AnalogInputMaxFilterValue;
		#endregion

		#region Constructor

		public AnaloqueInputProperties()
		{
		}

		/// <summary>
		/// The model is kept by reference, so edits made here change it directly; subscribing here
		/// ties this sheet to the model's WorkModeChanging event.
		/// </summary>
		public AnaloqueInputProperties(AnalogInputModel modelInfo, IDynamicElement dynamicElement)
		{
			_modelInfo = modelInfo;
			_dynamicElement = dynamicElement;
			AttachToWorkModeChangingEvent();
		}
		#endregion

		/// <summary>
		/// Raises DataError with this sheet as sender; with no subscribers the message is dropped.
		/// </summary>
		public void Publish(string message)
		{
			_dataErrorHandler?.Invoke(this, message);
		}

		/// <summary>
		/// Retypes the port when the model announces a mode change that this sheet did not start,
		/// using the value carried by the event.
		/// </summary>
		private void OnModelInfoWorkModeChanging(object o, ActionEventArgs<TypeInputEnum> e)
		{
			SetElementPortType(_dynamicElement, e.Value);
		}

		static void SetElementPortType(IDynamicElement element, TypeInputEnum newValue)
		{
			// Discret maps to a Boolean port and every other mode to Float.
			element.SetPortType(newValue == TypeInputEnum.Discret ? VariableType.Boolean : VariableType.Float, -1);
		}

		bool OnWorkModeChanging(TypeInputEnum newValue)
		{
			try
			{
				SetElementPortType(_dynamicElement, newValue);
				return true;
			}
			catch(Exception e)
			{
				Publish(e.Message);
			}
			return false;
		}
		/// <summary>
		/// Must run after deserialization, because it restores the non-serialized parent element
		/// and subscribes to the model again.
		/// </summary>
		public override void OnDeserialized(IDynamicElement parentElement)
		{
			base.OnDeserialized(parentElement);
			_dynamicElement = parentElement;
			AttachToWorkModeChangingEvent();
		}

		/// <summary>
		/// Properties whose DependentBrowsable conditions fail are left out, so the grid hides
		/// Level0 outside Discret mode, for example; noCustomTypeDesc stops TypeDescriptor from
		/// calling back into this descriptor.
		/// </summary>
		protected override System.ComponentModel.PropertyDescriptorCollection GetPropertyDescriptorCollection(Attribute[] attributes)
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
		/// WorkMode is copied after the levels and limits, so its setter's port change comes after
		/// them; Filter follows it, as the setter resets the filter. TypeSensor comes after it, so
		/// a resistance sensor resets the limits that were just copied.
		/// </summary>
		protected override void CopyToProperty(BaseElementProperties other)
		{
			// A sheet of any other type is refused; BaseElementProperties.CopyTo has already
			// copied Comment by this point.
			if(!(other is AnaloqueInputProperties result))
				throw new InvalidOperationException();
			result.DotValue = DotValue;
			result.HighLimit = HighLimit;
			result.Level0 = Level0;
			result.Level1 = Level1;
			result.LowLimit = LowLimit;
			result.WorkMode = WorkMode;
			result.Filter = Filter;
			result.TypeSensor = TypeSensor;
		}

		public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
		{
			// The parameters come entirely from the model.
			return _modelInfo.GetDeviceParameters(parameterFactory);
		}

		void AttachToWorkModeChangingEvent()
		{
			_modelInfo.WorkModeChanging += OnModelInfoWorkModeChanging;
		}

		void DetachFromWorkModeChangingEvent()
		{
			_modelInfo.WorkModeChanging -= OnModelInfoWorkModeChanging;
		}

		public DeviceDescription GetDeviceDescription()
		{
			// Throws when the element is null or does not describe a device, because the type test
			// fails in both cases.
			if(!(_dynamicElement is IDeviceDescriptor deviceDescriptor))
				throw new InvalidOperationException();
			return deviceDescriptor.GetDeviceDescription();
		}

		/// <summary>
		/// The model is converted by InputOutputTranslator before JSON serialization, so the JSON
		/// has the translator's shape and not the model's.
		/// </summary>
		public string Serialize() => JsonSerializer.Serialize(InputOutputTranslator.To(_modelInfo));
	}
}
