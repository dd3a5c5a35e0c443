/*
 * Shows a decorated element's ImageID property element in a property grid as a selectable Image,
 * resolved through the ElementImages repository of the shared resources. The constructor takes the
 * decorated control's property descriptors and appends one descriptor for this class's Image
 * property, carrying that property's attributes. Both GetProperties overloads return that same
 * collection. ImageId mirrors the element's ImageID value. The Image setter writes the chosen
 * image's Id back to the element, and the ValueChanged handler copies the element value in and
 * raises change notices for Image, ImageId and ImageID.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ImageSelection;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    public class ImageBoxViewModelForPropGrid : ViewModelForPropertyGrid, IImageCollectionInfo
    {
        private readonly ICustomTypeDescriptor _customTypeDescriptor;
        private PropertyImage _imageProp = new PropertyImage("Image", VariableType.Image);
        private BasePropertyElement _imageID;
        private PropertyDescriptorCollection _propertyDescriptorCollection;
        private readonly Jalmenex.LibraryGraphDisplay.Classes.CommonResources _resources;
        private Guid _imageId;

        public ImageBoxViewModelForPropGrid(GraphicInterfaces.IControl decoratedControl, Jalmenex.LibraryGraphDisplay.Classes.CommonResources commonResources, IHostProject host) : base(decoratedControl, commonResources, host, null)
        {
            // Resources are required because both the Image property and the descriptor built
            // below read ElementImages.
            _resources = commonResources ?? throw new ArgumentNullException("commonResources");
            _customTypeDescriptor = decoratedControl as ICustomTypeDescriptor;
            // The control must be a VisualElementModel that carries an ImageID property element;
            // its value is the Guid of the selected image.
            _imageID = (_decoratedControl as VisualElementModel).GetProperty("ImageID");
            var decoratedType = GetType();
            _propertyDescriptorCollection = TypeDescriptor.GetProperties(_decoratedControl);
            if (_propertyDescriptorCollection == null)
            {
                // Нет ничего, что бы я мог тут сделать
                throw new InvalidOperationException();
            }

            _imageID.ValueChanged += ImageIdOnValueChanged;
            // Any non-Guid value, including null, becomes Guid.Empty.
            ImageId = (_imageID.Value is Guid) ? (Guid)_imageID.Value : default(Guid);

            // GetType returns the runtime type, so the Image property and its editor, converter
            // and localized name attributes are reflected from this instance's actual class.
            var property = decoratedType.GetProperty("Image");
            var propAttrs = property.GetCustomAttributes(true);
            var attrs = new Attribute[propAttrs.Length];
            for (byte i = 0; i < propAttrs.Length; i++)
            {
                attrs[i] = (Attribute)propAttrs[i];
            }

            // The descriptor is seeded with the image for the ImageId read above, looked up once
            // at construction.
            _propertyDescriptorCollection.Add(new ElementPropertyDescriptor(_imageProp, property, _resources.ElementImages.GetImage(ImageId), attrs));
        }

        private void ImageIdOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            var property = sender as BasePropertyElement;
            if (property != null)
            {
                // A sender that is not a property element leaves ImageId unchanged, but the change
                // notices below are still raised.
                ImageId = (property.Value is Guid) ? (Guid)property.Value : default(Guid);
            }

            RaisePropertyChanged("Image");
            RaisePropertyChanged("ImageId");
            RaisePropertyChanged("ImageID");
        }

        public Guid ImageId
        {
            get { return _imageId; }
            set
            {
                _imageId = value;
            }
        }

        public IDisplayDescriptor DisplayDescriptor { get { return _resources.ElementImages.GetDisplayDescriptor(); } }
        public Classes.ImagesRepository ImageCollection { get { return _resources.ElementImages; } }
        public string ImageCollectionTitle { get { return Properties.Resources.ElementImageSelectionTitle; } }

        [Browsable(true)]
        [Editor(typeof(ImageSelectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(NullToStringConverter))]
        [Classes.LocalizableDisplayName("PgElementBackgroundImage")]
        [Classes.LocalizableCategory("PgGroupBackground")]
        public Jalmenex.LibraryGraphDisplay.Models.ImageInfo Image
        {
            get { return _resources.ElementImages.GetImage(ImageId); }
            set
            {
                // A null selection stores Guid.Empty; the Id is written both to the local field
                // and to the element's ImageID property element.
                ImageId = value != null ? value.Id : Guid.Empty;
                _imageID.Value = ImageId;
            }
        }

        public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The decorated control's own result is discarded; the grid always gets the collection
            // built in the constructor, whatever the attribute filter.
            _customTypeDescriptor.GetProperties(attributes);
            return _propertyDescriptorCollection;
        }

        public override PropertyDescriptorCollection GetProperties()
        {
            return _propertyDescriptorCollection;
        }
    }
}
