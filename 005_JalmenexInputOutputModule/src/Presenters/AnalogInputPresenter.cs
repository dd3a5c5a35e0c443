using System;
using System.Globalization;
using Jalmenex.InputOutputModule.Enums;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Validators;
using static System.String;

namespace Jalmenex.InputOutputModule.Presenters
{
    /// <summary>
    /// Источник данных для <see cref="Displays.AnalogInputDisplay"/>
    /// </summary>
    public sealed class AnalogInputPresenter
    {
        /// <summary>
        /// Модель
        /// </summary>
        private readonly AnalogInputModel _model;

        /// <summary>
        /// Модель
        /// </summary>
        public AnalogInputModel Model => _model;

        /// <summary>
        /// Режим работы
        /// </summary>
        public TypeInputEnum WorkMode
        {
            get => _model.WorkMode;
            set
            {
                // If the mode is set to the value it already has, the method returns early, so
                // re-selecting the same mode keeps the user's filter.
                if (_model.WorkMode == value)
                    return;
                _model.WorkMode = value;
                // Switching the work mode resets the filter to 0.01, which lies inside both filter
                // ranges: 0.01 to 60 for Analogue and 0 to 0.255 otherwise. A filter kept from
                // the old mode could be out of range for the new one.
                _model.Filter = Constants.AnalogInputMinFilterValue;
            }
        }

        /// <summary>
        /// Тип датчика
        /// </summary>
        public TypeSensorEnum SensorType
        {
            get => _model.SensorType;
            set
            {
                _model.SensorType = value;
                // Only the Resistance sensor forces the scale to 0..1. Other sensor types keep the
                // limits they already had.
                if (value != TypeSensorEnum.Resistance)
                    return;
                _model.LowLimit = 0;
                _model.HighLimit = 1;
            }
        }

        /// <summary>
        /// Примечание
        /// </summary>
        public string Comment
        {
            get => _model.Comment;
            set => _model.Comment = value;
        }

        public string FilterAsString => _model.Filter.ToString(CultureInfo.CurrentCulture);

        public string Level0AsString => _model.Level0.ToString(CultureInfo.CurrentCulture);

        public string Level1AsString => _model.Level1.ToString(CultureInfo.CurrentCulture);

        public string LowLimitAsString => _model.LowLimit.ToString(CultureInfo.CurrentCulture);

        public string HighLimitAsString => _model.HighLimit.ToString(CultureInfo.CurrentCulture);

        public string DotValueAsString => _model.DotValue.ToString(CultureInfo.CurrentCulture);

        /// <summary>
        /// Ошибки валидации
        /// </summary>
        internal string Errors => _model.GetErrors();

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="model">Модель</param>
        public AnalogInputPresenter(AnalogInputModel model)
        {
            _model = model;
        }

