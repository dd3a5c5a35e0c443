/*
 * Presents an image element whose picture is chosen by a Guid stored in its ImageID property. The
 * Guid is looked up in the shared element image collection from VisualizationAdapter. The
 * constructor normalises the stored ID to a Guid, and a double click opens a modal image selector.
 * Both a dialog choice and an ImageID change reported by the model resize the element to the
 * picture through SetRightSize. The cached ImageInfo backs the Image property; when it is null, a
 * default preview picture is built instead.
 */
using System.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ImageSelection.ViewModels;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;
using System.Drawing;
using System.Windows.Input;

using Color = System.Windows.Media.Color;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;
using GalaSoft.MvvmLight.Command;
using System.Windows.Media;
using System.Collections.Generic;
using System;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    internal class ImageBoxViewModel : VisualElementViewModel
    {
        private readonly VisualElementModel _ImageBoxModel;
        private ImageInfo _image;
        private readonly RelayCommand<MouseButtonEventArgs> _mouseDoubleClickCommand;
        private readonly BasePropertyElement _imageID;

        [field: System.NonSerialized]
        private readonly CommonResources _resources;

        public ImageBoxViewModel(VisualElementModel model)
            : base(model)
        {
            _ImageBoxModel = model;
            _imageID = model.GetProperty("ImageID");
            _mouseDoubleClickCommand = new RelayCommand<MouseButtonEventArgs>(OnMouseDoubleClickCommand);
            DecoratorTypes = new List<System.Type>
            {
                typeof(BorderAdorner),
                typeof(UniformResizingAdorner)
            };
            _resources = VisualizationAdapter.CommonResources;
            _imageID.ValueChanged += ImageIdOnValueChanged;
            // A string or any other non-Guid value becomes the empty Guid, which is then written
            // back so ImageID holds a Guid after construction.
            System.Guid emptyID = _imageID.Value is string ? new System.Guid() : (_imageID.Value as System.Guid?) ?? new System.Guid();
            _imageID.Value = emptyID;
            _image = _resources.ElementImages.GetImage(emptyID); 
        }

        private void ImageIdOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
        {
            BasePropertyElement propertyElement = sender as BasePropertyElement;
            if (propertyElement != null)
            {
                // A Value that is not a Guid looks up the empty Guid.
                _image = _resources.ElementImages.GetImage(((propertyElement.Value as System.Guid?) ?? new System.Guid()));
            }
            RaisePropertyChanged("Image");
            RaisePropertyChanged("ImageID");
        }

        public Bitmap Image
        {
            get
            {
                if (_image != null)
                {
                    return _image.Image;
                }
                else
                {
                    // A new default picture is built on every read while no image is set.
                    return new ImageInfo(Resources.ImgPreviewLogic, Resources.DefaultImageName, string.Empty, Stretch.UniformToFill).Image;
                }
            }
        }

        public override System.Windows.Controls.UserControl View
        {
            get
            {
                return (System.Windows.Controls.UserControl)_view;
            }
        }

        public RelayCommand<MouseButtonEventArgs> MouseDoubleClickCommand
        {
            get
            {
                return _mouseDoubleClickCommand;
            }
        }

        public void OnMouseDoubleClickCommand(MouseButtonEventArgs mouseButtonEventArgs)
        {
            // Only a true double click goes on; a triple click with ClickCount 3 is ignored as
            // well.
            if (mouseButtonEventArgs.ClickCount != 2)
            {
                return;
            }
            ImageEditorViewModel imageSelector = new ImageEditorViewModel(_resources.ElementImages.Images, Resources.ImageBoxImageSelectionTitle, Image, _resources.ElementImages.GetDisplayDescriptor());
            // Clears any cursor override so the normal cursor shows while the modal dialog blocks.
            System.Windows.Input.Mouse.OverrideCursor = null;
            imageSelector.View.ShowDialog();
            // Cancelling or closing the dialog without a true result leaves the image and ID
            // unchanged.
            if ((imageSelector.View.DialogResult).HasValue && imageSelector.View.DialogResult.Value == true)
            {
                if (imageSelector.SelectedItem == null)
                {
                    _image = null;
                    _imageID.Value = new System.Guid();
                }
                else
                {
                    // An entry named Resources.Absent means no picture, the same as no selection,
                    // and stores the empty Guid.
                    _image = imageSelector.SelectedItem.Name == Resources.Absent ? null : imageSelector.SelectedItem.ImageInfo;
                    _imageID.Value = _image == null ? new System.Guid() : _image.Id;
                }
                SetRightSize();
                RaisePropertyChanged("Image");
                RaisePropertyChanged(() => Width);
                RaisePropertyChanged(()=>Height);
            }
        }

        protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
            // An ImageID change reported by the model resizes the element to the new picture and
            // refreshes the image and size bindings.
            if (e.PropertyName == "ImageID")
            {
                SetRightSize();
                RaisePropertyChanged(()=> Image);
                RaisePropertyChanged(() => Width);
                RaisePropertyChanged(() => Height);
            }
        }
        
        private void SetRightSize()
        {
            if (_image != null)
            {
                // Width and Height are read back after being set, so if the stored sizes differ
                // from the pixel size the ratio is restored: a 400x200 picture read back as
                // 320x200 gives 2 against 1.6, so Height becomes 160.
                double aspectRatio = (double) _image.Image.Width/(double) _image.Image.Height;
                Width = (uint) _image.Image.Width;
                Height = (uint) _image.Image.Height;
                double currentAspectRatio = (double) Width/(double) Height;
                if (aspectRatio - currentAspectRatio > 0.001)
                {
                    Height = (uint) (Width/aspectRatio);
                    return;
                }
                // In the opposite case, 400x200 read back as 400x150 gives 2.67 against 2, so
                // Width becomes 300.
                if (currentAspectRatio - aspectRatio > 0.001)
                {
                    Width = (uint) (Height*aspectRatio);
                }
            }
            else
            {
                // Without a picture the element becomes a square of its shorter side, so 120x80
                // turns into 80x80.
                uint tempValue = System.Math.Min(Height, Width);
                Height = tempValue;
                Width = tempValue;
            }
        }
    }
}
