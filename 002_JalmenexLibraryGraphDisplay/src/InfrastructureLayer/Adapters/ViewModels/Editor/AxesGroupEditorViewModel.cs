/*
 * Builds the editor state for a chart's pair of axes. The X axis gets a time converter and a time
 * range validator, and the Y axis gets a one-decimal number converter and a numeric range
 * validator. Font size and line thickness reach each axis as indexes into the given lists of valid
 * values, and the lists themselves are exposed as ints for binding. The group relays each axis's
 * IsApplyEnabled notifications, so its own IsApplyEnabled, which requires every axis to allow
 * apply, refreshes whenever either axis changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Fonts;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Validation;
using Resources = Jalmenex.LibraryGraphDisplay.Properties.Resources;
using Jalmenex.LibraryGraphDisplay.Converters;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    internal sealed class AxesGroupEditorViewModel : ObservableRecipient
    {
        /// <summary>
        /// Number of decimal places the Y-axis converter uses for text.
        /// </summary>
        private const int DigitsAfterPointCount = 1;
        /// <summary>
        /// Y-axis limits, passed to the validator as both of its min/max pairs.
        /// </summary>
        private const double FloatMinValue = -214748364.8;
        private const double FloatMaxValue = 214748364.7;
        /// <summary>
        /// X-axis limits handed to the time validator together with the time converter.
        /// </summary>
        private const int MinTimeValue = 2;
        private const int MaxTimeValue = 86399;

        public AxesGroupEditorViewModel(
            IVisualizationRoot visualizationRoot,
            List<AxisThickness> validLineThickness,
            List<DefaultFontsSizes> validFontSizes,
            AxesGroup axesGroup,
            string controlName)
        {
            var doubleValueConverter = new DoubleValueConverter(DigitsAfterPointCount);
            var timeValueConverter = new TimeValueConverter();
            var doubleValueValidator = new DoubleMinMaxValueValidator(
                FloatMinValue,
                FloatMaxValue,
                FloatMinValue,
                FloatMaxValue);
            var timeMinMaxValueValidator = new TimeMinMaxValueValidator(
                MinTimeValue,
                MaxTimeValue,
                timeValueConverter);

            // The X axis hides its minimum input, while the Y axis shows it. List.IndexOf returns
            // -1 when an axis's current font size or thickness is not in the valid list, and that
            // -1 is passed on as the index.
            Axes = new ObservableCollection<AxisEditorViewModel>
            {
                new AxisEditorViewModel(
                    visualizationRoot: visualizationRoot,
                    axisColor: axesGroup.AxisX.Color.ToMediaColor(),
                    header: Resources.AxisX,
                    fontSizeIndex: validFontSizes.IndexOf(axesGroup.AxisX.FontSize),
                    axisThicknessIndex: validLineThickness.IndexOf(axesGroup.AxisX.Thickness),
                    isMinimumValueVisible: false,
                    isVisible: axesGroup.AxisX.IsVisible,
                    areMinorTicksVisible: axesGroup.AxisX.AreMinorTicksVisible,
                    minimumValue: axesGroup.AxisX.MinValue,
                    maximumValue: axesGroup.AxisX.MaxValue,
                    maximumValueDescription: Resources.MaximumWithTime,
                    valueConverter: timeValueConverter,
                    validator: timeMinMaxValueValidator),
                new AxisEditorViewModel(
                    visualizationRoot: visualizationRoot,
                    axisColor: axesGroup.AxisY.Color.ToMediaColor(),
                    header: Resources.AxisY,
                    fontSizeIndex: validFontSizes.IndexOf(axesGroup.AxisY.FontSize),
                    axisThicknessIndex: validLineThickness.IndexOf(axesGroup.AxisY.Thickness),
                    isMinimumValueVisible: true,
                    isVisible: axesGroup.AxisY.IsVisible,
                    areMinorTicksVisible: axesGroup.AxisY.AreMinorTicksVisible,
                    minimumValue: axesGroup.AxisY.MinValue,
                    maximumValue: axesGroup.AxisY.MaxValue,
                    maximumValueDescription: Resources.Maximum,
                    valueConverter: doubleValueConverter,
                    validator: doubleValueValidator),
            };
            // Every axis change notification is routed through one handler that filters by
            // property name.
            foreach (var axis in Axes)
            {
                axis.PropertyChanged += OnAxisPropertyChanged;
            }

            // The enum values are exposed as their underlying ints.
            ValidLineThickness = validLineThickness.Select(item => (int)item).ToList();
            ValidFontSizes = validFontSizes.Select(item => (int)item).ToList();

            // The header is the localized "Axes" text followed by a space and the control's name.
            EditorHeader = Resources.Axes + " " + controlName;
        }

        private void OnAxisPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only apply-state changes are forwarded. The axis property shares this property's
            // name, so one nameof serves both.
            if (e.PropertyName == nameof(IsApplyEnabled))
            {
                OnPropertyChanged(nameof(IsApplyEnabled));
            }
        }

        public List<int> ValidLineThickness { get; }
        public List<int> ValidFontSizes { get; }
        public ObservableCollection<AxisEditorViewModel> Axes { get; }
        public string EditorHeader { get; }

        public bool IsApplyEnabled
        {
            get
            {
                // The group can apply only when no axis shows a warning. For example, a valid X
                // and an invalid Y give false.
                return Axes.All(item => item.IsApplyEnabled);
            }
        }
    }
}
