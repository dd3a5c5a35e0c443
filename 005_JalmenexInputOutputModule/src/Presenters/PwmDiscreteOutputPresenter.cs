/*
 * Edits a PwmAnalogOutputModel's PWM settings. Mode and comment pass straight through to the
 * model. Period and minimum impulse arrive as text and are parsed and range-checked before being
 * stored. Their string getters format the stored numbers in the current culture.
 */
using Jalmenex.InputOutputModule.ElementProperties;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InputOutputModule.Validators;
using System;
using System.Globalization;

namespace Jalmenex.InputOutputModule.Presenters
{
    internal class PwmDiscreteOutputPresenter : MVP.BaseViewModel
    {
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="model">Модель</param>
        public PwmDiscreteOutputPresenter(PwmAnalogOutputModel model)
        {
            Model = model ?? throw new ArgumentNullException(nameof(model));
        }

        /// <summary>
        /// Модель
        /// </summary>
        public PwmAnalogOutputModel Model { get; }


        public ModeDiscreteOutput WorkMode
        {
            get => Model.DiscreteMode;
            set { Model.DiscreteMode = value; }
        }

        public string Comment
        {
            get => Model.Comment;
            set
            {
                Model.Comment = value;
                OnPropertyChanged(() => Comment);
            }
        }

        public string PwmPeriodAsString => Model.PeriodPwm.ToString(CultureInfo.CurrentCulture);

        public string PwmMinImpulseAsString => Model.MinImpulsePwm.ToString(CultureInfo.CurrentCulture);

        public void ApplyPwmPeriod(string periodValueAsString)
        {
            try
            {
                // Parsing uses the invariant culture with NumberStyles.Any, so "1,000" reads as
                // 1000. Text that fails to parse becomes a FormatException, which the catch below
                // rethrows with the range message.
                if (!int.TryParse(periodValueAsString, NumberStyles.Any, CultureInfo.InvariantCulture, out var result))
                {
                    throw new FormatException();
                }

                // A value outside 0..65535 throws OverflowException, which the catch does not
                // intercept, so the old period stays in the model.
                IntValueValidator.Check(result, ushort.MinValue, ushort.MaxValue);
                Model.PeriodPwm = result;
            }
            catch (FormatException)
            {
                // The rethrown exception's message states the allowed 0..65535 range.
                throw new FormatException(
                    string.Format(Properties.Resources.String27, ushort.MinValue,
                        ushort.MaxValue));
            }
        }

        public void ApplyMinImpulse(string minImpulseValueAsString)
        {
            try
            {
                if (!int.TryParse(minImpulseValueAsString, NumberStyles.Any, CultureInfo.InvariantCulture,
                    out var result))
                {
                    throw new FormatException();
                }

                // Same 0..65535 check as for the period; the model is written only if the value
                // passes.
                IntValueValidator.Check(result, ushort.MinValue, ushort.MaxValue);
                Model.MinImpulsePwm = result;
            }
            catch (FormatException)
            {
                throw new FormatException(
                    string.Format(Properties.Resources.String27, ushort.MinValue,
                        ushort.MaxValue));
            }
        }
    }
}
