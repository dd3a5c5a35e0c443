using System;
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.InputOutputModule.ElementProperties;

namespace Jalmenex.InputOutputModule.Models
{
    /// <summary>
    /// Модель выхода с ШИМ: a discrete output that may work as PWM (period 1000 and minimum impulse
    /// 50 by default, as the property sheet resets them).
    /// </summary>
    [Serializable]
    public sealed class PwmAnalogOutputModel : InputOutputModelBase
    {
        private ModeDiscreteOutput _discreteMode;

        /// <summary>
        /// Raised before DiscreteMode changes, with the new mode; the property sheet retypes the element's port on it.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ActionEventArgs<ModeDiscreteOutput>> DiscreteModeChanging;

        public int ParameterIndex { get; }

        public ModeDiscreteOutput DiscreteMode
        {
            get => _discreteMode;
            set
            {
                if (_discreteMode == value)
                    return;
                DiscreteModeChanging?.Invoke(this, new ActionEventArgs<ModeDiscreteOutput>(value));
                _discreteMode = value;
                IsModified = true;
            }
        }

        public int PeriodPwm { get; set; } = 1000;

        public int MinImpulsePwm { get; set; } = 50;

        public PwmAnalogOutputModel(int parameterIndex)
        {
            ParameterIndex = parameterIndex;
        }

        public PwmAnalogOutputModel(PwmAnalogOutputModelSnapshot snapshot) : this(snapshot.ParameterIndex)
        {
            _discreteMode = snapshot.OutputMode;
            PeriodPwm = snapshot.PwmPeriod;
            MinImpulsePwm = snapshot.PwmMinImpulse;
            Comment = snapshot.Comment;
        }

        public PwmAnalogOutputModelSnapshot CreateSnapshot() => new(ParameterIndex, DiscreteMode, PeriodPwm, MinImpulsePwm, Comment);

        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            yield return CreateParameter(parameterFactory, "OutputMode", typeof(byte), (byte)DiscreteMode);
            yield return CreateParameter(parameterFactory, nameof(PeriodPwm), typeof(ushort), PeriodPwm);
            yield return CreateParameter(parameterFactory, nameof(MinImpulsePwm), typeof(ushort), MinImpulsePwm);
        }
    }

    /// <summary>
    /// Снимок модели выхода с ШИМ
    /// </summary>
    public sealed record PwmAnalogOutputModelSnapshot(int ParameterIndex, ModeDiscreteOutput OutputMode, int PwmPeriod, int PwmMinImpulse, string Comment);
}
