using System;
using System.Collections.Generic;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.InputOutputModule.Enums;

namespace Jalmenex.InputOutputModule.Models
{
    /// <summary>
    /// Модель аналогового входа. A new input starts in the analogue mode with a resistance sensor,
    /// each value at the lower bound of its range.
    /// </summary>
    [Serializable]
    public sealed class AnalogInputModel : InputOutputModelBase
    {
        /// <summary>
        /// _workMode is serialized, but WorkModeChanging handlers are not. A deserialized model
        /// raises nothing until handlers are attached again.
        /// </summary>
        private TypeInputEnum _workMode;

        /// <summary>
        /// Raised before WorkMode changes, with the new mode; the property sheet retypes the element's port on it.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ActionEventArgs<TypeInputEnum>> WorkModeChanging;

        public int ParameterIndex { get; }

        public TypeInputEnum WorkMode
        {
            get => _workMode;
            set
            {
                // Setting the same mode raises no event and leaves IsModified untouched.
                if (_workMode == value)
                    return;
                // Raised before the field changes: handlers still read the old WorkMode and get
                // the new one from the args. If a handler throws, the mode stays unchanged.
                WorkModeChanging?.Invoke(this, new ActionEventArgs<TypeInputEnum>(value));
                _workMode = value;
                IsModified = true;
            }
        }

        public float Filter { get; set; } = Validators.Constants.AnalogInputMinFilterValue;

        public float Level0 { get; set; } = Validators.Constants.AnalogInputLevel0MinValue;

        public float Level1 { get; set; } = Validators.Constants.AnalogInputLevel1MinValue;

        public TypeSensorEnum SensorType { get; set; }

        /// <summary>
        /// A new input's range is 0 to 1.
        /// </summary>
        public float LowLimit { get; set; }

        public float HighLimit { get; set; } = 1f;

        public int DotValue { get; set; } = Validators.Constants.MinDotValue;

        public AnalogInputModel(int parameterIndex)
        {
            ParameterIndex = parameterIndex;
        }

        public AnalogInputModel(AnalogInputModelSnapshot snapshot)
        {
            ParameterIndex = snapshot.ParameterIndex;
            Filter = snapshot.Filter;
            Level0 = snapshot.Level0;
            Level1 = snapshot.Level1;
            // The field is set directly, so restoring a snapshot raises no WorkModeChanging and
            // does not set IsModified.
            _workMode = snapshot.WorkMode;
            SensorType = snapshot.SensorType;
            LowLimit = snapshot.LowLimit;
            HighLimit = snapshot.HighLimit;
            DotValue = snapshot.DotValue;
            Comment = snapshot.Comment;
        }

        public AnalogInputModelSnapshot CreateSnapshot() =>
            new(ParameterIndex, Filter, Level0, Level1, WorkMode, SensorType, LowLimit, HighLimit, DotValue, Comment);

        /// <summary>
        /// In the discrete mode the two levels must differ.
        /// </summary>
        public override string GetErrors() =>
            WorkMode == TypeInputEnum.Discret && Level0 == Level1 ? Properties.Resources.AnalogLevelValidationError : string.Empty;

        /// <summary>
        /// Iterator: nothing is created until the result is enumerated, and each enumeration calls
        /// the factory again. The enums are cast to byte to match their declared type.
        /// </summary>
        public override IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory)
        {
            yield return CreateParameter(parameterFactory, nameof(WorkMode), typeof(byte), (byte)WorkMode);
            yield return CreateParameter(parameterFactory, nameof(Filter), typeof(float), Filter);
            yield return CreateParameter(parameterFactory, nameof(SensorType), typeof(byte), (byte)SensorType);
            yield return CreateParameter(parameterFactory, nameof(LowLimit), typeof(float), LowLimit);
            yield return CreateParameter(parameterFactory, nameof(HighLimit), typeof(float), HighLimit);
            yield return CreateParameter(parameterFactory, nameof(DotValue), typeof(byte), DotValue);
            yield return CreateParameter(parameterFactory, nameof(Level0), typeof(float), Level0);
            yield return CreateParameter(parameterFactory, nameof(Level1), typeof(float), Level1);
        }
    }

    /// <summary>
    /// Снимок модели аналогового входа
    /// </summary>
    public sealed record AnalogInputModelSnapshot(int ParameterIndex, float Filter, float Level0, float Level1, TypeInputEnum WorkMode,
        TypeSensorEnum SensorType, float LowLimit, float HighLimit, int DotValue, string Comment);
}
