/*
 * Keeps an image control's width, height, scale and center point consistent with the aspect ratio
 * of its picture. The constructor fetches the model's properties by name and gives the size
 * validators the messenger. FillImageProperties has to run before any resize, because it stores
 * the ratio and the original image size that every later resize reads. A width or height change
 * recomputes the other side, capped by the screen space left from the control's corner and by the
 * original size, and then updates scale and center. Oversize messages from the validators are
 * queued and shown as a single warning at the end of a change.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Validators;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Events;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters
{
    public sealed class ImageEditorPresenter
    {
        /// <summary>
        /// Tolerance for IsValueNew. Sizes are whole ushort values, so a gap of 1 or more counts as
        /// new and equal values do not; this lets the mutual Adjust calls stop once the target
        /// already holds the computed value.
        /// </summary>
        private const double ControlSizeDelta = 0.001;

        /// <summary>
        /// Property objects of the model, looked up once by name in the constructor; reads and
        /// writes below go through these objects.
        /// </summary>
        private readonly BasePropertyElement _widthProperty;
        private readonly BasePropertyElement _heightProperty;
        private readonly BasePropertyElement _coordinateXProperty;
        private readonly BasePropertyElement _coordinateYProperty;
        /// <summary>
        /// Holds the picture chosen by the user (path plus bitmap). The control id and the original
        /// image dimensions come from _imageControlProperty instead.
        /// </summary>
        private readonly PropertyImageData _selectedPictureDataProperty;
        private readonly BasePropertyElement _imageScaleProperty;
        private readonly PropertyPointsCoordinates _centerPointProperty;
        private readonly PropertyImageControl _imageControlProperty;
        private readonly ISelectImageService  _selectImageService;
        private readonly IDialogMessageService _showMessageBoxService;
        private readonly IImageSelectionService _imageSelectionService;
        private readonly ICalculateControlCenterService _calculateControlCenterService;
        private readonly IBitmapFactory _bitmapFactory;

        /// <summary>
        /// Width-to-height ratio of the selected picture: height is computed as width / _ratio and
        /// width as height * _ratio. It is set only by FillImageProperties.
        /// </summary>
        private double _ratio;
        /// <summary>
        /// Oversize messages collected between change events; ShowOversizeWarningIfNeeded empties
        /// the list and shows one dialog however many messages arrived.
        /// </summary>
        private readonly List<ImageOversizeAttemptMessage> _oversizeAttemptMessages;
        private readonly ControlModel _model;

        /// <summary>
        /// Raised by FillImageProperties with a new Bitmap copied from the selected image; it is
        /// invoked without a null check, so a handler must be attached first.
        /// </summary>
        public event Action<System.Drawing.Bitmap> ImageSelected;

        /// <summary>
        /// Every service argument except model and messenger is null-checked. The model must expose
        /// every property name used below, and its Width and Height properties must carry image
        /// size validators.
        /// </summary>
        internal ImageEditorPresenter(
            ControlModel model,
            ISelectImageService selectImageService,
            IDialogMessageService showMessageBoxService,
            IImageSelectionService imageSelectionService,
            ICalculateControlCenterService calculateControlCenterService,
            IMessenger messenger,
            IBitmapFactory bitmapFactory)
        {
            _model = model;
            _selectImageService = selectImageService ?? throw new ArgumentNullException(nameof(selectImageService));
            _showMessageBoxService = showMessageBoxService ?? throw new ArgumentNullException(nameof(showMessageBoxService));
            _imageSelectionService = imageSelectionService ?? throw new ArgumentNullException(nameof(imageSelectionService));
            _calculateControlCenterService = calculateControlCenterService ?? throw new ArgumentNullException(nameof(calculateControlCenterService));
            _bitmapFactory = bitmapFactory ?? throw new ArgumentNullException(nameof(bitmapFactory));

            _widthProperty = model.GetProperty("Width");
            _heightProperty = model.GetProperty("Height");
            _coordinateXProperty = model.GetProperty("CoordinateX");
            _coordinateYProperty = model.GetProperty("CoordinateY");
            _imageControlProperty = model.GetProperty<PropertyImageControl>("ImageControlData");
            _selectedPictureDataProperty = model.GetProperty<PropertyImageData>("Image");
            _imageScaleProperty = model.GetProperty("Scale");
            _centerPointProperty = model.GetProperty<PropertyPointsCoordinates>("PointsCoordinates");
            _oversizeAttemptMessages = new List<ImageOversizeAttemptMessage>();

            // If either validator has another type, construction fails with
            // InvalidOperationException. The validators get the same messenger this presenter
            // registers on at the end of the constructor.
            var imageWidthValidator = (_widthProperty.PropertyValidator as ImageWidthValidator) ??
                                     throw new InvalidOperationException();
            ImageHeightValidator imageHeightValidator = (_heightProperty.PropertyValidator as ImageHeightValidator) ??
                                                        throw new InvalidOperationException();
            imageWidthValidator.Messenger = messenger;
            imageHeightValidator.Messenger = messenger;

            // The handler receives the recipient as r and only queues the message; the warning
            // itself is shown later by the change handlers.
            messenger.Register<ImageEditorPresenter, ImageOversizeAttemptMessage>(this, (r, m) => r.OnOversizeImageAttempt(m));
            CollapseInnerProperties(model);
        }

        /// <summary>
        /// Asks the select service to fit the newly picked bitmap for this control id within
        /// e.MaxWidth by e.MaxHeight. A null result means the picture was rejected, so the previous
        /// value is written back and no size properties change.
        /// </summary>
        public void OnImageDataChanged(object sender, ImageDataChangedEventArgs e)
        {
            var imageData = _selectImageService.SelectFromBitmap(
                controlId: _imageControlProperty.ImageData.ControlId,
                newImage: _selectedPictureDataProperty.ImageData.SourceImage,
                maxWidth: e.MaxWidth,
                maxHeight: e.MaxHeight);

            if (imageData == null)
            {
                _selectedPictureDataProperty.Value = e.OldValue;
                return;
            }

            FillImageProperties(imageData);
        }

        /// <summary>
        /// Uses the stored image for the control id when one exists and keeps the current image
        /// path. Otherwise it falls back to the default image and records the default image name as
        /// the path.
        /// </summary>
        internal SelectedImageData GetExistingImageData(
            Guid controlId,
            uint screenWidth,
            uint screenHeight)
        {
            var imageData = _selectImageService.SelectExistingImageByControlId(controlId);

            if (imageData == null)
            {
                var defaultImageData = GetDefaultImageData(controlId, screenWidth, screenHeight);

                SetSelectedPictureData(imagePath: Resources.DefaultImageName, image: defaultImageData.ControlImage.SourceImage);

                return defaultImageData;
            }

            SetSelectedPictureData(imagePath: _selectedPictureDataProperty.ImageData.ImagePath, image: imageData);

            return new SelectedImageData(new ControlImage(imageData, controlId));
        }

        /// <summary>
        /// Replaces the whole ImageData value rather than mutating it, passing useConverter and
        /// forceUpdate.
        /// </summary>
        private void SetSelectedPictureData(string imagePath, Bitmap image)
        {
            _selectedPictureDataProperty.SetValue(new ImageData
            {
                ImagePath = imagePath,
                SourceImage = image
            }, useConverter: true, forceUpdate: true);
        }

        internal SelectedImageData GetDefaultImageData(
            Guid controlId,
            uint screenWidth,
            uint screenHeight)
        {
            return _selectImageService.SelectDefaultImage(controlId, screenWidth, screenHeight);
        }

        /// <summary>
        /// Only queues the message, so a burst of messages during one resize yields a single
        /// dialog.
        /// </summary>
        private void OnOversizeImageAttempt(ImageOversizeAttemptMessage message)
        {
            _oversizeAttemptMessages.Add(message);
        }

        /// <summary>
        /// Moving the control changes only its center; scale depends on size alone and is left as
        /// it is.
        /// </summary>
        public void OnCoordinatesValueChanged(object sender, PropertyValueEventArgs e)
        {
            UpdateCenterCoordinatesProperty(Width, Height);
        }

        /// <summary>
        /// Order matters: the ratio and the original dimensions must be stored before the Adjust
        /// calls, because those calls read _ratio and MaxResize*. Width is read again for the
        /// second call, so it reflects any change made by the first call.
        /// </summary>
        internal void FillImageProperties(SelectedImageData imageData)
        {
            ImageSelected(new Bitmap(imageData.ControlImage.SourceImage));
            _ratio = imageData.Ratio;

            _imageControlProperty.ImageData.SourceImageHeight = imageData.OriginalImageHeight;
            _imageControlProperty.ImageData.SourceImageWidth = imageData.OriginalImageWidth;

            if (Width > imageData.OriginalImageWidth)
            {
                AdjustHeightBasedOnWidth((ushort)imageData.OriginalImageWidth);
            }
            
            AdjustHeightBasedOnWidth(Width);
            UpdateImageLayoutProperties();
        }

        /// <summary>
        /// A proposed value equal to the current one shows the pending warning here. Differing
        /// values are left to OnHeightValueChanged, which shows it after adjusting.
        /// </summary>
        public void OnHeightValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (e.NewValue.Equals(_heightProperty.Value))
            {
                ShowOversizeWarningIfNeeded();
            }
        }

        public void OnWidthValueChanging(object sender, ValueChangingEventArgs e)
        {
            if (e.NewValue.Equals(_widthProperty.Value))
            {
                ShowOversizeWarningIfNeeded();
            }
        }

        /// <summary>
        /// Room left below the control's top edge, capped at the original height. Example:
        /// ScreenHeight 600, CoordinateY 450 and original height 300 give 150.
        /// </summary>
        private ushort MaxResizeImageHeight => (ushort)Math.Min(VisualizationAdapter.ScreenHeight - CoordinateY, OriginalImageHeight);

        private ushort MaxResizeImageWidth => (ushort)Math.Min(VisualizationAdapter.ScreenWidth - CoordinateX, OriginalImageWidth);

        /// <summary>
        /// Width is adjusted first, then scale and center are computed from the final size; the
        /// warning comes last so it includes messages raised by this change.
        /// </summary>
        public void OnHeightValueChanged(object sender, PropertyValueEventArgs e)
        {
            AdjustWidthBasedOnHeight(Height);
            UpdateImageLayoutProperties();
            ShowOversizeWarningIfNeeded();
        }

        public void OnWidthValueChanged(object sender, PropertyValueEventArgs e)
        {
            AdjustHeightBasedOnWidth(Width);
            UpdateImageLayoutProperties();
            ShowOversizeWarningIfNeeded();
        }

        /// <summary>
        /// Each access reads the property again, so a value written earlier in the same call is
        /// seen at once.
        /// </summary>
        private ushort CoordinateX => GetUshortValue(_coordinateXProperty);

        private ushort CoordinateY => GetUshortValue(_coordinateYProperty);

        private ushort Width => GetUshortValue(_widthProperty);

        private ushort Height => GetUshortValue(_heightProperty);

        /// <summary>
        /// Set by FillImageProperties; these bound the resize caps and serve as divisors for the
        /// scale.
        /// </summary>
        private int OriginalImageHeight => (int)_imageControlProperty.ImageData.SourceImageHeight;

        private int OriginalImageWidth => (int)_imageControlProperty.ImageData.SourceImageWidth;

        /// <summary>
        /// Example: ratio 1.5 and width 300 give height 200. If the height is already 200, nothing
        /// is written, which ends the back-and-forth with AdjustWidthBasedOnHeight. If the cap is
        /// 150, the height becomes 150 and the width is recomputed as 225 to keep the ratio.
        /// </summary>
        private void AdjustHeightBasedOnWidth(ushort width)
        {
            var calculatedHeight = (ushort)Math.Round(width / _ratio);
            var currentHeight = GetUshortValue(_heightProperty);
            if (!IsValueNew(currentHeight, calculatedHeight))
            {
                return;
            }

            if (calculatedHeight > MaxResizeImageHeight)
            {
                calculatedHeight = MaxResizeImageHeight;
                AdjustWidthBasedOnHeight(calculatedHeight);
            }

            _heightProperty.Value = calculatedHeight;
        }

        /// <summary>
        /// Mirror of AdjustHeightBasedOnWidth. Example: ratio 1.5 and height 200 give width 300;
        /// when that exceeds MaxResizeImageWidth, the width is capped and the height recomputed
        /// from it.
        /// </summary>
        private void AdjustWidthBasedOnHeight(ushort height)
        {
            var calculatedWidth = (ushort)Math.Round(height * _ratio);
            var currentWidth = GetUshortValue(_widthProperty);
            if (!IsValueNew(currentWidth, calculatedWidth))
            {
                return;
            }

            if (calculatedWidth > MaxResizeImageWidth)
            {
                calculatedWidth = MaxResizeImageWidth;
                AdjustHeightBasedOnWidth(calculatedWidth);
            }

            _widthProperty.Value = calculatedWidth;
        }

        private static bool IsValueNew(double currentValue, double value)
        {
            return Math.Abs(currentValue - value) > ControlSizeDelta;
        }

        /// <summary>
        /// Long and int values are cast directly. Other types go through Convert.ToUInt16, which
        /// rounds fractions to the nearest even value (12.5 becomes 12) and throws
        /// OverflowException outside 0–65535.
        /// </summary>
        private static ushort GetUshortValue(IElementProperty property)
        {
            return property.Value switch
            {
                long num => (ushort)num,
                int num => (ushort)num,
                _ => Convert.ToUInt16(property.Value)
            };
        }

        /// <summary>
        /// The list is cleared before the modal dialog is shown, so messages that arrive while it
        /// is open are kept for the next check. The text reports the original image size.
        /// </summary>
        private void ShowOversizeWarningIfNeeded()
        {
            if (_oversizeAttemptMessages.Any())
            {
                _oversizeAttemptMessages.Clear();
                _showMessageBoxService.Show(
                    messageText: string.Format(Resources.ImageOversizeWarning, OriginalImageWidth, OriginalImageHeight),
                    caption: Resources.JalmenexLogicTitle,
                    MessageBoxButton.OK,
                    MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// A null file name means no file was picked, and the picture stays unchanged.
        /// </summary>
        public void SelectImageOnDoubleClick()
        {
            var imageFileName = _imageSelectionService.SelectImageFileName();
            if (imageFileName != null)
            {
                SetSelectedPictureData(imagePath: imageFileName, image: _bitmapFactory.CreateBitmap(imageFileName));
            }
        }

        /// <summary>
        /// Uses sizes supplied by the caller instead of the current Width and Height property
        /// values.
        /// </summary>
        public void UpdateImageLayoutProperties(double width, double height)
        {
            UpdateImageLayout(width, height);
        }

        /// <summary>
        /// Updates the image layout properties.
        /// </summary>
        private void UpdateImageLayoutProperties()
        {
            UpdateImageLayout(Width, Height);
        }

        /// <summary>
        /// Both updates use the given size; the center also reads the current coordinates.
        /// </summary>
        private void UpdateImageLayout(double width, double height)
        {
            UpdateScaleProperty(width, height);

            UpdateCenterCoordinatesProperty(width, height);
        }

        /// <summary>
        /// Updates the scale property.
        /// </summary>
        private void UpdateScaleProperty(double width, double height)
        {
            // Measured along the longer side of the original image, and along the width when both
            // sides are equal. Example: original 400x200 shown 200 wide gives scale 0.5.
            var sizeRatio = OriginalImageHeight > OriginalImageWidth ? 
                (float)height / OriginalImageHeight :
                (float)width / OriginalImageWidth;

            _imageScaleProperty.Value = sizeRatio;
        }

        /// <summary>
        /// Updates the center coordinates property.
        /// </summary>
        private void UpdateCenterCoordinatesProperty(double width, double height)
        {
            var centerPoint = _calculateControlCenterService.Calculate(CoordinateX, CoordinateY, width, height);

            // Clearing first means the property holds exactly one point after this call.
            _centerPointProperty.Points.Clear();
            _centerPointProperty.Points.Add(centerPoint);
        }

        /// <summary>
        /// Collapses the inner properties (control image, image scale and centre coordinates properties) of a control.
        /// </summary>
        /// <param name="model">The control graph model.</param>
        private void CollapseInnerProperties(ControlModel model)
        {
            // Collapses the image data, scale and center-point properties, which this presenter
            // maintains itself.
            model.CollapseProperty(_imageControlProperty);
            model.CollapseProperty(_imageScaleProperty);
            model.CollapseProperty(_centerPointProperty);
        }
    }
}
