/*
 * View model for a control that shows either a default loading image or a user-supplied image,
 * chosen by the LoadingImageType property. The constructor fills the image properties for
 * UserImage, sets which properties are visible, listens for type changes, and registers for
 * InitializeLoadingImageMessage to refill the image properties on request. On a type change it
 * first updates visibility, then switches the image. DefaultImage detaches the image-data handler,
 * resets the coordinates, and removes the stored images. UserImage attaches the handler and sets
 * the default image. Both branches broadcast the new type and a ControlImageChangedMessage.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;
using Jalmenex.LibraryGraphDisplay.Messages;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    /// <summary>
    ///     Klasa Viewmodel-a za LoadingImageControl.
    /// </summary>
    public sealed class LoadingImageControlViewModel : BaseImageControlViewModel
    {
        /// <summary>
        /// Its boxed value drives every switch in this class. Any value other than DefaultImage or
        /// UserImage throws NotSupportedException.
        /// </summary>
        private readonly BasePropertyElement _loadingImageType;

        public LoadingImageControlViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager,
            IRemoveImageService removeImageService, ImageBindingManager imageSourceManager,
            ILoadImageDataService loadImageDataService, IDialogMessageService showMessageBoxService,
            ILoadImageFromFileService loadImageFromFileService, ILoadDefaultImageService loadDefaultImageService,
            ICalculateControlCenterService calculateControlCenterService) : base(model, themeManager, 
            removeImageService, imageSourceManager, loadImageDataService, showMessageBoxService, 
            loadImageFromFileService, loadDefaultImageService, calculateControlCenterService)
        {
            _loadingImageType = model.GetProperty("LoadingImageType");

            // Matches only when the stored value is the UserImage enum value, so a DefaultImage
            // control skips filling the image properties.
            if (_loadingImageType.Value is LoadingImageType.UserImage)
                InitializeImage(); 
            
            UpdatePropertiesVisibility();
            
            _loadingImageType.ValueChanged += OnLoadingImageTypeChanged;

            // The handler receives the recipient as r, so the lambda does not capture this and
            // calls InitializeImage on whichever instance was registered.
            Messenger.Register<LoadingImageControlViewModel, InitializeLoadingImageMessage>(this, (r, m) =>
            {
                r.InitializeImage();
            });
        }

        /// <summary>
        ///     Inicijalizuje sliku kontrole popunjavanjem property-ja slike.
        /// </summary>
        private void InitializeImage()
        {
            FillImageProperties();
        }

        private void OnLoadingImageTypeChanged(object? sender, PropertyValueEventArgs propertyValueEventArgs)
        {
            // Visibility is updated before the image is switched, so the property list already
            // matches the new type while the image work runs.
            UpdatePropertiesVisibility();
            UpdateLoadingImageByType();
        }

        private void UpdateLoadingImageByType()
        {
            switch (_loadingImageType.Value)
            {
                case LoadingImageType.DefaultImage:
                    // Detached first, so the coordinate reset and image removal that follow run
                    // with OnImageDataChanged no longer attached.
                    ImageDataProperty!.ValueChanged -= OnImageDataChanged;
                    // Resets X and Y to their defaults, passing false for the flag.
                    CoordinateXProperty!.InitializeByDefaultValue(false);
                    CoordinateYProperty!.InitializeByDefaultValue(false);
                    Messenger.Send(new LoadingImageTypeChangedMessage((LoadingImageType)_loadingImageType.Value));
                    // Removes every hash held by the image data property for this control's id.
                    RemoveImageService.RemoveImage(Model.Id, ImageDataProperty.GetImageHashes());
                    break;
                case LoadingImageType.UserImage:
                    Messenger.Send(new LoadingImageTypeChangedMessage((LoadingImageType)_loadingImageType.Value));
                    // Attached before SetDefaultImage, so the handler is already in place when the
                    // default image is set.
                    ImageDataProperty!.ValueChanged += OnImageDataChanged;
                    SetDefaultImage();
                    break;
                default:
                    throw new System.NotSupportedException();
            }
            // Runs after either valid branch. An unsupported type throws before reaching it.
            Messenger.Send(new ControlImageChangedMessage());
        }

        private void UpdatePropertiesVisibility()
        {
            switch (_loadingImageType.Value)
            {
                case LoadingImageType.DefaultImage:
                    HideProperties();
                    break;
                case LoadingImageType.UserImage:
                    ShowProperties();
                    break;
                default:
                    throw new System.NotSupportedException();
            }
        }

        private void HideProperties()
        {
            // Hides size, position and image data, since a default loading image does not use
            // them. ShowProperties restores the same five properties.
            Model.CollapseProperty(WidthProperty!);
            Model.CollapseProperty(HeightProperty!);
            Model.CollapseProperty(CoordinateXProperty!);
            Model.CollapseProperty(CoordinateYProperty!);
            Model.CollapseProperty(ImageDataProperty!);
        }

        private void ShowProperties()
        {
            Model.ShowProperty(WidthProperty!);
            Model.ShowProperty(HeightProperty!);
            Model.ShowProperty(CoordinateXProperty!);
            Model.ShowProperty(CoordinateYProperty!);
            Model.ShowProperty(ImageDataProperty!);
        }

        protected override void OnDeactivated()
        {
            // Detaches the image-data handler only when the type is currently UserImage, matching
            // the branch that attaches it.
            if (_loadingImageType.Value is LoadingImageType.UserImage)
                ImageDataProperty!.ValueChanged -= OnImageDataChanged;
            
            _loadingImageType.ValueChanged -= OnLoadingImageTypeChanged;
            
            base.OnDeactivated();
        }
    }
}
