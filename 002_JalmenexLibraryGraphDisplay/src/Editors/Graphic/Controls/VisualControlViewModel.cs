/*
 * Wraps a VisualControlModel for the graphic editor and keeps its own working copy of position and
 * size. Property setters and the Resize methods change only that copy until UpdateModelSizes
 * writes it back to the model. Any PropertyChanged from the model overwrites the copy and
 * re-raises change for every property. The constructor creates the view through ViewFactory and
 * binds it to this instance. Colors and thickness come from the theme manager resolved from
 * SimpleIoc and depend on the model's ReadOnly property. Cleanup detaches the model event handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Ioc;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.GraphicStyles;
using Jalmenex.LibraryGraphDisplay.Messages;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic.Controls
{
    public class VisualControlViewModel : ViewModelBase, IResizable, ISizable
    {
        #region constants

        /// <summary>
        /// These are the smallest width and height the Resize methods produce.
        /// </summary>
        private const ushort _minHeight = 5;
        private const ushort _minWidth = 5;
        /// <summary>
        /// With a ratio of zero, the aspect branches in Resize never run, so the height follows the
        /// requested value.
        /// </summary>
        private const ushort _aspectRatio = 0;

        #endregion

        #region private fields

        private readonly BasePropertyElement _readOnlyProperty;

        protected bool _isInEditMode;
        protected readonly IReadOnlyThemeManager _themeManager;

        protected double _currentX;
        protected double _currentY;
        protected double _currentWidth;
        protected double _currentHeight;

        private bool _isSelected;
        private bool _areDecoratorsVisible;
        /// <summary>
        /// New controls start at the top of the stacking order.
        /// </summary>
        private int _zIndex = Int32.MaxValue;

        #endregion

        #region properties

        /// <summary>
        /// Subclasses can replace this list because the setter is protected.
        /// </summary>
        public IEnumerable<Type> DecoratorTypes { get; protected set; } = new[] { typeof(BorderAdorner) };

        #endregion

        #region ctor

        public VisualControlViewModel(VisualControlModel model)
        {
            // The working copy starts equal to the model; later edits diverge from it until
            // UpdateModelSizes.
            Model = model;

            _currentX = Model.CoordinateX;
            _currentY = Model.CoordinateY;
            _currentWidth = Model.Width;
            _currentHeight = Model.Height;

            // The view is created here and bound to this instance (below, once the theme manager and
            // the read-only property that its getters read are set), so every subclass gets its view
            // before its own constructor body runs.
            View = ViewFactory.CreateView(model);

            model.PropertyChanged += OnModelPropertyChanged;

            _readOnlyProperty = model.GetProperty("ReadOnly");

            // SimpleIoc.GetInstance throws if no IReadOnlyThemeManager is registered, so
            // registration must come before any view model is built.
            _themeManager = SimpleIoc.Default.GetInstance<IReadOnlyThemeManager>();
            View.DataContext = this;
        }

        #endregion

        #region VisualControlViewModel implementation

        public string Name
        {
            get => Model.UserName;

            set => Model.UserName = value;
        }

        public virtual double CoordinateX
        {
            get => _currentX;
            set
            {
                if (CoordinateX == value)
                    return;

                // Negative positions clamp to 0; no upper bound is applied here, since only Resize
                // checks screen bounds.
                _currentX = Math.Max(value, 0);
                RaisePropertyChanged(nameof(CoordinateX));
            }
        }

        public virtual double CoordinateY
        {
            get => _currentY;
            set
            {
                if (CoordinateY == value)
                    return;

                _currentY = Math.Max(value, 0);
                RaisePropertyChanged(nameof(CoordinateY));
            }
        }

        public double Height
        {
            get => _currentHeight;
            set
            {
                if (Height == value)
                    return;

                // No minimum is applied here; only Resize and ResizeWidth enforce the 5-unit
                // floor.
                _currentHeight = value;
                RaisePropertyChanged(nameof(Height));
            }
        }

        public double Width
        {
            get => _currentWidth;
            set
            {
                if (Width == value)
                    return;

                _currentWidth = value;
                RaisePropertyChanged(nameof(Width));
            }
        }

        public virtual bool IsInEditMode
        {
            get => _isInEditMode;
            set
            {
                if (_isInEditMode == value)
                    return;

                _isInEditMode = value;
                RaisePropertyChanged(nameof(IsInEditMode));
            }
        }

        public ICommand DoubleClickCommand { get; protected set; }

        public Color ForegroundColor => _themeManager.CurrentTheme.ForegroundColor;

        /// <summary>
        /// The theme getters are re-read whenever PropertyChanged is raised with an empty name,
        /// which OnModelPropertyChanged does.
        /// </summary>
        public virtual Color BackgroundColor =>
            IsReadOnly ? _themeManager.CurrentTheme.ControlBackgroundReadonlyColor : _themeManager.CurrentTheme.ControlBackgroundColor;

        public virtual Color BorderColor =>
            IsReadOnly ? _themeManager.CurrentTheme.ControlBackgroundReadonlyColor : _themeManager.CurrentTheme.ControlBorderColor;

        public virtual Color ActiveColor => _themeManager.CurrentTheme.ControlActiveColor;

        public virtual Thickness Padding => new Thickness(_themeManager.CurrentTheme.Padding);

        /// <summary>
        /// Read-only controls get no border, and their border color is the read-only background
        /// color.
        /// </summary>
        public virtual Thickness BorderThickness =>
            IsReadOnly ? new Thickness(0) : new Thickness(_themeManager.CurrentTheme.ControlBorderWidth);

        public int ZIndex
        {
            get => _zIndex;
            set
            {
                if (_zIndex == value)
                    return;

                _zIndex = value;
                RaisePropertyChanged(nameof(ZIndex));
            }
        }

        public Rect Dimension => new Rect(CoordinateX, CoordinateY, Width, Height);

        public uint ScreenWidth => VisualizationAdapter.ScreenWidth;

        public uint ScreenHeight => VisualizationAdapter.ScreenHeight;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                // Deselecting also leaves edit mode, and decorator visibility always follows
                // selection; this setter raises change only through those two properties.
                if (!value)
                    IsInEditMode = false;

                _isSelected = value;
                AreDecoratorsVisible = value;
            }
        }

        public bool AreDecoratorsVisible
        {
            get => _areDecoratorsVisible;
            private set
            {
                _areDecoratorsVisible = value; 
                RaisePropertyChanged(nameof(AreDecoratorsVisible)); 
            }
        }

        public UserControl View { get; }

        public VisualControlModel Model { get; }

        public bool IsReadOnly
        {
            get
            {
                if (_readOnlyProperty == null)
                {
                    return false;
                }

                // With no ReadOnly property the control is editable. A Value that is null or not a
                // bool counts as read-only; otherwise the bool itself decides.
                return !(_readOnlyProperty?.Value is bool result) || result;
            }
        }

        public virtual void Resize(double x, double y, double width, double height)
        {
            // The whole request is ignored if the origin is negative, either size is zero or
            // negative, or the rectangle would extend past the screen from its origin.
            bool isCorrectDimension = x >= 0 && y >= 0 && width > 0 && height > 0 && width <= ScreenWidth - x && height <= ScreenHeight - y;

            if (!isCorrectDimension)
                return;

            if (width < _minWidth)
            {
                // A too-small width is raised to the minimum, and X moves left by the shortfall so
                // the right edge stays put. Example: x 100 with width 2 gives Width 5 and X 97. A
                // result below 0 is clamped by the CoordinateX setter.
                double offset = _minWidth - width;
                Width = _minWidth;
                CoordinateX = x - offset;
            }
            else
            {
                Width = width;
                CoordinateX = x;
            }

            if (height < _minHeight)
            {
                // The same rule applies vertically: the bottom edge stays fixed and Y moves up by
                // the missing height.
                double offset = _minHeight - height;
                Height = Math.Abs(_aspectRatio) > 0.01 ? Width * _aspectRatio : _minHeight;
                CoordinateY = y - offset;
            }
            else
            {
                Height = Math.Abs(_aspectRatio) > 0.01 ? Width * _aspectRatio : height;
                CoordinateY = y;
            }
        }

        public void Resize(Rect rectangle)
        {
            Resize(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        public virtual void ResizeWidth(double x, uint width)
        {
            // Unlike Resize, this accepts a width of 0, which is then raised to the minimum. The
            // subtraction cannot wrap because the width is below 5 in that branch. Example: x 10
            // with width 3 gives an offset of 2, Width 5 and X 8.
            if (!(x >= 0 && width <= ScreenWidth - x))
                return;

            if (width < _minWidth)
            {
                uint offset = _minWidth - width;
                Width = _minWidth;
                CoordinateX = x - offset;
            }
            else
            {
                Width = width;
                CoordinateX = x;
            }
        }

        public void UpdateModelSizes()
        {
            // This is the only place the working position and size are written back to the model.
            Model.Resize(_currentX, _currentY, _currentWidth, _currentHeight);
        }

        #endregion

        #region private methods

        protected void OnModelPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Any model change discards unsaved working-copy edits and reloads them from the
            // model.
            _currentX = Model.CoordinateX;
            _currentY = Model.CoordinateY;
            _currentWidth = Model.Width;
            _currentHeight = Model.Height;
            // An empty property name tells WPF bindings that all properties changed, which
            // refreshes the computed theme and read-only getters as well.
            RaisePropertyChanged(String.Empty);

            // The message carries the model's Id and Title, not UserName.
            if (e.PropertyName == "Name")
                MessengerInstance.Send(new ControlUserNameChangedMessage(Model.Id, Model.Title));
        }
        #endregion

        #region public methods

        public override void Cleanup() 
        {
            base.Cleanup();

            // Detaching the handler stops the model from raising events into this view model.
            Model.PropertyChanged -= OnModelPropertyChanged;
        }
        #endregion
    }
}
