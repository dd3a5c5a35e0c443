/*
 * Property-grid view model for an image box element that adds an Image entry, picked with an
 * image-selection editor, on top of the descriptors the element itself reports. The constructor
 * takes the element's descriptors from TypeDescriptor, reads the element's ImageID property into a
 * cached Guid and subscribes to its changes. It then appends a descriptor for Image whose initial
 * value is the image looked up by that Guid. Setting Image writes the chosen image's id to
 * ImageID, and changes to ImageID update the cache and raise notifications for Image, ImageId and
 * ImageID. The image repository, its display descriptor and a localized title are exposed for the
 * image editor.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Reflection;
using System.Resources;
using GalaSoft.MvvmLight;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ImageSelection;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.ProgrammableRelay;
using Jalmenex.LibraryGraphDisplay.Models.Properties;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.PropertyGrid
{
    public class ImageBoxViewModelForPropGrid : ViewModelForPropertyGrid, IImageCollectionInfo
    {
        private readonly IControlElement _decoratedControl;

        private readonly ICustomTypeDescriptor _customTypeDescriptor;

        private PropertyDescriptorCollection _propertyDescriptorCollection;

        private BasePropertyElement _imageID;

        /// <summary>
        /// Separate property object named Image with type StringRes, wrapped by the added grid
        /// descriptor. The selected id itself is stored in the element's ImageID property.
        /// </summary>
        private PropertyImage _imageProp = new PropertyImage("Image", VariableType.StringRes);

        private readonly CommonResources _resources; 

        private Guid _imageId;

        public ImageBoxViewModelForPropGrid(IControlElement decoratedControl, CommonResources commonResources,
            ISelectVariableDescriptor selectVariableDescriptor, IVisualizationEditorHost host) 
            : base(decoratedControl, commonResources, selectVariableDescriptor, host, null)
        {
            _resources = commonResources ?? throw new ArgumentNullException(nameof(commonResources));
            _decoratedControl = decoratedControl;
            _customTypeDescriptor = decoratedControl as ICustomTypeDescriptor;
            _imageID = (_decoratedControl as VisualElementModel).GetProperty("ImageID");

            Type myType = GetType();
            // Starts from the descriptors reported for the element itself; a null result throws
            // InvalidOperationException.
            _propertyDescriptorCollection = TypeDescriptor.GetProperties(_decoratedControl);
            if (_propertyDescriptorCollection == null)
                throw new InvalidOperationException();

            _imageID.ValueChanged += ImageIdOnValueChanged;
            // This must run before the descriptor below is built, since the descriptor's initial
            // value is read through ImageId. A stored value that is not a Guid gives Guid.Empty.
            _imageId = _imageID.Value is Guid ? (Guid) _imageID.Value : Guid.Empty;

            {
                PropertyInfo propertyInfo = myType.GetProperty("Image");
                // Copies the attributes declared on Image (editor, converter, display name,
                // category) so the added descriptor uses the image-selection editor.
                object[] attributes = propertyInfo.GetCustomAttributes(true);
                Attribute[] fixedArray = new Attribute[attributes.Length];
                for (int i = 0; i < attributes.Length; i++)
                {
                    fixedArray[i] = (Attribute) attributes[i];
                }
                _propertyDescriptorCollection.Add(new ElementPropertyDescriptor(_imageProp, propertyInfo,
                    _resources.ElementImages.GetImage(ImageId), fixedArray));
            }

        }

        private void ImageIdOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            var elementProperty = sender as BasePropertyElement;

            if (elementProperty != null)
            {
                // A non-Guid value resets the cache to Guid.Empty. A sender that is not a
                // BasePropertyElement leaves the cache unchanged, but the notifications below
                // still go out.
                _imageId = elementProperty.Value is Guid ? (Guid) elementProperty.Value : new Guid();
            }

            // Notifies under the view-model names Image and ImageId as well as the element's
            // ImageID, so listeners keyed on any of the three names are told.
            base.RaisePropertyChanged("Image");
            base.RaisePropertyChanged("ImageId");
            base.RaisePropertyChanged("ImageID");
        }

        #region Properties
        public Guid ImageId
        {
            get { return _imageId; }
            set
            {
                // Only stores the id. It neither writes ImageID nor raises PropertyChanged; the
                // Image setter and ImageIdOnValueChanged do those.
                _imageId = value;
            }
        }

        public IDisplayDescriptor DisplayDescriptor
        {
            get { return _resources.ElementImages.GetDisplayDescriptor(); }
        }

        public ImagesRepository ImageCollection
        {
            get { return _resources.ElementImages; }
        }

        public string ImageCollectionTitle
        {
            get { return Properties.Resources.ElementImageSelectionTitle; }
        }

        #region Values

        [Browsable(true)]
        [Editor(typeof(ImageSelectionEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(NullToStringConverter))]
        [LocalizableDisplayName("PgElementBackgroundImage")]
        [LocalizableCategory("PgGroupBackground")]
        public ImageInfo Image
        {
            // Resolved from the repository by the cached id on every read, so changing the id
            // alone changes which image is shown.
            get { return _resources.ElementImages.GetImage(ImageId); }
            set
            {
                // Clearing the image (null) stores Guid.Empty. The id is cached first and then
                // written to ImageID so the element keeps the choice.
                ImageId = value != null ?  value.Id : Guid.Empty;
                _imageID.Value = ImageId;
            }
        }
        #endregion
        #endregion

        #region Methods
        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // Returns the collection built in the constructor, which includes the added Image
            // descriptor.
            _customTypeDescriptor.GetProperties(attributes);
            return _propertyDescriptorCollection;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return _propertyDescriptorCollection;
        }
        #endregion
    }
}
