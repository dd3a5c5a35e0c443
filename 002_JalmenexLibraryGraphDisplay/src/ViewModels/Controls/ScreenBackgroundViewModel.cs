/*
 * Adapts a ScreenBackground model for binding. It converts the background and grid colours to
 * opaque brushes and exposes the image and its stretch mode. Every model PropertyChanged is
 * re-raised under the same name. Grid visibility lives only in this view model: while it is off,
 * GridColor returns a transparent brush. Toggling it therefore raises GridColor rather than
 * IsGridVisibile.
 */
using System.ComponentModel;
using System.Windows.Media;
using GalaSoft.MvvmLight;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Models;
using System.Drawing;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Controls
{
	public class ScreenBackgroundViewModel : ViewModelBase
	{
		private readonly ScreenBackground _model;
		private bool _isGridVisibile;

		public ScreenBackgroundViewModel(ScreenBackground model)
		{
			_model = model;
			_model.PropertyChanged += OnPropertyChanged;
		}

		public bool IsGridVisibile
		{
			get
			{
				return _isGridVisibile;
			}
			set
			{
				if (_isGridVisibile == value)
				{
					return;
				}
				_isGridVisibile = value;
				// Only GridColor is announced, because bindings follow the brush and not the flag
				// itself.
				RaisePropertyChanged(() => GridColor);
			}
		}

		public SolidColorBrush GridColor
		{
			get
			{
				if (!IsGridVisibile)
				{
					return new SolidColorBrush(Colors.Transparent);
				}
				return new SolidColorBrush(System.Windows.Media.Color.FromRgb(_model.GridColor.R, _model.GridColor.G, _model.GridColor.B));
			}
		}

		public SolidColorBrush BackgroundColor
		{
			get
			{
				return new SolidColorBrush(System.Windows.Media.Color.FromRgb(_model.BackgroundColor.R, _model.BackgroundColor.G, _model.BackgroundColor.B));
			}
		}

		public System.Windows.Media.Stretch BackgroundImageStretch
		{
			get
			{
				// The casts between LimitedStretch and Stretch rely on the two enums sharing
				// numeric values.
				return (System.Windows.Media.Stretch)_model.BackgroundImageStretch;
			}
			set
			{
				_model.BackgroundImageStretch = (LimitedStretch)value;
			}
		}

		public Bitmap Image
		{
			get
			{
				// Returns null when the model has no image. The setter requires _model.Image to
				// already exist, since it writes into that object.
				return _model.Image?.Image;
			}
			set
			{
				_model.Image.Image = value;
			}
		}

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged(e.PropertyName);
		}

		public void CheckImageExist()
		{
			// Raised only when the model has no image, so bound views can drop the stale picture.
			if (_model.Image == null)
			{
				RaisePropertyChanged(() => Image);
			}
		}
	}
}
