/*
 * Shows an output's settings in a property grid and keeps the owning element's port type matched
 * to the output mode: discrete gives a Boolean port, PWM gives a Float port. A mode change from
 * the grid goes through TypeDiscrete, which sets the port type first and reports failures through
 * DataError instead of throwing. A mode-changing event raised by the model reaches the element
 * through the handler attached in the constructor. IsOn reads a raw output value according to the
 * current mode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.Json;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Serialization;
using Jalmenex.InputOutputModule.Validators;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InputOutputModule.ElementProperties
{
    /// <summary>
    /// Выходы
    /// </summary>
    [Serializable]
    internal sealed class PwmAnalogOutputProperties : BaseElementProperties, IDataErrorPublisher, IOutputStateProperty, IModelSerializable
    {
        #region [ Member(s) ]

        private readonly PwmAnalogOutputModel _model;
        /// <summary>
        /// Not restored by serialization; OnDeserialized sets it from the parent element.
        /// </summary>
        [NonSerialized] private IDynamicElement _dynamicElement;

        #endregion


        #region [ Constructor(s) ]

        public PwmAnalogOutputProperties() { }

        public PwmAnalogOutputProperties(PwmAnalogOutputModel model, IDynamicElement dynamicElement)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
            _dynamicElement = dynamicElement ?? throw new ArgumentNullException(nameof(dynamicElement));
            // Subscribes to the model's mode-changing event so that mode changes raised by the
            // model also set the port type.
            this.AttachToDiscreteModeChangingEvent();
        }

        #endregion

        #region [ Copy ]

        protected override void CopyToProperty(BaseElementProperties other)
        {
            var o = other as PwmAnalogOutputProperties;
            // Only another PwmAnalogOutputProperties can receive the copy; any other type throws.
            if (other is not PwmAnalogOutputProperties)
                throw new InvalidOperationException();

            o.Comment = Comment;
            // Copying through the public setter runs the target's own TypeDiscrete logic, so the
            // target's element gets its port type set and any failure is published on the target.
            o.TypeDiscrete = TypeDiscrete;
            o.PeriodPwm = PeriodPwm;
            o.MinimumImpulsePwm = MinimumImpulsePwm;
        }

        #endregion

        #region [ Public Propertie(s) ]

        /// <summary>
        /// Комментарий к элементу
        /// </summary>
        public override string Comment
        {
            get { return _model.Comment; }
            set { _model.Comment = value; }
        }

        /// <summary>
        /// Returning false makes the grid treat Comment as never changed from its default.
        /// </summary>
        private bool ShouldSerializeComment()
        {
            return false;
        }

        /// <summary>
        /// Тип сигнала выхода
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("OutputMode")]
        [MyDescription("OutputModeDescription")]
        [TypeConverter(typeof(EnumTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        public ModeDiscreteOutput TypeDiscrete
        {
            get { return _model.DiscreteMode; }
            // An equal value returns at once. The port type is set before the model changes, so a
            // rejected port type leaves the mode as it was, with the error already published.
            set
            {
                if (_model.DiscreteMode == value)
                    return;

                if (!this.TrySetElementPortType(value))
                    return;

                try
                {
                    var oldValue = _model.DiscreteMode;
                    // Detaching stops OnModelDiscreteModeChanging from setting the port type a
                    // second time during this assignment, and the finally block reattaches it even
                    // when an exception escapes.
                    this.DetachFromDiscreteModeChangingEvent();
                    _model.DiscreteMode = value;
                    // The element gets the old mode. An InvalidOperationException from here or
                    // from the assignment is published rather than thrown.
                    _dynamicElement.OnPropertyTypeValueChanged(this, nameof(TypeDiscrete), oldValue);
                }
                catch (InvalidOperationException ex)
                {
                    this.Publish(ex.Message);
                }
                finally
                {
                    this.AttachToDiscreteModeChangingEvent();
                }
            }
        }

        private bool ShouldSerializeTypeDiscrete()
        {
            return false;
        }

        /// <summary>
        /// Частота ШИМ
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("PWMTitle")]
        [MyDescription("PWMDescription")]
        [DependentBrowsable(NameProperty = nameof(TypeDiscrete), Value = ModeDiscreteOutput.PWM)]
        [Int32Range(MinValue = 0, MaxValue = UInt16.MaxValue)]
        [TypeConverter(typeof(Int32ValueConverter))]
        public int PeriodPwm
        {
            // The Int32Range attribute limits grid input to 0 through 65535.
            get { return _model.PeriodPwm; }
            set { _model.PeriodPwm = value; }
        }

        /// <summary>
        /// The default is 1000: a value such as 1200 returns true so the grid marks it as changed,
        /// and ResetPeriodPwm puts back 1000.
        /// </summary>
        private bool ShouldSerializePeriodPwm()
        {
            return _model.PeriodPwm != 1000;
        }

        private void ResetPeriodPwm()
        {
            _model.PeriodPwm = 1000;
        }

        /// <summary>
        /// Минимальный импульс
        /// </summary>
        [MyCategory("String8")]
        [MyDisplayName("PWMMinImpulse")]
        [MyDescription("PWMMinImpulseDescription")]
        [TypeConverter(typeof(Int32ValueConverter))]
        [Int32Range(MinValue = 0, MaxValue = UInt16.MaxValue)]
        [DependentBrowsable(NameProperty = nameof(TypeDiscrete), Value = ModeDiscreteOutput.PWM)]
        public int MinimumImpulsePwm
        {
            get { return _model.MinImpulsePwm; }
            set { _model.MinImpulsePwm = value; }
        }

        /// <summary>
        /// The default is 50: a value of 40 returns true and marks it as changed, and
        /// ResetMinimumImpulsePwm puts back 50.
        /// </summary>
        private bool ShouldSerializeMinimumImpulsePwm()
        {
            return _model.MinImpulsePwm != 50;
        }

        private void ResetMinimumImpulsePwm()
        {
            _model.MinImpulsePwm = 50;
        }

        public override IModelInfo Model
        {
            get { return _model; }
        }

        #endregion

        #region [ Public Override Method(s) ]

        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            return _model.GetDeviceParameters(parameterFactory);
        }

        public override void OnDeserialized(IDynamicElement parentElement)
        {
            base.OnDeserialized(parentElement);
            _dynamicElement = parentElement;
        }

        #endregion


        #region [ Command(s) ]

        /// <summary>
        /// The event field is kept out of serialization, so its subscribers are not serialized with
        /// the properties.
        /// </summary>
        [field: NonSerialized]
        public event Action<object, string> DataError;

        public void Publish(string message)
        {
            DataError?.Invoke(this, message);
        }

        public bool IsOn(Byte[] value)
        {
            // In PWM mode the first four bytes are read as a float in machine byte order, so at
            // least four bytes are required. The output is on when the float is above zero; 0.0f
            // and NaN read as off.
            if (this.TypeDiscrete == ModeDiscreteOutput.PWM)
            {
                return BitConverter.ToSingle(value, 0) > 0;
            }

            // In discrete mode any non-zero byte means on: {0, 0, 1, 0} is on, while all zeros or
            // an empty array is off.
            return value.Any(item => item != 0);
        }

        public string Serialize()
        {
            return JsonSerializer.Serialize(InputOutputTranslator.To(_model));
        }

        #endregion

        #region [ Private method(s) ]

        private void AttachToDiscreteModeChangingEvent()
        {
            _model.DiscreteModeChanging += OnModelDiscreteModeChanging;
        }

        private void DetachFromDiscreteModeChangingEvent()
        {
            _model.DiscreteModeChanging -= OnModelDiscreteModeChanging;
        }

        private void OnModelDiscreteModeChanging(object o, ActionEventArgs<ModeDiscreteOutput> e)
        {
            // Unlike TrySetElementPortType, this does not catch exceptions, so they reach whatever
            // raised the model event.
            this.SetElementPortType(e.Value);
        }

        private bool TrySetElementPortType(ModeDiscreteOutput newValue)
        {
            // Any exception from the element is published through DataError and turned into false.
            try
            {
                this.SetElementPortType(newValue);
                return true;
            }
            catch (Exception ex)
            {
                this.Publish(ex.Message);
            }

            return false;
        }

        private void SetElementPortType(ModeDiscreteOutput newValue)
        {
            // Discret maps to Boolean, and every other mode, which here is PWM, maps to Float.
            _dynamicElement.SetPortType(newValue == ModeDiscreteOutput.Discret ? VariableType.Boolean : VariableType.Float);
        }
        #endregion
    }
}
