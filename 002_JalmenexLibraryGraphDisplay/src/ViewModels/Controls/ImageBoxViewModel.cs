/*
 * Shows an image box element whose picture comes from the shared element image collection, looked
 * up by the Guid in the model's "ImageID" property. The constructor normalises that property to a
 * Guid and caches the matching image. The cached image is refreshed in two ways: through the
 * property's ValueChanged event, or through a double-click that opens the image editor dialog. A
 * base-class "ImageID" notification also re-sizes the element and re-raises Image. SetRightSize
 * then makes the element follow the image's pixel size and aspect ratio, or squares it when no
 * image is set. Image falls back to a built-in preview picture whenever nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Controls.Base;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ImageSelection.ViewModels;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
	internal class ImageBoxViewModel : VisualElementViewModel
	{
		private readonly VisualElementModel _ImageBoxModel;
		private ImageInfo _image;
		private readonly RelayCommand<MouseButtonEventArgs> _mouseDoubleClickCommand;
		private readonly BasePropertyElement _imageID;

		[NonSerialized]
		private readonly CommonResources _resources;

		public ImageBoxViewModel(VisualElementModel model) : base(model)
		{
			_ImageBoxModel = model;
			_imageID = model.GetProperty("ImageID");
			_mouseDoubleClickCommand = new RelayCommand<MouseButtonEventArgs>(OnMouseDoubleClickCommand);
			DecoratorTypes = new List<Type> { typeof(BorderAdorner), typeof(UniformResizingAdorner) };
			_resources = VisualizationAdapter.CommonResources;
			_imageID.ValueChanged += ImageIdOnValueChanged;
			// A string value is treated as "no image". Any other value that is not a Guid also
			// becomes Guid.Empty through GetValueOrDefault. Writing the result back means the
			// property holds a Guid from here on.
			Guid imageId = _imageID.Value is string ? Guid.Empty : (_imageID.Value as Guid?).GetValueOrDefault();
			_imageID.Value = imageId;
			_image = _resources.ElementImages.GetImage(imageId);
		}

		private void ImageIdOnValueChanged(object sender, PropertyValueEventArgs myPropertyValueEventArgs)
		{
			if (sender is BasePropertyElement propertyElement)
			{
				// A value that is not a Guid is looked up as Guid.Empty.
				_image = _resources.ElementImages.GetImage((propertyElement.Value as Guid?).GetValueOrDefault());
			}
			// Both notifications are raised even when the sender is not a property element and the
			// cache was left untouched.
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
					// With no cached image, a new default ImageInfo is built on every read.
					var imageInfo = new ImageInfo(Resources.ImgPreviewLogic, Resources.DefaultImageName, string.Empty, Stretch.UniformToFill);
					return imageInfo.Image;
				}
			}
		}

		public override System.Windows.Controls.UserControl View
		{
			get
			{
				return _view;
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
			// The command may also receive single clicks; only a click count of exactly 2 opens
			// the editor.
			if (mouseButtonEventArgs.ClickCount == 2)
			{
				var settingsViewModel = new ImageEditorViewModel(_resources.ElementImages.Images,
					Resources.ImageBoxImageSelectionTitle, Image, _resources.ElementImages.GetDisplayDescriptor());
				// Clears any cursor override so the modal dialog does not show a busy cursor.
				Mouse.OverrideCursor = null;
				// ShowDialog blocks until the dialog closes, so DialogResult can be read right
				// after it.
				settingsViewModel.View.ShowDialog();
				var dialogResult = settingsViewModel.View.DialogResult;
				// Cancelling or closing the dialog leaves both the cached image and the ID
				// unchanged.
				if (dialogResult.HasValue && dialogResult.Value)
				{
					if (settingsViewModel.SelectedItem == null)
					{
						_image = null;
						_imageID.Value = System.Guid.Empty;
					}
					else
					{
						// Picking the editor's "no image" entry clears the image, exactly as an
						// empty selection does.
						_image = settingsViewModel.SelectedItem.Name == Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ImageSelection.Resources.ResourcesImageEditor.NoImage
							? null : settingsViewModel.SelectedItem.ImageInfo;
						_imageID.Value = _image != null ? _image.Id : Guid.Empty;
					}
					// The size is fixed before the notifications go out, so bindings read the
					// final Width and Height.
					SetRightSize();
					RaisePropertyChanged("Image");
					RaisePropertyChanged(() => Width);
					RaisePropertyChanged(() => Height);
				}
			}
		}

		protected override void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(e.PropertyName);
			if (e.PropertyName == "ImageID")
			{
				// An ID changed from outside, for example through the property grid, re-sizes the
				// element the same way a dialog choice does.
				SetRightSize();
				RaisePropertyChanged(() => Image);
				RaisePropertyChanged(() => Width);
				RaisePropertyChanged(() => Height);
			}
		}

		private void SetRightSize()
		{
			if (_image != null) //если задано - меняем размер, если нет - проставляем значения, заданные в модели
			{
				///вычисляем параметр масштабирования для вложенной картинки в ImageBox
				double proportion = (double)_image.Image.Width / _image.Image.Height;

				//применяем новый размер у текущей модели
				Width = (uint)_image.Image.Width;
				Height = (uint)_image.Image.Height;

				//следим, чтобы картинка вписывалась в параметры задаваемой зоны согласно коэффициенту
				var actualProportion = (double)Width / Height;
				// If a setter has limited either side, the stored ratio may differ from the
				// image's by more than 0.001. In that case one side is shrunk. Example: a 400×300
				// image whose height ends up at 200 gives a stored ratio of 2.0 against the
				// image's 1.333, so the second branch sets Width to 266 (truncated).
				if (proportion - actualProportion > 0.001)
				{
					// The stored shape is relatively too tall, so the height is derived from the
					// width.
					Height = (uint)(Width / proportion);
				}
				else if (actualProportion - proportion > 0.001)
				{
					Width = (uint)(Height * proportion);
				}
			}
			else
			{
				// Without an image the element becomes a square on its smaller side. For example,
				// 120×80 becomes 80×80.
				var value = Math.Min(Height, Width);
				Height = value;
				Width = value;
			}
		}
	}
}
