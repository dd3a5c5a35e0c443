/*
 * Serves as the abstract base view model for elements placed on the editor screen, wrapping a
 * VisualElementModel. The constructor builds the mouse and drag relay commands, creates the view
 * through ViewFactory with itself as DataContext, and subscribes to the model's PropertyChanged,
 * which it re-raises under the same name. Position and size setters clamp values so the element
 * stays within VisualizationAdapter's screen bounds. Resize and ResizeWidth apply a whole new
 * rectangle and write to the model directly. A left mouse press starts a WPF drag-and-drop move
 * that carries this view model and the grab offset.
 */
namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;
    using Interfaces;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows;
    using System.Windows.Input;
    using Factories;

    #endregion

    public abstract class VisualElementViewModel : ViewModelBase, ISizable, IResizable
    {
        #region Private & protected fields

        protected UserControl _view;

        /// <summary>
        /// Minimum size: Width, Resize and ResizeWidth raise smaller widths to _minWidth, and
        /// Resize raises smaller heights to _minHeight.
        /// </summary>
        private const ushort _minHeight = 5;
        /// <summary>
        /// Not const, unlike _minHeight, so derived classes can assign their own minimum width.
        /// </summary>
        protected ushort _minWidth = 5;
        private const ushort _aspectRatio = 0;

        private bool _isSelected;
        private bool _isDecoratorsVisible;

        #endregion

        /// <summary>
        /// Model is assigned before the view is created and given this object as DataContext, so
        /// bindings evaluated at that point can already read Model.
        /// </summary>
        public VisualElementViewModel(VisualElementModel model)
        {
            MouseDownCommand = new RelayCommand<MouseEventArgs>(OnMouseDownCommand);
            DragEnterCommand = new RelayCommand<DragEventArgs>(OnDragEnterCommand);
            DragMoveCommand = new RelayCommand<DragEventArgs>(OnDragMoveCommand);
            DragLeaveCommand = new RelayCommand<DragEventArgs>(OnDragLeaveCommand);
            DragDropCommand = new RelayCommand<DragEventArgs>(OnDragDropCommand);
            Model = model;
            _view = ViewFactory.CreateView(model);
            _view.DataContext = this;
            model.PropertyChanged += OnPropertyChanged;
        } 

        #region Properties

        public RelayCommand<MouseEventArgs> MouseUpElCommand { get; }

        public virtual double CoordinateX
        {
            get { return Model.CoordinateX; }
            set
            {
                // Changes under 0.001 are dropped, and values under 0.0001 snap to 0. Otherwise X
                // is capped so the right edge stays on screen: with ScreenWidth 320 and Width 100,
                // X is capped at 220, so 250 is stored as 220.
                if (Math.Abs(CoordinateX - value) < 0.001) return;
                if (value < 0.0001)
                {
                    Model.CoordinateX = 0;
                }
                else
                {
                    var tmpWidth = VisualizationAdapter.ScreenWidth - Model.Width;
                    if (value > tmpWidth)
                    {
                        Model.CoordinateX = (ushort)tmpWidth;
                    }
                    else
                    {
                        Model.CoordinateX = (ushort)value;
                    }
                }
                RaisePropertyChanged(() => CoordinateX);
            }
        }
        public virtual double CoordinateY
        {
            get { return Model.CoordinateY; }
            set
            {
                // Same rule as for X, using Model.Height against ScreenHeight;
                // TextVisualElementViewModel replaces this with its font-size table height.
                if (Math.Abs(CoordinateY - value) < 0.001) return;
                if (value < 0.0001)
                {
                    Model.CoordinateY = 0;
                }
                else
                {
                    var tmpHeight = VisualizationAdapter.ScreenHeight - Model.Height;
                    if (value > tmpHeight)
                    {
                        Model.CoordinateY = (ushort)tmpHeight;
                    }
                    else
                    {
                        Model.CoordinateY = (ushort)value;
                    }
                }
                RaisePropertyChanged(() => CoordinateY);
            }
        }

        public virtual uint Height
        {
            get { return Model.Height; }
            set
            {
                if (Height == value) return;
                // Only the upper bound is enforced here: the height is cut to the space below the
                // current Y (ScreenHeight 240 and Y 200 allow at most 40), with no minimum.
                var tmpHeight = VisualizationAdapter.ScreenHeight - (uint)Model.CoordinateY;
                Model.Height = value > tmpHeight ? (ushort) tmpHeight : (ushort) value;
                RaisePropertyChanged(() => Height);
            }
        }
        public virtual uint Width
        {
            get { return Model.Width; }
            set
            {
                if (Width == value) return;
                // The space right of X: with ScreenWidth 320 and X 300 it is 20, so a request of
                // 30 stores 20 and a request of 3 stores the minimum 5.
                var tmpWidth = VisualizationAdapter.ScreenWidth - (uint)Model.CoordinateX;
                if (value <= tmpWidth)
                {
                    Model.Width = value < _minWidth ? _minWidth : (ushort) value;
                }
                else
                {
                    Model.Width = (ushort)tmpWidth;
                }
                RaisePropertyChanged(() => Width);
            }
        }

        public uint ScreenWidth
        {
            get { return VisualizationAdapter.ScreenWidth; }
        }

        public uint ScreenHeight
        {
            get { return VisualizationAdapter.ScreenHeight; }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            // Selection raises no notification of its own; it drives IsDecoratorsVisible, which
            // does.
            set
            {
                _isSelected = value;
                IsDecoratorsVisible = value;
            }
        }

        public bool IsDecoratorsVisible
        {
            get { return _isDecoratorsVisible; }
            private set
            {
                _isDecoratorsVisible = value;
                RaisePropertyChanged(() => IsDecoratorsVisible);
            }
        }

        public List<Type> DecoratorTypes { get; protected set; }

        public virtual UserControl View
        {
            get { return _view; }
            private set { _view = value; }
        }

        public VisualElementModel Model { get; }


        public RelayCommand<MouseEventArgs> MouseDownCommand { get; }

        public RelayCommand<DragEventArgs> DragEnterCommand { get; }

        public RelayCommand<DragEventArgs> DragMoveCommand { get; }

        public RelayCommand<DragEventArgs> DragLeaveCommand { get; }

        public RelayCommand<DragEventArgs> DragDropCommand { get; }
        #endregion

        #region Protected & private methods

        /// <summary>
        /// Forwards the model's property name unchanged, so the model and the view model share
        /// names such as CoordinateX and Height. Derived classes override this to add dependent
        /// updates.
        /// </summary>
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        protected void OnMouseDownCommand(MouseEventArgs e)
        {
            // Only a left-button press starts a drag. The data object carries this view model, the
            // source element and the press point relative to that element, truncated to uint,
            // under fixed string keys. DoDragDrop blocks until the drag ends.
            if (e.LeftButton != MouseButtonState.Pressed) return;
            var dragData = new DataObject();
            dragData.SetData("ObjectViewModel", this);
            dragData.SetData("ObjectView", (DependencyObject)e.Source);
            var startX = (uint)e.GetPosition((IInputElement)e.Source).X;
            var startY = (uint)e.GetPosition((IInputElement)e.Source).Y;
            dragData.SetData("StartX", startX);
            dragData.SetData("StartY", startY);
            DragDrop.DoDragDrop((DependencyObject)e.Source, dragData, DragDropEffects.Move);
        }

        protected void OnDragEnterCommand(DragEventArgs e)
        {
            // Leaving Handled false lets the routed drag event go on to other handlers; the other
            // three drag handlers do the same.
            e.Handled = false;
        }

        protected void OnDragMoveCommand(DragEventArgs e)
        {
            e.Handled = false;
        }

        protected void OnDragLeaveCommand(DragEventArgs e)
        {
            e.Handled = false;
        }

        protected void OnDragDropCommand(DragEventArgs e)
        {
            e.Handled = false;
        } 

        #endregion

        #region Methods

        /// <summary>
        /// Applies the rectangle only if it lies fully on screen: X and Y non-negative, X + width ≤
        /// ScreenWidth and Y + height ≤ ScreenHeight; otherwise nothing changes. Writes go straight
        /// to Model and bypass this class's clamping setters.
        /// </summary>
        public virtual void Resize(double coordinateX, double coordinateY, uint height, uint width)
        {
            if (coordinateX >= 0 && width >= 0 && coordinateY >= 0 && height >= 0 && width <= ScreenWidth - coordinateX &&
                height <= ScreenHeight - coordinateY)
            {
                #region Coordinate X

                if (coordinateX >= 0 && width >= 0)
                {
                    if (width <= VisualizationAdapter.ScreenWidth - coordinateX)
                    {
                        if (width < _minWidth)
                        {
                            var widthDif = _minWidth - width;
                            Model.Width = _minWidth;
                            // For example, with X = 50 and width 2, the width becomes 5 and X
                            // becomes 47. If X is smaller than the difference, X becomes 0.
                            Model.CoordinateX = (uint)coordinateX > widthDif ? ((uint)coordinateX - widthDif) : 0;
                        }
                        else
                        {
                            Model.Width = width;
                            Model.CoordinateX = (uint)coordinateX;
                        }
                    }
                }
                else
                {
                    return;
                }

                #endregion

                #region Coordinate Y

                // Follows the width rule: a height below _minHeight becomes _minHeight and Y moves
                // up by the shortfall (Y 100 and height 1 give height 5 and Y 96, floored at 0).
                // With _aspectRatio at 0, other heights and Y are stored as given.
                if (coordinateY >= 0 && height >= 0 && height <= ScreenHeight - coordinateY)
                {
                    if (height < _minHeight)
                    {
                        var heightDif = _minHeight - height;
                        if (Math.Abs(_aspectRatio) > 0.01)
                        {
                            Model.Height = (uint)(Width * _aspectRatio);
                        }
                        else
                        {
                            Model.Height = _minHeight;
                        }
                        Model.CoordinateY = (uint)coordinateY > heightDif ? ((uint)coordinateY - heightDif) : 0;
                    }
                    else
                    {
                        if (Math.Abs(_aspectRatio) > 0.01)
                        {
                            Model.Height = (uint)(Width * _aspectRatio);
                        }
                        else
                        {
                            Model.Height = height;
                        }
                        Model.CoordinateY = (uint)coordinateY;
                    }
                }

                #endregion
            }
        }

        /// <summary>
        /// Horizontal-only form of Resize, with the same bounds check and the same rise to
        /// _minWidth with X shifted left; height and Y are left untouched.
        /// </summary>
        public virtual void ResizeWidth(double coordinateX, uint width)
        {
            if (coordinateX >= 0 && width >= 0 && width <= ScreenWidth - coordinateX)
            {
                if (coordinateX >= 0 && width >= 0)
                {
                    if (width <= VisualizationAdapter.ScreenWidth - coordinateX)
                    {
                        if (width < _minWidth)
                        {
                            var widthDif = _minWidth - width;
                            Model.Width = _minWidth;
                            Model.CoordinateX = (uint)coordinateX > widthDif ? ((uint)coordinateX - widthDif) : 0;
                        }
                        else
                        {
                            Model.Width = width;
                            Model.CoordinateX = (uint)coordinateX;
                        }
                    }
                }
            }
        }

        #endregion
    }
}
