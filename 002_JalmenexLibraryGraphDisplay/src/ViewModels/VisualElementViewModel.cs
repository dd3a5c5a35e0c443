/*
 * Base view model for an element placed on the screen. It creates the element's view through
 * ViewFactory, binds itself as that view's DataContext, and forwards the model's PropertyChanged
 * under the same names. The property setters keep position and size inside the screen size given
 * by VisualizationAdapter. A left mouse press starts a drag carrying this view model and the grab
 * offset, which VisualEditorViewModel reads on drop. Resize and ResizeWidth write the model
 * directly and enforce the 5-unit minimum sizes.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jalmenex.LibraryGraphDisplay.ViewModels
{
    public abstract class VisualElementViewModel : ViewModelBase, ISizable, IResizable
    {
        #region Поля

        protected UserControl _view;
        /// <summary>
        /// Smallest width allowed by the Width setter, Resize and ResizeWidth; _minHeight applies
        /// only in Resize.
        /// </summary>
        protected ushort _minWidth = 5;
        const ushort _minHeight = 5;
        const ushort _aspectRatio = 0;

        private bool _isSelected;
        private bool _isDecoratorsVisible;

        #endregion

        #region Конструкторы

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
            // Subclasses override OnPropertyChanged to react to particular model properties, as
            // TextVisualElementViewModel does for FontSize.
            model.PropertyChanged += OnPropertyChanged;
        }

        #endregion

        #region Свойства

        public RelayCommand<MouseEventArgs> MouseUpElCommand { get; }

        public virtual double CoordinateX
        {
            get { return Model.CoordinateX; }
            set
            {
                // Changes below 0.001 are ignored, and values below 0.0001, negatives included,
                // pin to the left edge.
                if (Math.Abs(CoordinateX - value) < 0.001) return;
                if (value < 0.0001)
                {
                    Model.CoordinateX = 0;
                }
                else
                {
                    // The right limit keeps the element's full width on screen: with screen width
                    // 320 and width 50, a value of 300 is stored as 270. The ushort casts drop
                    // fractions, so 12.7 becomes 12.
                    var maxX = VisualizationAdapter.ScreenWidth - Model.Width;
                    if (value > maxX)
                    {
                        Model.CoordinateX = (ushort) maxX;
                    }
                    else
                    {
                        Model.CoordinateX = (ushort) value;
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
                if (Math.Abs(CoordinateY - value) < 0.001) return;
                if (value < 0.0001)
                {
                    Model.CoordinateY = 0;
                }
                else
                {
                    // Same clamping as CoordinateX, against the screen height and the model's
                    // height.
                    var maxY = VisualizationAdapter.ScreenHeight - Model.Height;
                    if (value > maxY)
                    {
                        Model.CoordinateY = (ushort) maxY;
                    }
                    else
                    {
                        Model.CoordinateY = (ushort) value;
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

                // Height is clamped only to the space below the element's top edge; unlike Width
                // it has no minimum here.
                var maxHeight = VisualizationAdapter.ScreenHeight - (uint) Model.CoordinateY;
                Model.Height = value > maxHeight ? (ushort) maxHeight : (ushort) value;
                
                RaisePropertyChanged(() => Height);
            }
        }

        public virtual uint Width
        {
            get { return Model.Width; }
            set
            {
                if (Width == value) return;
                // With screen width 320 and X at 300, maxWidth is 20, so 30 is stored as 20 and 3
                // is raised to the 5-unit minimum.
                var maxWidth = VisualizationAdapter.ScreenWidth - (uint) Model.CoordinateX;
                if (value <= maxWidth)
                {
                    Model.Width = value < _minWidth ? _minWidth : (ushort) value;
                }
                else
                {
                    Model.Width = (ushort) maxWidth;
                }

                RaisePropertyChanged(() => Width);
            }
        }

        public uint ScreenWidth => VisualizationAdapter.ScreenWidth;
        public uint ScreenHeight => VisualizationAdapter.ScreenHeight;

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // IsSelected raises no change notification of its own; the decorators follow it
                // through IsDecoratorsVisible.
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

        /// <summary>
        /// Adorner types for this element's view; subclasses such as TextVisualElementViewModel
        /// fill it.
        /// </summary>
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

        #region Методы

        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaisePropertyChanged(e.PropertyName);
        }

        protected void OnMouseDownCommand(MouseEventArgs e)
        {
            // Only a left-button press starts a drag.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            DataObject data = new DataObject();
            data.SetData("ObjectViewModel", this);
            data.SetData("ObjectView", e.Source);

            // The grab offset inside the element, truncated to uint.
            // VisualEditorViewModel.OnDragDropCommand unboxes these with (uint) casts, so the
            // stored type must stay uint.
            var startX = (uint) e.GetPosition((IInputElement) e.Source).X;
            var startY = (uint) e.GetPosition((IInputElement) e.Source).Y;
            data.SetData("StartX", startX);
            data.SetData("StartY", startY);

            // DoDragDrop blocks until the drag ends. It offers only Move, so the canvas takes the
            // grab-offset path on drop.
            DragDrop.DoDragDrop((DependencyObject) e.Source, data, DragDropEffects.Move);

        }

        /// <summary>
        /// Each drag handler sets Handled to false so the event keeps reaching the editor canvas,
        /// whose handlers check Handled.
        /// </summary>
        protected void OnDragEnterCommand(DragEventArgs e)
        {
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

        public virtual void Resize(double coordinateX, double coordinateY, uint height, uint width)
        {
            // Nothing changes unless the whole rectangle has non-negative position and fits on
            // screen. Model is written directly, bypassing the clamping setters above, and this
            // method raises no PropertyChanged of its own.
            if (coordinateX >= 0 && width >= 0 && coordinateY >= 0 && height >= 0 &&
                width <= ScreenWidth - coordinateX && height <= ScreenHeight - coordinateY)
            {
                if (coordinateX >= 0 && width >= 0)
                {
                    if (width <= VisualizationAdapter.ScreenWidth - coordinateX)
                    {
                        // A width below the minimum grows to 5, and the left edge moves left by
                        // the shortfall but never past 0. At X 100, width 2 becomes X 97 with
                        // width 5; at X 1 the edge stops at X 0.
                        if (width < _minWidth)
                        {
                            var diff = Math.Min(_minWidth - width, (uint) coordinateX);
                            Model.Width = _minWidth;
                            Model.CoordinateX = (uint) coordinateX - diff;                            
                        }
                        else
                        {
                            Model.Width = width;
                            Model.CoordinateX = (uint) coordinateX;
                        }
                    }
                }
                else
                {
                    return;
                }

                // Height and Y follow the same minimum rule with _minHeight: at Y 50, a height of
                // 1 becomes Y 46 with height 5.
                if (coordinateY >= 0 && height >= 0 &&
                    height <= ScreenHeight - coordinateY)
                {
                    if (height < _minHeight)
                    {
                        var diff = Math.Min(_minHeight - height, (uint) coordinateY);
                        if (Math.Abs(_aspectRatio) > 0.01) //!= 0
                        {

                            Model.Height = (uint) (Width *_aspectRatio);
                        }
                        else
                        {
                            Model.Height = _minHeight;
                        }

                        Model.CoordinateY = (uint) coordinateY - diff;
                    }
                    else
                    {
                        if (Math.Abs(_aspectRatio) > 0.01) //!= 0
                        {

                            Model.Height = (uint) (Width*_aspectRatio);
                        }
                        else
                        {
                            Model.Height = height;
                        }

                        Model.CoordinateY = (uint) coordinateY;
                    }
                }
            }
        }

        public virtual void ResizeWidth(double coordinateX, uint width)
        {
            // Width-only form of Resize, with the same guard and minimum-width shift, leaving
            // height and Y untouched.
            if (coordinateX >= 0 && width >= 0 && width <= ScreenWidth - coordinateX &&
                coordinateX >= 0 && width >= 0 && width <= VisualizationAdapter.ScreenWidth - coordinateX)
            {
                if (width < _minWidth)
                {
                    var diff = Math.Min(_minWidth - width, (uint) coordinateX);
                    Model.Width = _minWidth;
                    Model.CoordinateX = (uint) coordinateX - diff;
                }
                else
                {
                    Model.Width = width;
                    Model.CoordinateX = (uint)coordinateX;
                }
            }
        }

        #endregion
    }
}
