/*
 * Wraps a ScreenBackground model for bindings. It forwards each of the model's property change
 * notifications under the same name and converts its colors and stretch mode into WPF types. Grid
 * visibility is kept only in this view model and decides whether GridColor is the model's color or
 * transparent.
 */
using System.ComponentModel;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Controls.Interfaces;
using Color = System.Windows.Media.Color;
using SolidColorBrush = System.Windows.Media.SolidColorBrush;
using Image = System.Drawing.Image;
using Bitmap = System.Drawing.Bitmap;
using Jalmenex.LibraryGraphDisplay.Enums;
using GalaSoft.MvvmLight;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    public class ScreenBackgroundViewModel : ViewModelBase
    {
        private readonly ScreenBackground _model;

        public ScreenBackgroundViewModel(ScreenBackground model)
        {
            _model = model;
            _model.PropertyChanged += OnPropertyChanged;
        }
        
        private bool _isGridVisibile;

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
                // Only GridColor is raised, because visibility changes the brush that draws the
                // grid.
                _isGridVisibile = value;
                RaisePropertyChanged(() => GridColor);
            }
        }

        public SolidColorBrush GridColor
        {
            get
            {
                if (!IsGridVisibile)
                {
                    // A hidden grid is drawn in transparent rather than removed.
                    return new SolidColorBrush(Colors.Transparent);
                }
                return new SolidColorBrush(Color.FromRgb(_model.GridColor.R, _model.GridColor.G, _model.GridColor.B));
            }
        }

        public SolidColorBrush BackgroundColor
        {
            get
            {
                return new SolidColorBrush(Color.FromRgb(_model.BackgroundColor.R, _model.BackgroundColor.G,_model.BackgroundColor.B));
            }
                        
        }
        public Stretch BackgroundImageStretch {
            get
            {
                // Converts between the two enum types by numeric value in both directions, so
                // their members must share values.
                return (Stretch)_model.BackgroundImageStretch; 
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
                return _model.Image?.Image;
            }
            set
            {
                // Writes into the model's existing image object, so the model must already hold
                // one; the getter returns null instead when it does not.
                _model.Image.Image = value;
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        public void CheckImageExist()
        {
            // Refreshes Image only when the model holds no image, so bindings show nothing.
            if (_model.Image == null)
            {
                RaisePropertyChanged(() => Image);
            }
        }
    }
}
