/*
 * Drives the screen editor canvas. It wraps a VisualEditorModel, builds an element view model for
 * each VisualElementModel through ViewModelFactory, and keeps the model and VisualElements in step
 * on add, delete, cut and paste. Drops arrive as library items in the drop adapter's format, or as
 * existing elements whose VisualElementViewModel.OnMouseDownCommand packed "ObjectViewModel",
 * "StartX" and "StartY". _draggedVisualElement carries the element from OnDragEnterCommand into
 * OnDragDropCommand and is cleared at the end of each drop. Selection is mirrored into
 * Model.SelectedElement and announced through SelectionChanged.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Factories;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;
using Jalmenex.LibraryGraphDisplay.Views;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Jalmenex.LibraryGraphDisplay.ViewModels
{
    public class VisualEditorViewModel : BaseEditorViewModel
    {
        #region Поля

        private VisualElementViewModel _selectedVisualElement;
        private VisualElementViewModel _draggedVisualElement;
        /// <summary>
        /// Clipboard for copy, cut and paste. Every assignment stores a clone, so editing the
        /// original element after copying does not change it.
        /// </summary>
        private VisualElementModel _bufferedVisualElement;
        private IDropAdapter _dropAdapter;
        /// <summary>
        /// Scale at or above which the background grid is shown.
        /// </summary>
        const float GridVisibilityThreshold = 8.0f;

        #endregion

        #region Конструкторы

        public VisualEditorViewModel(VisualEditorModel model,
            IDropAdapter dropAdapter,
            IVisualizationEditorHost editorHost,
            ILibraryComponentProvider libraryComponentProvider) : base(editorHost, libraryComponentProvider)
        {
            Model = model;
            DragEnterCommand = new RelayCommand<DragEventArgs>(OnDragEnterCommand);
            DragDropCommand = new RelayCommand<DragEventArgs>(OnDragDropCommand);
            ClickCommand = new RelayCommand<MouseEventArgs>(OnClickCommand);
            DeleteCommand = new RelayCommand(DeleteElements);
            CopyCommand = new RelayCommand(CopyElements);
            PasteCommand = new RelayCommand(PasteElements);
            CutCommand = new RelayCommand(CutElements);
            _dropAdapter = dropAdapter;
            Background = new Controls.ScreenBackgroundViewModel(model.Background);
            // OfType skips any control element that is not a VisualElementModel, so such elements
            // get no view model on the canvas.
            VisualElements = new ObservableCollection<VisualElementViewModel>(model
                .GetControlElements()
                .OfType<VisualElementModel>()
                .Select(ViewModelFactory.CreateViewModel));

        }

        #endregion

        #region Свойства

        public RelayCommand<MouseEventArgs> ClickCommand { get; }

        public RelayCommand<DragEventArgs> DragEnterCommand { get; }

        public RelayCommand<DragEventArgs> DragMoveCommand { get; }

        public RelayCommand<DragEventArgs> DragDropCommand { get; }

        public RelayCommand DeleteCommand { get; }

        public RelayCommand CopyCommand { get; }

        public RelayCommand PasteCommand { get; }

        public RelayCommand CutCommand { get; }

        public override ContentControl View
        {
            get
            {
                // Each read creates a new view bound to this view model.
                var view = new VisualEditorView();
                view.DataContext = this;
                return view;
            }
        }


        public override event EventHandler SelectionChanged;

        public float Width => Model.Width;

        public float Height => Model.Height;

        public override float Scale
        {
            get { return _scale; }
            set
            {
                // The grid check reads _scale after the base setter has run: a scale of 7.9 hides
                // the grid and 8.0 shows it.
                base.Scale = value;
                Background.IsGridVisibile = _scale >= GridVisibilityThreshold;
            }
        }

        #endregion

        #region Поля, свойства

        public ObservableCollection<VisualElementViewModel> VisualElements { get; }

        public VisualEditorModel Model { get; set; }

        public VisualElementViewModel SelectedVisualElement
        {
            get { return _selectedVisualElement; }
            set
            {
                // Assigning the same element again does nothing. Null makes the model's background
                // its SelectedElement, and SelectionChanged fires before PropertyChanged.
                if (_selectedVisualElement != value)
                {
                    _selectedVisualElement = value;
                    Model.SelectedElement = _selectedVisualElement != null ? (IControlElement)_selectedVisualElement.Model : Model.Background;
                    OnSelectionChanged();
                    RaisePropertyChanged("SelectedVisualElement");
                }
            }
        }

        public Controls.ScreenBackgroundViewModel Background { get; private set; }

        public override IDocument Document => Model;
        #endregion

        #region Методы

        public float Zoom(float value)
        {
            // Accepts scales above 0.1 up to and including 20; any other value leaves the scale
            // unchanged and returns it, so 0.1 and 25 are both refused.
            if (0.1 < value && value <= 20f)
            {
                Scale = value;
                return Scale;
            }
            return Scale;
        }

        /// <summary>
        /// The step is skipped when it would take the scale to 0.1 or below.
        /// </summary>
        public float ZoomOut()
        {
            if (Scale - 0.1f <= 0.1f) return Scale;
            // Going through the Scale setter keeps grid visibility in step with the new scale.
            Scale -= 0.1f;
            return Scale;
        }

        public float ZoomIn()
        {
            // Repeated 0.1 steps can push the scale a little above 20.
            if (Scale >= 20.0f) return Scale;
            Scale += 0.1f;
            return Scale;
        }

        protected void OnDragEnterCommand(System.Windows.DragEventArgs e)
        {
            // Runs only for unhandled events that allow Move. Element view models leave Handled
            // false in their own drag handlers, so the canvas still gets here.
            if (!e.Handled && e.AllowedEffects.HasFlag(System.Windows.DragDropEffects.Move))
            {
                if (_draggedVisualElement == null)
                {
                    // A library item in the adapter's format is turned into a model as soon as it
                    // enters. It is added to the document and centred under the cursor, so it
                    // appears on the canvas before it is dropped.
                    var viewModel = e.Data.GetData(_dropAdapter.FormatData);
                    if (viewModel != null)
                    {
                        var model = (VisualElementModel)_dropAdapter.GetRealObject(viewModel);
                        Model.AddVisualControl(model);
                        var tmp = ViewModelFactory.CreateViewModel(model);
                        VisualElements.Add(tmp);
                        tmp.CoordinateX = (e.GetPosition((IInputElement)e.Source)).X - tmp.Width / 2;
                        tmp.CoordinateY = (e.GetPosition((IInputElement)e.Source)).Y - tmp.Height / 2;
                        e.Effects = System.Windows.DragDropEffects.Copy;
                        _draggedVisualElement = tmp;
                    }
                }
                // Otherwise the data may carry an element already on the canvas, set by
                // VisualElementViewModel.OnMouseDownCommand; it is reused as is, so a move adds
                // nothing to the model.
                if (_draggedVisualElement == null)
                {
                    var viewModel = e.Data.GetData("ObjectViewModel");
                    if (viewModel != null)
                    {
                        _draggedVisualElement = (VisualElementViewModel)viewModel;
                    }
                }
            }
        }

        protected void OnDragDropCommand(System.Windows.DragEventArgs e)
        {
            // Calling the enter handler first means a drop with no earlier DragEnter still
            // resolves the dragged element.
            OnDragEnterCommand(e);

            if (_draggedVisualElement != null)
            {
                SelectedVisualElement = null;
                uint startX = 0, startY = 0;
                // Copy centres the element on the cursor. Move uses the grab offset stored at
                // mouse down and, being checked second, wins when both effects are allowed. StartX
                // and StartY must be boxed uint values for these casts to succeed.
                if (e.AllowedEffects.HasFlag(System.Windows.DragDropEffects.Copy))
                {
                    startX = _draggedVisualElement.Width / 2;
                    startY = _draggedVisualElement.Height / 2;
                }
                if (e.AllowedEffects.HasFlag(System.Windows.DragDropEffects.Move))
                {
                    startX = (uint)e.Data.GetData("StartX");
                    startY = (uint)e.Data.GetData("StartY");
                }
                // The cursor position is divided by _scale to get canvas units. At scale 2, with
                // the cursor at x 300 and StartX 10, the element goes to 300 / 2 - 10 = 140, and
                // the CoordinateX setter then clamps it.
                _draggedVisualElement.CoordinateX = (e.GetPosition((IInputElement)e.Source)).X / _scale - startX;
                _draggedVisualElement.CoordinateY = (e.GetPosition((IInputElement)e.Source)).Y / _scale - startY;
            }
            else
            {
                // Reached only when neither form of drag data produced an element, leaving the
                // adapter's format as the source.
                var viewModel = e.Data.GetData(_dropAdapter.FormatData);
                var model = (VisualElementModel)_dropAdapter.GetRealObject(viewModel);
                Model.AddVisualControl(model);
                var tmp = ViewModelFactory.CreateViewModel(model);
                VisualElements.Add(tmp);
                tmp.CoordinateX = (e.GetPosition((IInputElement)e.Source)).X / _scale - tmp.Width / 2;
                tmp.CoordinateY = (e.GetPosition((IInputElement)e.Source)).Y / _scale - tmp.Height / 2;
                e.Effects = System.Windows.DragDropEffects.Copy;
                _draggedVisualElement = tmp;
            }

            if (!e.Handled)
            {
                SelectedVisualElement = _draggedVisualElement;
            }
            // Clearing the field lets the next drag start fresh; keyboard focus then moves to the
            // selected element's view.
            _draggedVisualElement = null;
            View.Focus();

            if (SelectedVisualElement != null)
            {
                System.Windows.Input.FocusManager.SetFocusedElement(SelectedVisualElement.View, SelectedVisualElement.View);
                System.Windows.Input.Keyboard.Focus(SelectedVisualElement.View);
            }
        }

        protected void OnClickCommand(MouseEventArgs e)
        {
            // A click on the canvas clears the selection, which moves the model's selection to the
            // background.
            SelectedVisualElement = null;
        }


        private void OnSelectionChanged()
        {
            // The handler is copied to a local before the null check, so an unsubscribe in between
            // cannot cause a call on null.
            var handler = SelectionChanged;
            handler?.Invoke(this, new EventArgs());
        }

        public override void UpdateCommonValues()
        {
            Background.CheckImageExist();
        }

        protected void DeleteElements()
        {
            if (_selectedVisualElement != null)
            {
                var selectedVisualElement = _selectedVisualElement.Model;
                // The model is updated before the collection, and clearing the selection
                // afterwards resets Model.SelectedElement to the background.
                Model.DeleteVisualControl(selectedVisualElement, _editorHost);
                VisualElements.Remove(_selectedVisualElement);
                SelectedVisualElement = null;
            }
        }

        protected void CopyElements()
        {
            if (_selectedVisualElement != null)
            {
                _bufferedVisualElement = (VisualElementModel)_selectedVisualElement.Model.Clone();
            }
        }

        protected void PasteElements()
        {
            if (_bufferedVisualElement != null)
            {
                
                // The buffer is replaced by a fresh clone, and that clone is the one added. Each
                // paste therefore adds a new element, and the next paste starts from the last
                // pasted position.
                _bufferedVisualElement = (VisualElementModel)_bufferedVisualElement.Clone();
                // Each paste shifts the copy 5 units right and down, checked against the
                // property's validator before being narrowed to ushort. An element copied at X 100
                // pastes at 105, then 110, then 115.
                object moveValue = (uint)_bufferedVisualElement.CoordinateX + 5u;
                _bufferedVisualElement.VerifyValue(ref moveValue, _bufferedVisualElement.GetProperty("CoordinateX").PropertyValidator);
                _bufferedVisualElement.CoordinateX = Convert.ToUInt16(moveValue);
                moveValue = (uint)_bufferedVisualElement.CoordinateY + 5u;
                _bufferedVisualElement.VerifyValue(ref moveValue, _bufferedVisualElement.GetProperty("CoordinateY").PropertyValidator);
                _bufferedVisualElement.CoordinateY = Convert.ToUInt16(moveValue);
                Model.AddVisualControl(_bufferedVisualElement);
                var selectedVisualElement = ViewModelFactory.CreateViewModel(_bufferedVisualElement);
                // The pasted element is added to the canvas but not selected.
                VisualElements.Add(selectedVisualElement);
            }
        }

        protected void CutElements()
        {
            if (_selectedVisualElement != null)
            {
                // Cut stores a clone as copy does, then removes the element with the same steps as
                // DeleteElements.
                _bufferedVisualElement = (VisualElementModel)_selectedVisualElement.Model.Clone();
                Model.DeleteVisualControl(_selectedVisualElement.Model, _editorHost);
                VisualElements.Remove(_selectedVisualElement);
                SelectedVisualElement = null;
            }
        }

        #endregion
    }
}