        /// <summary>
        /// Применить фильтр
        /// </summary>
        /// <param name="filter">Фильтр</param>
        /// <exception cref="FormatException">Неверный формат данных</exception>
        public void ApplyFilter(string filter)
        {
            try
            {
                // A comma is replaced with a dot before invariant parsing, so "0,05" and "0.05"
                // both give 0.05 whatever the current culture. Because NumberStyles.Any also
                // allows thousands separators, "1.000" is read as 1.
                var result = float.Parse(filter.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                // The range depends on WorkMode. This means the filter must be applied after the
                // mode is chosen, because a mode change resets the filter anyway.
                FloatValueValidator.Check(result, MinFilterValue, MaxFilterValue);
                _model.Filter = result;
            }
            catch (FormatException)
            {
                // Only format errors get the range message. An out-of-range value raises
                // OverflowException from the validator and passes through unchanged. A null string
                // raises NullReferenceException.
                throw new FormatException(
                    string.Format(Properties.Resources.String27, MinFilterValue, MaxFilterValue));
            }
        }

        /// <summary>
        /// Применить "низкий" порог
        /// </summary>
        /// <param name="level0">Значение порога</param>
        /// <exception cref="FormatException">Неверный формат данных</exception>
        /// <exception cref="FormatException">Значение переменной выходит из ожидаемого диапазона</exception>
        public void ApplyLevel0(string level0)
        {
            try
            {
                var result = float.Parse(level0.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                // Level0 is limited to 1..8 and Level1 to 2..9. Each level is checked on its own,
                // so these ranges alone do not keep Level0 below Level1.
                FloatValueValidator.Check(result, Constants.AnalogInputLevel0MinValue, Constants.AnalogInputLevel0MaxValue);
                _model.Level0 = result;
            }
            catch (FormatException)
            {
                throw new FormatException(
                    string.Format(Properties.Resources.String27, Constants.AnalogInputLevel0MinValue, Constants.AnalogInputLevel0MaxValue));
            }
        }

        /// <summary>
        /// Применить порог 2
        /// </summary>
        /// <param name="level1">Значение порога</param>
        /// <exception cref="FormatException">Неверный формат данных</exception>
        /// <exception cref="FormatException">Значение переменной выходит из ожидаемого диапазона</exception>
        public void ApplyLevel1(string level1)
        {
            try
            {
                var result = float.Parse(level1.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                FloatValueValidator.Check(result,
                    Constants.AnalogInputLevel1MinValue,
                    Constants.AnalogInputLevel1MaxValue);
                _model.Level1 = result;
            }
            catch (FormatException)
            {
                throw new FormatException(
                   string.Format(Properties.Resources.String27,
                    Constants.AnalogInputLevel1MinValue, Constants.AnalogInputLevel1MaxValue));
            }
        }

        /// <summary>
        /// Применить нижний предел шкалы
        /// </summary>
        /// <param name="lowLimit">Значение нижнего предела</param>
        /// <exception cref="FormatException">Неверный формат данных</exception>
        /// <exception cref="FormatException">Значение переменной выходит из ожидаемого диапазона</exception>
        public void ApplyLowLimit(string lowLimit)
        {
            try
            {
                var result = float.Parse(lowLimit.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                // The upper bound is the current HighLimit, so the low limit may equal the high
                // limit but never exceed it. To widen the scale upward, apply HighLimit first.
                FloatValueValidator.Check(result, float.MinValue, _model.HighLimit);
                _model.LowLimit = result;
            }
            catch (FormatException)
            {
                throw new FormatException(
                    string.Format(Properties.Resources.String27, float.MinValue, _model.HighLimit));
            }
        }

        /// <summary>
        /// Применить верхний предел шкалы
        /// </summary>
        /// <param name="highLimit">Значение верхнего предела</param>
        /// <exception cref="FormatException">Неверный формат данных</exception>
        /// <exception cref="FormatException">Значение переменной выходит из ожидаемого диапазона</exception>
        public void ApplyHighLimit(string highLimit)
        {
            try
            {
                var result = float.Parse(highLimit.Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
                // The lower bound is the current LowLimit, mirroring ApplyLowLimit, so the two
                // limits cannot cross through this presenter.
                FloatValueValidator.Check(result, _model.LowLimit, float.MaxValue);
                _model.HighLimit = result;
            }
            catch (FormatException)
            {
                throw new FormatException(
                    string.Format(Properties.Resources.String27, _model.LowLimit, float.MaxValue));
            }
        }

        /// <summary>
        /// Применить значение кол-во знаков после запятой
        /// </summary>
        /// <param name="dotValue">Значение кол-ва знаков после запятой</param>
        public void ApplyDotValue(string dotValue)
        {
            // The string is parsed with the current culture and without a try block, so a
            // FormatException here carries the runtime message instead of the range text.
            var result = int.Parse(dotValue);
            // Between 0 and 3 decimal places are allowed.
            IntValueValidator.Check(result, Constants.MinDotValue, Constants.MaxDotValue);
            _model.DotValue = result;
        }

        /// <summary>
        /// Минимальное значение фильтра
        /// </summary>
        private float MinFilterValue => WorkMode == TypeInputEnum.Analogue ? Constants.AnalogInputMinFilterValue : Constants.AnalogInputDiscreteModeMinFilterValue;

        /// <summary>
        /// Максимальное значение фильтра
        /// </summary>
        private float MaxFilterValue => WorkMode == TypeInputEnum.Analogue ? Constants.AnalogInputMaxFilterValue : Constants.AnalogInputDiscreteModeMaxFilterValue;
    }
}
