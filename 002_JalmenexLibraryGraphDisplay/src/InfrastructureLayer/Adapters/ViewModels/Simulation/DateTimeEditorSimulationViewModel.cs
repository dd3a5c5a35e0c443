/*
 * Simulates a date/time editor bound to a variable that holds whole seconds since _startTime.
 * Incoming values are split into a date part and hour, minute and second fields. Any edit to one
 * of these fields recombines them, checks the range and sends the new seconds count to the host.
 * Which fields are shown depends on the configured style. IsDataApplied drops to false on a local
 * edit and returns to true on the next simulation step, though it cannot go false while the
 * simulation is running. Range errors are exposed through IDataErrorInfo.
 */
using System;
using CommunityToolkit.Mvvm.Messaging;
using System.ComponentModel;
using System.Windows;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.Simulation;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    public class DateTimeEditorSimulationViewModel : VariableBindedControlSimulationViewModel, IDataErrorInfo
    {
        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;

        private static readonly DateTime _startTime = new DateTime(2000, 1, 1);
        /// <summary>
        /// uint.MaxValue seconds, about 136 years, is the largest offset the variable can hold, and
        /// it sets the upper bound of the valid range.
        /// </summary>
        private static readonly DateTime _maxTime = _startTime.AddSeconds(uint.MaxValue);

        private DateTime _currentDate;
        private DateTime _fullValue;
        private Int32 _hours;
        private Int32 _minutes;
        private Int32 _seconds;
        /// <summary>
        /// Starts true, because nothing is pending until a field is edited.
        /// </summary>
        private bool _isDataApplied = true;

        public string Error { get; private set; } = "";

        public DateTimeEditorSimulationViewModel(VisualControlModel control, IReadOnlyThemeManager themeManager, ISimulationService simulationService, CalculatePaddingForControlService calculatePaddingForControlService) : base(control, themeManager, simulationService)
        {
            Format = (DateTimeExtendedStyle)Enum.ToObject(typeof(DateTimeExtendedStyle), control.GetProperty("DateTimeStyle").Value);

            _currentDate = _startTime;
            _fullValue = _startTime;
            // The handler marks edits as applied once the simulation has stepped.
            SimulationService.StepExecuted += OnSimulationServiceStepExecuted;
            _calculatePaddingForControlService = calculatePaddingForControlService;

            HorizontalAlignment = AlignmentConverter.ToHorizontalAlignment(GetPropertyValue<Enums.HorizontalAlignment>("HorizontalAlignment"));

            Messenger.Register<FocusBorderThicknessChangedMessage>(this, (_, _) =>
            {
                OnPropertyChanged(nameof(Padding));
            });
        }

        public DateTimeExtendedStyle Format { get; }

        public DateTime MinDateTime => _startTime;
        public DateTime MaxDateTime => _maxTime;
        
        public override Thickness Padding => _calculatePaddingForControlService.CalculatePadding(BorderThickness);

        /// <summary>
        /// Grows with the font: a font size of 12 gives a height of 16.
        /// </summary>
        public double TextBoxHeight => FontSize + 4;

        public bool IsDateVisible => Format switch
        {
            DateTimeExtendedStyle.MonthYear               => true,
            DateTimeExtendedStyle.DayMonth                => true,
            DateTimeExtendedStyle.DayMonthYear            => true,
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond  => true,
            _                                             => false,
        };

        public bool IsHourVisible => Format switch
        {
            DateTimeExtendedStyle.HourMinute              => true,
            DateTimeExtendedStyle.HourMinuteSecond        => true,
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond  => true,
            _                                             => false,
        };

        public bool IsMinuteVisible => Format switch
        {
            DateTimeExtendedStyle.MinuteSecond            => true,
            DateTimeExtendedStyle.HourMinute              => true,
            DateTimeExtendedStyle.HourMinuteSecond        => true,
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond  => true,
            _                                             => false,
        };

        public bool IsSecondVisible => Format switch
        {
            DateTimeExtendedStyle.MinuteSecond            => true,
            DateTimeExtendedStyle.HourMinuteSecond        => true,
            DateTimeExtendedStyle.DayMonthYearHourMinuteSecond  => true,
            _                                             => false
        };

        public HorizontalAlignment HorizontalAlignment { get; }

        /// <summary>
        /// The same message is returned for every column, since all fields share one range check.
        /// </summary>
        public string this[string columnName] => Error;


        public DateTime CurrentDate
        {
            get => _currentDate;
            set
            {
                _currentDate = value;
                // Each field setter recombines all four fields, so changing one field re-sends the
                // whole value.
                SyncValues(CombinedTime);
            }
        }

        public Int32 Hours
        {
            get => _hours;
            set
            {
                _hours = value;
                SyncValues(CombinedTime);
            }
        }

        public Int32 Minutes
        {
            get => _minutes;
            set
            {
                _minutes = value;
                SyncValues(CombinedTime);
            }
        }

        public Int32 Seconds
        {
            get => _seconds;
            set
            {
                _seconds = value;
                SyncValues(CombinedTime);
            }
        }

        public bool IsDataApplied
        {
            get => _isDataApplied;
            set
            {
                if (_isDataApplied == value)
                    return;

                // While the simulation runs, the flag can only be raised, never lowered.
                if (SimulationService.IsRunning && !value)
                    return;

                _isDataApplied = value;
                OnPropertyChanged(nameof(IsDataApplied));
            }
        }

        public bool IsFocused { get; set; }

        /// <summary>
        /// Takes the calendar date from _currentDate and the time from the three fields. Hours must
        /// be 0–23, and minutes and seconds 0–59, for the DateTime constructor to accept them.
        /// </summary>
        private DateTime CombinedTime => new DateTime(_currentDate.Year, _currentDate.Month, _currentDate.Day, _hours, _minutes, _seconds);

        private void SyncValues(DateTime converted)
        {
            // While the simulation runs, the IsDataApplied setter refuses false, so this marks
            // data as pending only when the simulation is stopped.
            IsDataApplied = false;
            if (IsValid(converted))
            {
                _fullValue = converted;
                // Only in-range values reach the host; an out-of-range one keeps the old
                // _fullValue and sets Error instead.
                SimulationService.UpdateHostWithVariableValue(ValueVariableId, ConvertToVariableType(_fullValue));
                Error = "";
            }
            else
                Error = string.Format(Resources.ValueMustBeInRange, _startTime, _maxTime);
        }

        internal override void UpdateValue(Guid variable, object value)
        {
            base.UpdateValue(variable, value);
            if (variable != ValueVariableId)
                return;

            // The host value is stored even while the editor is focused, so a later field edit
            // combines with the newest date and time.
            _fullValue = ConvertVariableToValue(value);
            _currentDate = _fullValue;
            _hours = _fullValue.Hour;
            _minutes = _fullValue.Minute;
            _seconds = _fullValue.Second;
            Error = "";

            // While the editor has focus, notifications are held back so the view keeps showing
            // what is being typed; the fields still hold the new value.
            if (IsFocused)
                return;

            OnPropertyChanged(nameof(CurrentDate));

            OnPropertyChanged(nameof(Hours));
            OnPropertyChanged(nameof(Minutes));
            OnPropertyChanged(nameof(Seconds));
        }

        private DateTime ConvertVariableToValue(object value)
        {
            // For example, 3600 gives one hour past _startTime.
            double val = Convert.ToDouble(value);
            return _startTime.AddSeconds(val);
        }

        private String ConvertValueToView(DateTime value)
        {
            // The format string comes from the style's ToTimeFormat extension; a null provider
            // means the current culture.
            return value.ToString(Format.ToTimeFormat(), null);
        }

        /// <summary>
        /// Reads fixed character positions; for example, "08:30" in HourMinute style becomes hour 8
        /// and minute 30. The date part of each parsed style is taken from _startTime, and styles
        /// not listed return the current value.
        /// </summary>
        private DateTime ConvertTimeStringToDateTime(String value)
        {
            try
            {
                return Format switch
                {
                    DateTimeExtendedStyle.HourMinute              => new DateTime(_startTime.Year, _startTime.Month, _startTime.Day, Int32.Parse(value.Substring(0, 2)), Int32.Parse(value.Substring(3)), 0),
                    DateTimeExtendedStyle.MinuteSecond            => new DateTime(_startTime.Year, _startTime.Month, _startTime.Day, 0, Int32.Parse(value.Substring(0, 2)), Int32.Parse(value.Substring(3))),
                    DateTimeExtendedStyle.HourMinuteSecond        => new DateTime(_startTime.Year, _startTime.Month, _startTime.Day, Int32.Parse(value.Substring(0, 2)), Int32.Parse(value.Substring(3, 2)), Int32.Parse(value.Substring(6))),
                    DateTimeExtendedStyle.DayMonthYearHourMinuteSecond  => new DateTime(_startTime.Year, _startTime.Month, _startTime.Day, Int32.Parse(value.Substring(0, 2)), Int32.Parse(value.Substring(3, 2)), Int32.Parse(value.Substring(6))),
                    _                                             => _fullValue,
                };
            }
            catch (FormatException)
            {
                // Only a FormatException from Int32.Parse is caught here, and it returns
                // _startTime.
                return _startTime;
            }
        }

        private static UInt32 ConvertToVariableType(DateTime dateTime)
        {
            // Counts seconds from _startTime, so one day after it gives 86400; Convert.ToUInt32
            // rounds fractional seconds to the nearest integer.
            return Convert.ToUInt32(TimeSpan.FromTicks(dateTime.Ticks - _startTime.Ticks).TotalSeconds);
        }

        private static bool IsValid(DateTime dateTime)
        {
            // Both bounds are inclusive.
            return dateTime >= _startTime && dateTime <= _maxTime;
        }

        private void OnSimulationServiceStepExecuted(object sender, EventArgs e)
        {
            IsDataApplied = true;
        }
    }
}
