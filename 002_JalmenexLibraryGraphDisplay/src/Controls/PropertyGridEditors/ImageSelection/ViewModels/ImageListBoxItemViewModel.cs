/*
 * Wraps an ImageInfo as one item in an image-selection list, exposing its preview bitmap,
 * resolution, name and stretch mode, and turning user actions into DeleteThis and ApplyThis events
 * for the list's owner. The parameterless constructor builds a placeholder item: a blank bitmap, a
 * collapsed delete button and no DeleteCommand. The other constructor wraps a given ImageInfo and
 * enables deletion. Both constructors wire DoubleClickCommand to raise ApplyThis.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ImageSelection.ViewModels
{
    public class ImageListBoxItemViewModel
    {
        private readonly Visibility _deleteButtonVisibility;
        private readonly ImageInfo _imageInfo;

        public ImageListBoxItemViewModel()
        {
            // The blank bitmap takes the preview size from the constant getters below, 125 by 75.
            _imageInfo = new ImageInfo(new Bitmap(ImagePreviewWidth, ImagePreviewHeight), Properties.Resources.Absent, string.Empty, Stretch.None);
            _deleteButtonVisibility = Visibility.Collapsed;
            // DeleteCommand stays null here, so the placeholder offers apply only.
            DoubleClickCommand = new RelayCommand(OnApply);
        }

        public ImageListBoxItemViewModel(ImageInfo imageInfo)
        {
            _deleteButtonVisibility = Visibility.Visible;
            _imageInfo = imageInfo;
            DeleteCommand = new RelayCommand(OnDelete);
            DoubleClickCommand = new RelayCommand(OnApply);
        }

        /// <summary>
        /// The setter writes into the wrapped ImageInfo object, so holders of ImageInfo see the new
        /// stretch mode.
        /// </summary>
        public Stretch Stretch { get => _imageInfo.Stretch; set => _imageInfo.Stretch = value; }

        public Visibility DeleteButtonVisibility
        {
            get
            {
                return _deleteButtonVisibility;
            }
        }

        public Bitmap ImagePreview { get => _imageInfo.Image; }

        public string Resolution { get => _imageInfo.Resolution; }

        public string Name { get => _imageInfo.Name; }

        public ImageInfo ImageInfo
        {
            get
            {
                return _imageInfo;
            }
        }

        public ICommand DeleteCommand { get; set; }
        public ICommand DoubleClickCommand { get; set; }

        public int ImagePreviewWidth
        {
            get
            {
                return 125;
            }
        }

        public int ImagePreviewHeight
        {
            get
            {
                return 75;
            }
        }

        public event EventHandler DeleteThis;
        public event EventHandler ApplyThis;

        public void OnDelete()
        {
            // DeleteThis is raised only when the user answers OK; Cancel or closing the box leaves
            // the item in place.
            if(MessageBox.Show(string.Empty, string.Empty, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
            {
                DeleteThis?.Invoke(this, new EventArgs());
            }
        }

        public void OnApply()
        {
            ApplyThis?.Invoke(this, new EventArgs());
        }
    }
}
