/*
 * Holds the editable state of one chart axis: its color, font-size and thickness indexes,
 * visibility flags, and minimum and maximum values entered as text. Text typed into either bound
 * is validated against the other bound's current text. Valid text is converted and stored, while
 * invalid text raises a warning with the validator's message and leaves the last stored number
 * unchanged. Since each bound depends on the other, a valid entry on one side re-checks the side
 * still showing a warning. The color command opens a Windows Forms color dialog whose custom
 * colors are shared through the visualization root.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    internal sealed class AxisEditorViewModel : ObservableRecipient
    {
        private readonly IVisualizationRoot _visualizationRoot;
        private Color _axisColor;
        private readonly IValueConverter<double> _valueConverter;
        private readonly IMinMaxValueValidator _validator;
        /// <summary>
        /// Raw text is kept apart from MinimumValue/MaximumValue, so rejected input stays visible
        /// while the numbers keep their last valid values.
        /// </summary>
        private string _userInputOfMinValue;
        private string _userInputOfMaxValue;

        /// <summary>
        /// Messages are not cleared when a warning goes away; only the visibility flags hide them.
        /// </summary>
        public string MaxValueWarningMessage { get; private set; } = string.Empty;
        public string MinValueWarningMessage { get; private set; } = string.Empty;

        public AxisEditorViewModel(
            IVisualizationRoot visualizationRoot,
            System.Windows.Media.Color axisColor,
            string header,
            int fontSizeIndex,
            int axisThicknessIndex,
            bool isMinimumValueVisible,
            bool isVisible,
            bool areMinorTicksVisible,
            double minimumValue,
            double maximumValue,
            string maximumValueDescription,
            IValueConverter<double> valueConverter,
            IMinMaxValueValidator validator)
        {
            _visualizationRoot = visualizationRoot;
            _axisColor = axisColor;
            Header = header;
            FontSizeIndex = fontSizeIndex;
            AxisThicknessIndex = axisThicknessIndex;
            IsMinimumValueVisible = isMinimumValueVisible;
            IsVisible = isVisible;
            AreMinorTicksVisible = areMinorTicksVisible;
            MinimumValue = minimumValue;
            MaximumValue = maximumValue;
            MaximumValueDescription = maximumValueDescription;
            _valueConverter = valueConverter;
            _validator = validator;
            // Initial text comes from the same converter used for parsing, so the starting values
            // round-trip in its format.
            _userInputOfMinValue = _valueConverter.ConvertToString(minimumValue);
            _userInputOfMaxValue = _valueConverter.ConvertToString(maximumValue);
            SelectColorCommand = new RelayCommand(SelectColor);
        }

        public string Header { get; }
        /// <summary>
        /// These indexes and the visibility flags below are plain settable state and raise no
        /// change notifications.
        /// </summary>
        public int FontSizeIndex { get; set; }
        public int AxisThicknessIndex { get; set; }

        public System.Windows.Media.Color AxisColor
        {
            get => _axisColor;
            // ColorDescription is derived from the color, so both notifications are raised.
            private set
            {
                _axisColor = value;
                OnPropertyChanged();
                OnPropertyChanged(nameof(ColorDescription));
            }
        }

        public string ColorDescription
        {
            // For example, R=255, G=0, B=128 gives "[R=255, G=0, B=128]"; alpha is not shown.
            get => $"[R={AxisColor.R}, G={AxisColor.G}, B={AxisColor.B}]";
        }

        public bool IsVisible { get; set; }
        public bool AreMinorTicksVisible { get; set; }
        public bool IsMinimumValueVisible { get; }
        public double MinimumValue { get; private set; }
        public double MaximumValue { get; private set; }
        public string MaximumValueDescription { get; }
        public bool IsMaxValueWarningVisible { get; private set; }
        public bool IsMinValueWarningVisible { get; private set; }

        public string UserInputOfMinValue
        {
            get => _userInputOfMinValue;
            set
            {
                // The new text is stored before validation so the validator and the max re-check
                // both see it.
                _userInputOfMinValue = value;
                var result = _validator.IsMinValueValid(_userInputOfMinValue, _userInputOfMaxValue);
                if (result.IsSuccessful)
                {
                    IsMinValueWarningVisible = false;
                    MinimumValue = _valueConverter.ConvertFromString(_userInputOfMinValue);
                    // A max that was rejected relative to the old min may pass now. If it does,
                    // its warning is cleared and its value is stored; otherwise the max warning
                    // stays.
                    if (IsMaxValueWarningVisible)
                    {
                        var maxValueResult = _validator.IsMaxValueValid(_userInputOfMinValue, _userInputOfMaxValue);
                        if (maxValueResult.IsSuccessful)
                        {
                            IsMaxValueWarningVisible = false;
                            MaximumValue = _valueConverter.ConvertFromString(_userInputOfMaxValue);
                            // Notification for the max flag is raised only when it changes. The
                            // min flag and apply state are notified below on every path.
                            OnPropertyChanged(nameof(IsMaxValueWarningVisible));
                        }
                    }
                }
                else
                {
                    // MinimumValue keeps its last valid number.
                    IsMinValueWarningVisible = true;
                    MinValueWarningMessage = result.Message;
                    OnPropertyChanged(nameof(MinValueWarningMessage));
                }
                // These notifications are raised whether or not validation passed.
                OnPropertyChanged(nameof(IsMinValueWarningVisible));
                OnPropertyChanged(nameof(IsApplyEnabled));
            }
        }

        public string UserInputOfMaxValue
        {
            get => _userInputOfMaxValue;
            set
            {
                // Mirrors the min setter, with the roles of the two bounds swapped.
                _userInputOfMaxValue = value;
                var result = _validator.IsMaxValueValid(_userInputOfMinValue, _userInputOfMaxValue);
                if (result.IsSuccessful)
                {
                    IsMaxValueWarningVisible = false;
                    MaximumValue = _valueConverter.ConvertFromString(_userInputOfMaxValue);
                    if (IsMinValueWarningVisible)
                    {
                        // Re-checks a min that was rejected against the previous max.
                        var minValueResult = _validator.IsMinValueValid(_userInputOfMinValue, _userInputOfMaxValue);
                        if (minValueResult.IsSuccessful)
                        {
                            IsMinValueWarningVisible = false;
                            MinimumValue = _valueConverter.ConvertFromString(_userInputOfMinValue);
                            OnPropertyChanged(nameof(IsMinValueWarningVisible));
                        }
                    }
                }
                else
                {
                    // MaximumValue keeps its last valid number.
                    IsMaxValueWarningVisible = true;
                    MaxValueWarningMessage = result.Message;
                    OnPropertyChanged(nameof(MaxValueWarningMessage));
                }
                OnPropertyChanged(nameof(IsMaxValueWarningVisible));
                OnPropertyChanged(nameof(IsApplyEnabled));
            }
        }

        /// <summary>
        /// The owning group aggregates this across axes through the notifications raised above.
        /// </summary>
        public bool IsApplyEnabled => !IsMaxValueWarningVisible && !IsMinValueWarningVisible;
        public ICommand SelectColorCommand { get; }

        private void SelectColor()
        {
            // The using declaration disposes the dialog when the method returns.
            using var colorDialog = new System.Windows.Forms.ColorDialog();
            // When the root has no stored custom colors, null is passed through.
            colorDialog.CustomColors = _visualizationRoot.ColorEditorCustomColors?.ToArray();
            colorDialog.Color = AxisColor.ToDrawingColor();
            // Cancelling leaves both the axis color and the shared custom colors unchanged.
            if (colorDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                AxisColor = colorDialog.Color.ToMediaColor();
                // Custom colors are written back so the next dialog opened through this root
                // starts with them.
                _visualizationRoot.ColorEditorCustomColors = colorDialog.CustomColors;
            }
        }
    }
}
