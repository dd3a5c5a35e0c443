/*
 * Lets the editor show and resize an image control. Width, height, image data and coordinate
 * properties are read from the model, and their change events are passed to an
 * ImageEditorPresenter. The presenter sends back the bitmap the user picks, and it is shown
 * through the bindable Image property. The constructor makes the subscriptions and OnDeactivated
 * removes them, after asking the remove-image service to drop the image by control id. Resize
 * limits and the aspect ratio come from the loaded bitmap, or from the screen size when there is
 * none.
 */
using System.ComponentModel;
using System.Drawing;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Xaml.Behaviors;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Elements.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    /// <summary>
    ///     Класс, представляющий логику работы с изображением
    /// </summary>
    public sealed class ImageViewModel : VisualControlViewModel, IProportionalResizeControl
    {
        #region Constants

        /// <summary>
        /// Zero is the minimum for both dimensions, but ResizeFigure separately ignores any call
        /// with a zero width or height.
        /// </summary>
        private const double MinSize = 0;

        #endregion

        #region Private fields

        private readonly IRemoveImageService _removeImageService;

        /// <summary>
        /// Only the Image setter writes this field, so every change raises PropertyChanged.
        /// </summary>
        private Bitmap _image;

        private readonly ImageEditorPresenter _presenter;

        private readonly BasePropertyElement _widthProperty;
        private readonly BasePropertyElement _heightProperty;
        private readonly BasePropertyElement _imageDataProperty;
        private readonly BasePropertyElement _coordinateXProperty;
        private readonly BasePropertyElement _coordinateYProperty;

        private readonly PropertyImageControl _imageControlProperty;

        #endregion

        /// <summary>
        ///     Конструктор класса
        /// </summary>
        /// <param name="model">Ссылка на модель</param>
        /// <param name="themeManager">Ссылка на объект <see cref="IReadOnlyThemeManager" /></param>
        public ImageViewModel(VisualControlModel model, ImageEditorPresenter presenter,
            IReadOnlyThemeManager themeManager, IRemoveImageService removeImageService)
            : base(model, themeManager)
        {
            _widthProperty = GetProperty(nameof(Width));
            _heightProperty = GetProperty(nameof(Height));
            _imageDataProperty = GetProperty(nameof(Image));
            _coordinateXProperty = GetProperty(nameof(CoordinateX));
            _coordinateYProperty = GetProperty(nameof(CoordinateY));

            // This property is looked up by its string key, and its ImageData.ControlId tells the
            // remove-image service which image to drop on deactivation.
            _imageControlProperty = model.GetProperty<PropertyImageControl>("ImageControlData");
            _presenter = presenter;
            _removeImageService = removeImageService;

            // A double click only asks the presenter to pick an image, and the chosen bitmap comes
            // back through the ImageSelected event.
            DoubleClickCommand = new RelayCommand(_presenter.SelectImageOnDoubleClick);

            // The handler is attached before InitializeImage, so any ImageSelected raised during
            // initialization already reaches Image.
            _presenter.ImageSelected += OnImageSelected;
            _presenter.InitializeImage(VisualizationAdapter.ScreenWidth, VisualizationAdapter.ScreenHeight);

            _coordinateXProperty.ValueChanged += _presenter.OnCoordinatesValueChanged;
            _coordinateYProperty.ValueChanged += _presenter.OnCoordinatesValueChanged;

            _widthProperty.ValueChanged += _presenter.OnWidthValueChanged;
            // Width and height get both the ValueChanging and ValueChanged events, while the
            // coordinates only get ValueChanged.
            _widthProperty.ValueChanging += _presenter.OnWidthValueChanging;

            _heightProperty.ValueChanged += _presenter.OnHeightValueChanged;
            _heightProperty.ValueChanging += _presenter.OnHeightValueChanging;

            // Image data changes go through a local handler, because the presenter also needs the
            // current screen size.
            _imageDataProperty.ValueChanged += OnImageDataChanged;
        }

        #region Public properties

        /// <summary>
        ///     Изображение, отображаемое контролом
        /// </summary>
        public Bitmap Image
        {
            get => _image;
            private set
            {
                _image = value;
                OnPropertyChanged(nameof(Image));
            }
        }

        #endregion

        private void OnImageSelected(Bitmap bitmap)
        {
            Image = bitmap;
        }

        /// <summary>
        /// Builds new event args that add the screen width and height and keep the old value and
        /// the history and program flags from the original event.
        /// </summary>
        private void OnImageDataChanged(object sender, PropertyValueEventArgs e)
        {
            _presenter.OnImageDataChanged(sender, new ImageDataChangedEventArgs(
                VisualizationAdapter.ScreenWidth,
                VisualizationAdapter.ScreenHeight,
                e.OldValue,
                e.AffectsHistory,
                e.AffectsProgram));
        }

        public override void UpdateModelSizes()
        {
            // The base call runs first, so _currentWidth and _currentHeight hold the updated
            // values when they are passed to the presenter.
            base.UpdateModelSizes();
            _presenter.UpdateImageLayoutProperties(_currentWidth, _currentHeight);
        }

        protected override void OnDeactivated()
        {
            _removeImageService.RemoveImage(_imageControlProperty.ImageData.ControlId);

            // Each handler attached in the constructor is detached here, so the presenter no
            // longer sends calls to this deactivated instance.
            _widthProperty.ValueChanged -= _presenter.OnWidthValueChanged;
            _widthProperty.ValueChanging -= _presenter.OnWidthValueChanging;

            _heightProperty.ValueChanged -= _presenter.OnHeightValueChanged;
            _heightProperty.ValueChanging -= _presenter.OnHeightValueChanging;

            _coordinateYProperty.ValueChanged -= _presenter.OnCoordinatesValueChanged;
            _coordinateXProperty.ValueChanged -= _presenter.OnCoordinatesValueChanged;

            _presenter.ImageSelected -= OnImageSelected;
            _imageDataProperty.ValueChanged -= OnImageDataChanged;
            
            // The base deactivation runs last, after all local handlers are gone.
            base.OnDeactivated();
        }

        #region Implementation of ResizeFigure

        public override double MinHeight => MinSize;

        public override double MinWidth => MinSize;

        public void ResizeFigure(double x, double y, double width, double height)
        {
            // A zero width or height makes the whole call do nothing, coordinates included.
            // Negative values are not filtered out.
            if (width == 0 || height == 0)
            {
                return;
            }

            CoordinateX = x;
            CoordinateY = y;
            Width = width;
            Height = height;
        }


        /// <summary>
        /// With a 640×480 bitmap, MaxWidth is 640 and MaxHeight is 480. With no image, both fall
        /// back to the screen dimensions.
        /// </summary>
        public uint MaxWidth => (uint?)Image?.Width ?? VisualizationAdapter.ScreenWidth;
        public uint MaxHeight => (uint?)Image?.Height ?? VisualizationAdapter.ScreenHeight;

        /// <summary>
        /// The cast to double comes before the division, so 640/480 gives 1.333… and not an integer
        /// 1. If MaxHeight is zero, the result is infinity, or NaN when MaxWidth is also zero.
        /// </summary>
        public double WidthToHeightRatio => (double)MaxWidth / MaxHeight;

        #endregion
    }
}
