/*
 * Shows a static image control in the simulation and lets it take part in control selection. The
 * constructor stores the unfocused border colour and thickness from the control's properties. It
 * resolves the image by its hash through the loading service and the binding manager, and keeps
 * the resulting ImageSource. Focus toggles swap the border between those stored values and the
 * current theme's selection colour and width.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Simulation
{
    using System.Windows;
    using System.Windows.Media;
    using Jalmenex.General;
    using GraphicInterfaces;
    using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
    using Jalmenex.LibraryGraphDisplay.Converters;
    using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
    using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
    using Jalmenex.LibraryGraphDisplay.Simulation;

    /// <summary>
    /// Представление для изображения на симуляции.
    /// </summary>
    internal sealed class ImageSimulationViewModel : ControlSimulationViewModel, ISelectableControl
    {
        private bool _isFocused;

        public ImageSimulationViewModel(
            VisualControlModel control,
            IReadOnlyThemeManager themeManager,
            ISimulationService simulationService,
            ISpecification<VisualControlModel> canBeSelectedSpecification,
            ImageBindingManager imageSourceManager,
            ILoadImageDataService loadImageDataService)
            : base(control, themeManager, simulationService)
        {
            // The unfocused border values are captured once here so that losing focus can restore
            // them.
            BorderColorIfNotFocused = ColorsConverter.ToMediaColor(GetPropertyValue<long>(nameof(BorderColor)));
            BorderThicknessIfNotFocused = GetPropertyValue<int>(nameof(BorderThickness));
            BorderColor = BorderColorIfNotFocused;
            BorderThickness = BorderThicknessIfNotFocused;

            // Evaluated once here from the specification for this control.
            CanBeSelected = canBeSelectedSpecification.IsSatisfied(control);

            // A null hash falls back to an empty string, which is then used as the key for both
            // loading and lookup.
            string imageHash = GetPropertyValue<ImageData>(nameof(Image)).ImageHash ?? string.Empty;
            ApplicationLayer.BoundaryObjects.ImageData image = loadImageDataService.LoadImageDataByHash(imageHash);
            // The data is loaded before this check either way. It is added to the manager only
            // when no image with this hash is registered yet, so the manager holds one entry per
            // hash.
            if (!imageSourceManager.ContainsImageByHash(imageHash))
            {
                imageSourceManager.AddImage(image.DataBytes, imageHash);
            }

            Image = imageSourceManager.GetImageByHash(imageHash);
        }

        private Color BorderColorIfNotFocused { get; }

        /// <summary>
        /// Read from the current theme at each focus change, so a theme switch takes effect the
        /// next time focus is gained.
        /// </summary>
        private Color BorderColorIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderColor;

        private int BorderThicknessIfNotFocused { get; }

        private int BorderThicknessIfFocused => ThemeManager.CurrentTheme.ControlSelectedBorderWidth;

        /// <summary>
        /// Изображение.
        /// </summary>
        public ImageSource Image { get; }

        /// <summary>
        /// Можно ли выбрать.
        /// </summary>
        public bool CanBeSelected { get; init; }

        /// <summary>
        /// Находится ли в фокусе.
        /// </summary>
        public bool IsFocused
        {
            get => _isFocused;
            set
            {
                // Assigning the same focus state again is ignored, so no redundant change
                // notifications are raised.
                if (_isFocused == value)
                {
                    return;
                }

                _isFocused = value;
                BorderColor = _isFocused ? BorderColorIfFocused : BorderColorIfNotFocused;
                BorderThickness = _isFocused ? BorderThicknessIfFocused : BorderThicknessIfNotFocused;
                // Both notifications are raised explicitly after the border values are swapped.
                OnPropertyChanged(nameof(BorderThickness));
                OnPropertyChanged(nameof(BorderColor));
            }
        }

        /// <summary>
        /// По умолчанию в фокусе.
        /// </summary>
        public bool IsDefaultFocused => false;

        /// <summary>
        /// Возвращает группу действий в соответствии с типом действия.
        /// </summary>
        public IActionGroup? GetActionGroup(string eventType)
        {
            // The event type is used directly as the property name, and that property's
            // ActionGroup is returned, which may be null.
            return Control.GetProperty<ControlsProperties.Models.PropertyActionGroup>(eventType).ActionGroup;
        }
    }
}
