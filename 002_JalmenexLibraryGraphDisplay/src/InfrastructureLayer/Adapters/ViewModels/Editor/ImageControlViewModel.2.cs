/*
 * Editor view model for an image control built on BaseImageControlViewModel. The constructor binds
 * double-click to image selection and makes sure the control has an image, loading the default one
 * when no hash is stored. It then fills the image properties and only after that starts listening
 * for image data changes. OnDeactivated removes that listener before the base cleanup runs.
 */
using CommunityToolkit.Mvvm.Input;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor
{
    /// <summary>
    ///     Predstavlja viewmodel za <see cref="ImageControl"/> koja se koristi u Editoru.
    /// </summary>
    public sealed class ImageControlViewModel : BaseImageControlViewModel
    {
        #region Constructors

        public ImageControlViewModel(VisualControlModel model, IReadOnlyThemeManager themeManager,
            IRemoveImageService removeImageService, ImageBindingManager imageSourceManager,
            ILoadImageDataService loadImageDataService, IDialogMessageService showMessageBoxService,
            ILoadImageFromFileService loadImageFromFileService, ILoadDefaultImageService loadDefaultImageService,
            ICalculateControlCenterService calculateControlCenterService)
            : base(model, themeManager, removeImageService, imageSourceManager, loadImageDataService,
                showMessageBoxService, loadImageFromFileService, loadDefaultImageService, calculateControlCenterService)
        {
            DoubleClickCommand = new RelayCommand(SelectImageOnDoubleClick);
            // The ValueChanged subscription comes after InitializeImage, so OnImageDataChanged is
            // not attached while the default image is set and the properties are filled at
            // construction.
            InitializeImage();
            ImageDataProperty!.ValueChanged += OnImageDataChanged;
        }

        /// <summary>
        ///     Inicijalizuje sliku kontrole.
        /// </summary>
        /// <remarks>
        ///     Učitava default sliku, ukoliko vrednost za heš slike nije setovana i popunjava property-je slike.
        /// </remarks>
        private void InitializeImage()
        {
            // A null or empty hash both count as no image, and either one causes the default image
            // to be loaded.
            if (string.IsNullOrEmpty(ImageDataProperty!.ImageData.ImageHash))
                SetDefaultImage();

            FillImageProperties();
        }

        #endregion

        protected override void OnDeactivated()
        {
            // Mirrors the constructor subscription so the property element no longer calls into
            // this view model.
            ImageDataProperty!.ValueChanged -= OnImageDataChanged;
            
            base.OnDeactivated();
        }
    }
}
