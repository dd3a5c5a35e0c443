/*
 * Keeps the screen editor's list of control view models, its selection, its device buttons and its
 * property panel in step with one screen model, and records undo history for each change. The
 * model's ControlsChanged event is the single path for adds, removes and reorders: delete, paste,
 * drag-in, help labels and z-order moves all change the model, and OnModelControlsChanged then
 * updates VisualControls and the selection and pushes a history command. Any change to
 * SelectedVisualControls rebuilds the property grid item and reports it to the host.
 * OutlineControls mirrors VisualControls in reverse, and every control's ZIndex equals its index
 * in VisualControls.
 */
#nullable enable

using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using GongSolutions.Wpf.DragDrop;

using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic.DeviceButtons;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.CommandArguments;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.GraphicControlsClipboard;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using Jalmenex.LibraryGraphDisplay.UndoRedo;
using IHistoryCommand = Jalmenex.LibraryGraphDisplay.UndoRedo.IHistoryCommand;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Exceptions;
using Jalmenex.LibraryGraphDisplay.Properties;

using static Jalmenex.General.DomainEvents;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
	public sealed class UserScreenEditorViewModel : VisualEditorViewModel
	{
		#region Private Fields

		private BasePropertyGridViewModel? _selectedItem;
		private DeviceButtonsViewModel? _selectedDeviceButton;
		/// <summary>
		/// Rotation shown for the selection; it is only refreshed from a single selected polygon
		/// when the property grid item changes.
		/// </summary>
		private long _selectionRotation;
		private ObservableCollection<ContextMenuItemModel> _contextMenu;

		private readonly VisualEditorModel _model;
		private readonly IGraphicControlsClipboardFacade _graphicControlsClipboardFacade;
		private readonly LibraryDragManager _libraryDragManager;
		private readonly IReadOnlyThemeManager _themeManager;
		private readonly IVariableSelector _variableSelector;
		private readonly ITransitionsRepository _transitionsRepository;
		private readonly IDialogMessageService _dialogMessageService;
		private readonly IHostVariableManager _hostVariableManager;
		private readonly IVisualizationRoot _visualizationRoot;
		private readonly IViewModelFactory _viewModelFactory;
		private readonly IImageRepository _imageRepository;
		private readonly IPasteControlOnScreenService _pasteControlOnScreenService;
		private readonly ILoadImageFromFileService _loadImageFromFileService;
		/// <summary>
		/// Counts pastes since the last copy: CopyControls sets it to 0 and each PasteControls call
		/// adds 1 before reading, so three pastes after one copy pass 1, 2 and 3 in their requests.
		/// </summary>
		private int _pasteSequentialOperationsWithoutCopying = 0;

		#endregion

		#region .ctor

		internal UserScreenEditorViewModel(
			VisualEditorModel model,
			IDropAdapter dropAdapter,
			IHost host,
			IHostProject? hostProject,
			IGraphicControlsClipboardFacade graphicControlsClipboardFacade,
			IReadOnlyThemeManager themeManager,
			IVariableSelector variableSelector,
			ITransitionsRepository transitionsRepository,
			IHostVariableManager hostVariableManager,
			IDialogMessageService dialogMessageService,
			IVisualizationRoot visualizationRoot,
			IViewModelFactory viewModelFactory,
			IImageRepository imageRepository,
			IPasteControlOnScreenService pasteControlOnScreenService,
			ILoadImageFromFileService loadImageFromFileService
		) : base(host, model.Id, hostProject, model)
		{
			_model = model;
			// Subscribed before any view models exist, so every later add, remove or reset on the
			// model goes through OnModelControlsChanged.
			_model.ControlsChanged += OnModelControlsChanged;
			// The drag manager receives this view model, the model and the messenger; drag-in
			// additions reach OnModelControlsChanged through its DraggedVisualControl.
			_libraryDragManager = new LibraryDragManager(this, model, dropAdapter, visualizationRoot, viewModelFactory, Messenger);
			_graphicControlsClipboardFacade = graphicControlsClipboardFacade ?? throw new ArgumentNullException(nameof(graphicControlsClipboardFacade));
			_themeManager = themeManager ?? throw new ArgumentNullException(nameof(themeManager));
			_variableSelector = variableSelector ?? throw new ArgumentNullException(nameof(variableSelector));
			_transitionsRepository = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));
			_hostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));
			_dialogMessageService = dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService));
			_visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
			_viewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
			_imageRepository = imageRepository ?? throw new ArgumentNullException(nameof(imageRepository));
			_pasteControlOnScreenService = pasteControlOnScreenService!;
			_loadImageFromFileService = loadImageFromFileService ?? throw new ArgumentNullException(nameof(loadImageFromFileService));

			DragDropHandler = new ControlViewModelsDropHandler(_model);
			DragEnterCommand = new RelayCommand<DragEventArgs>(_libraryDragManager.NewControlDraggedInFromLibrary);
			DragMoveCommand = new RelayCommand<DragEventArgs>(_libraryDragManager.NewControlDragMoved);
			DragDropCommand = new RelayCommand<DragEventArgs>(_libraryDragManager.NewControlDragCompleted);
			DragLeaveCommand = new RelayCommand(_libraryDragManager.NewControlDragLeft);
			// Delete and Copy can run only while something is selected; Paste only while the
			// clipboard facade reports data.
			DeleteCommand = new RelayCommand(DeleteControls, () => SelectedVisualControls.Count > 0);
			CopyCommand = new RelayCommand(CopyControls, () => SelectedVisualControls.Count > 0);
			PasteCommand = new RelayCommand(PasteControls, () => _graphicControlsClipboardFacade.ContainsData());
			UpdateContextMenuCommand = new RelayCommand(UpdateContextMenu);
			SelectAllCommand = new RelayCommand(SelectAllControls);

			// VisualControls starts in the model's ControlElements order, keeping only
			// VisualControlModel items, and that order is the stacking order.
			VisualControls = new ObservableRangeCollection<VisualControlViewModel>(model.ControlElements.OfType<VisualControlModel>().Select(b => _viewModelFactory.CreateViewModel(b, _model, _visualizationRoot)));
			OutlineControls = new ObservableRangeCollection<VisualControlViewModel>(VisualControls.Reverse());
			// Each change to VisualControls rebuilds OutlineControls in full, reversed, so the
			// topmost control comes first: [A, B, C] gives an outline of [C, B, A].
			VisualControls.CollectionChanged += (s, e) =>
			{
				OutlineControls.Clear();
				OutlineControls.AddRange(VisualControls.Reverse(), NotifyCollectionChangedAction.Add, -1);
			};
			// Sets ZIndex from list position, so A, B, C get 0, 1 and 2.
			UpdateControlsZIndex();
			SelectedVisualControls.CollectionChanged += OnSelectedVisualControlsCollectionChanged;


			// One view model per device button in the model; the help-label handler is attached
			// here and again in UpdateDeviceButtonsViewModels for buttons added later.
			DeviceButtons = new ObservableCollection<DeviceButtonsViewModel>(_model.DeviceButtons.Select(db => new DeviceButtonsViewModel(
				db,
				_dialogMessageService,
				_variableSelector,
				_transitionsRepository,
				_hostProject,
				_visualizationRoot,
				_host.DevicePackageLocation)));

			DeviceButtons.ForEach(vm =>
			{
				vm.AddHelpLabelToScreen += OnDeviceButtonAddHelpLabel;
			});

			// Alignment commands are enabled only when two or more controls are selected
			// (IsMultySelect).
			ControlsAlignLeftCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByLeft), IsMultySelect);
			ControlsAlignMiddleCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByMiddle), IsMultySelect);
			ControlsAlignRightCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByRight), IsMultySelect);
			ControlsAlignTopCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByTop), IsMultySelect);
			ControlsAlignCenterCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByCenter), IsMultySelect);
			ControlsAlignBottomCommand = new RelayCommand(() => AlignControls(AlignmentFunctions.AlignControlsByBottom), IsMultySelect);

			// Z-order moves need a selection and at least two controls; Up is disabled when the
			// last (topmost) control is selected, and Down when the first (bottom) one is.
			MoveSelectedControlsToTopCommand = new RelayCommand(() => MoveSelectedControls(ZIndexFunctions.MoveAllSelectedToTop), () => SelectedVisualControls.Count > 0 && VisualControls.Count > 1);
			MoveSelectedControlsToBottomCommand = new RelayCommand(() => MoveSelectedControls(ZIndexFunctions.MoveAllSelectedToBottom), () => SelectedVisualControls.Count > 0 && VisualControls.Count > 1);
			MoveSelectedControlsUpCommand = new RelayCommand(() => MoveSelectedControls(ZIndexFunctions.MoveAllSelectedUp), () => SelectedVisualControls.Count > 0 && VisualControls.Count > 1 && !SelectedVisualControls.Contains(VisualControls[VisualControls.Count - 1]));
			MoveSelectedControlsDownCommand = new RelayCommand(() => MoveSelectedControls(ZIndexFunctions.MoveAllSelectedDown), () => SelectedVisualControls.Count > 0 && VisualControls.Count > 1 && !SelectedVisualControls.Contains(VisualControls[0]));

			MultiSelectResizeCommand = new RelayCommand<CanvasItemsResizeArguments>(ResizeSelectedControls);
			ChangePointCoordinatesCommand = new RelayCommand<ChangePointCoordinatesArguments>(ChangeLinePointCoordinate);
			RotateCommand = new RelayCommand<CanvasItemsRotateArguments>(RotateControl);

			ControlsManipulationCompletedCommand = new RelayCommand(UpdateSelectedControls);

			// Handlers get the recipient as r, so the lambdas call through r instead of capturing
			// this.
			Messenger.Register<UserScreenEditorViewModel, PropertyVisibilityChangedMessage>(this, (r, m) => r.UpdateModelSelectedElement(m));
			Messenger.Register<UserScreenEditorViewModel, NestedPropertyChanged>(this, (r, m) => r.NotifyOnVizualizationChanged(m.AffectsProgram));
			Messenger.Register<UserScreenEditorViewModel, ScreenRemovedMessage>(this, (r, m) => r.OnScreenRemoved(m));
			_model.PropertyChanged += OnModelPropertyChanged;
		}

		/// <summary>
		/// Mirrors model changes: the names compared are this class's property names, so Width and
		/// Height work only because they match the model's property names.
		/// </summary>
		private void OnModelPropertyChanged(object? sender, PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case nameof(Width):
					Width = _model.Width;
					OnPropertyChanged(nameof(Width));
					break;
				case nameof(Height):
					Height = _model.Height;
					OnPropertyChanged(nameof(Height));
					break;
				case nameof(VisualEditorModel.DeviceButtons):
					UpdateDeviceButtonsViewModels();
					OnPropertyChanged(nameof(DeviceButtons));
					break;
			}
		}

		/// <summary>
		/// Syncs DeviceButtons with the model by IdOnDevice: view models are added for new ids and
		/// dropped for missing ids, and those whose id still exists are kept, not rebuilt. If two
		/// models share an id, only the first gets a view model, because the second finds the first
		/// already in DeviceButtons.
		/// </summary>
		private void UpdateDeviceButtonsViewModels()
		{
			var buttonsFromConfiguration = _model.DeviceButtons.ToList();
			foreach (var deviceButtonModel in buttonsFromConfiguration)
			{
				if (DeviceButtons.All(button => button.DeviceButton.IdOnDevice != deviceButtonModel.IdOnDevice))
				{
					var deviceButtonVM = new DeviceButtonsViewModel(
						deviceButtonModel,
						_dialogMessageService,
						_variableSelector,
						_transitionsRepository,
						_hostProject,
						_visualizationRoot,
						_host.DevicePackageLocation);
					deviceButtonVM.AddHelpLabelToScreen += OnDeviceButtonAddHelpLabel;
					DeviceButtons.Add(deviceButtonVM);
				}
			}

			// The ToList snapshot lets Remove run while the query is still being enumerated.
			foreach (var currentButton in DeviceButtons.ToList().Where(currentButton => buttonsFromConfiguration.All(buttonFromConfiguration => currentButton.DeviceButton.IdOnDevice != buttonFromConfiguration.IdOnDevice)))
			{
				DeviceButtons.Remove(currentButton);
			}
		}

		private void OnScreenRemoved(ScreenRemovedMessage message)
		{
			// Messages for other screens are ignored; for this screen every control is marked
			// inactive.
			if (message.Id == _model.Id)
			{
				VisualControls.ForEach(item => item.IsActive = false);
			}
		}

		/// <summary>
		/// Turns model collection events into view-model updates plus one undo history command. Add
		/// and Remove push a history command first; Reset means either "all removed" or
		/// "reordered". Other actions change nothing here, but ZIndex is renumbered after every
		/// event.
		/// </summary>
		private void OnModelControlsChanged(object? sender, NotifyCollectionChangedEventArgs e)
		{
			_ = e.Action switch
			{
				NotifyCollectionChangedAction.Add => new Func<Unit>(() =>
				{
					// No drag in progress: view models are created here for the new models and
					// become the only selection.
					if (_libraryDragManager.DraggedVisualControl == null)
					{
						var modelsToAdd = e.NewItems.OfType<VisualControlModel>().ToArray();
						var controlsAddedHistoryCommand = new ControlsAddedHistoryCommand(modelsToAdd, _model);
						PushHistoryCommand(controlsAddedHistoryCommand);

						SelectedVisualControls.Clear();

						var addedViewModels = modelsToAdd
							.Select(model => _viewModelFactory.CreateViewModel(model, _model, _visualizationRoot))
							.ToList();

						// Each new view model is paired with its index in the model and inserted
						// in ascending index order, so earlier inserts don't shift later targets.
						// Model [A, X, B, Y] with view models [A, B]: X goes in at 1 to give [A,
						// X, B], then Y at 3 to give [A, X, B, Y].
						var addedTupples = addedViewModels
							.Select(vm => (vm, _model.ControlElements.ToList().IndexOf(vm.Model)))
							.OrderBy(p => p.Item2);

						foreach (var (vm, indexInModel) in addedTupples)
						{
							VisualControls.Insert(indexInModel, vm);
						}

						SelectedVisualControls.AddRange(addedViewModels, NotifyCollectionChangedAction.Add, -1);
					}
					else
					{
						// During a library drag no view model is created here; the drag manager's
						// DraggedVisualControl becomes the only selected control.
						var modelsToAdd = e.NewItems.OfType<VisualControlModel>().ToArray();
						var controlsAddedHistoryCommand = new ControlsAddedHistoryCommand(modelsToAdd, _model);
						PushHistoryCommand(controlsAddedHistoryCommand);

						var draggedControlViewModel = _libraryDragManager.DraggedVisualControl;
						SelectedVisualControls.Clear();
						SelectedVisualControls.Add(draggedControlViewModel);
					}

					return Unit.Instance;
				}).Invoke(),
				NotifyCollectionChangedAction.Remove => new Func<Unit>(() =>
				{
					// Matched by Id, not by reference. The indices are taken while the view models
					// are still in VisualControls, so the history command records where each one
					// sat.
					var modelsToRemove = e.OldItems.OfType<VisualControlModel>().ToArray();
					var vmsToRemove = VisualControls.Where(vm => modelsToRemove.Any(m => m.Id == vm.Model.Id)).ToArray();
					vmsToRemove.ForEach(vm => vm.IsActive = false);
					var controlsRemovedHistoryCommand = new ControlsRemovedHistoryCommand(
						vmsToRemove.Select(vm => new ControlToIndex(vm.Model, VisualControls.IndexOf(vm))),
						_model);
					PushHistoryCommand(controlsRemovedHistoryCommand);
					// The selection is trimmed before the list so that no selected control is left
					// outside VisualControls.
					SelectedVisualControls.RemoveRange(vmsToRemove, NotifyCollectionChangedAction.Remove);
					VisualControls.RemoveRange(vmsToRemove, NotifyCollectionChangedAction.Remove);
					return Unit.Instance;
				}).Invoke(),
				NotifyCollectionChangedAction.Reset => new Func<Unit>(() =>
				{
					// An empty model after Reset is treated as "everything removed", with each
					// control's current index recorded for undo.
					if (!_model.ControlElements.Any())
					{
						var controlsRemovedHistoryCommand = new ControlsRemovedHistoryCommand(
							VisualControls.Select(vm => new ControlToIndex(vm.Model, VisualControls.IndexOf(vm))).ToArray(),
							_model);
						PushHistoryCommand(controlsRemovedHistoryCommand);
						SelectedVisualControls.Clear();
						VisualControls.Clear();
					}
					else
					{
						// Otherwise Reset is taken as a reorder: modelsFrom is the model's new
						// order and modelsTo the current view-model order, and both go into the
						// move history command.
						var modelsFrom = _model.ControlElements.Cast<VisualControlModel>().ToArray();
						var modelsTo = VisualControls.Select(vm => vm.Model).ToArray();

						var controlsMovedHistoryCommand = new ControlsMovedHistoryCommand(modelsFrom, modelsTo, _model);
						PushHistoryCommand(controlsMovedHistoryCommand);

						// The selection is saved as Ids because clearing and refilling
						// VisualControls would otherwise lose it.
						var currentSelection = SelectedVisualControls.Select(c => c.Model.Id).ToArray();

						// Join keeps the outer order (the model's), reusing existing view models;
						// a model with no matching view model gets none, so it drops out of
						// VisualControls.
						var newVms = modelsFrom
							.Join(
								VisualControls,
								model => model.Id,
								viewModel => viewModel.Model.Id,
								(model, viewModel) => viewModel)
							.ToArray();
						VisualControls.Clear();
						VisualControls.AddRange(newVms, NotifyCollectionChangedAction.Add, -1);
						SelectedVisualControls.Clear();
						var newSelectedVms = VisualControls.Where(vm => currentSelection.Any(c => c == vm.Model.Id));
						SelectedVisualControls.AddRange(newSelectedVms, NotifyCollectionChangedAction.Add, -1);
					}
					return Unit.Instance;
				}).Invoke(),
				_ => Unit.Instance,
			};
			UpdateControlsZIndex();
		}
		#endregion

		#region Commands

		public RelayCommand<DragEventArgs> DragEnterCommand { get; }
		public RelayCommand<DragEventArgs> DragDropCommand { get; }
		public RelayCommand<DragEventArgs> DragMoveCommand { get; }
		public ICommand DragLeaveCommand { get; }
		public ICommand DeleteCommand { get; }
		public ICommand CopyCommand { get; }
		public ICommand PasteCommand { get; }
		public ICommand SelectAllCommand { get; }
		public ICommand UpdateContextMenuCommand { get; }
		public ICommand ControlsAlignLeftCommand { get; }
		public ICommand ControlsAlignMiddleCommand { get; }
		public ICommand ControlsAlignRightCommand { get; }
		public ICommand ControlsAlignTopCommand { get; }
		public ICommand ControlsAlignCenterCommand { get; }
		public ICommand ControlsAlignBottomCommand { get; }
		public ICommand MoveSelectedControlsToTopCommand { get; }
		public ICommand MoveSelectedControlsToBottomCommand { get; }
		public ICommand MoveSelectedControlsUpCommand { get; }
		public ICommand MoveSelectedControlsDownCommand { get; }
		public RelayCommand<CanvasItemsResizeArguments> MultiSelectResizeCommand { get; }
		public RelayCommand<ChangePointCoordinatesArguments> ChangePointCoordinatesCommand { get; }
		public RelayCommand<CanvasItemsRotateArguments> RotateCommand { get; }

		#endregion

		#region Properties      

		public IDropTarget DragDropHandler { get; }

		/// <summary>
		/// Each read creates a new view whose DataContext is this view model.
		/// </summary>
		public override ContentControl View => new VisualEditorView
		{
			DataContext = this
		};

		public Color Background => CurrentStyle.ScreenBackgroundColor;
		public ObservableRangeCollection<VisualControlViewModel> OutlineControls { get; }
		public ObservableCollection<DeviceButtonsViewModel> DeviceButtons { get; private set; }

		public ObservableCollection<ContextMenuItemModel> ContextMenu
		{
			get => _contextMenu;
			set
			{
				_contextMenu = value;
				OnPropertyChanged(nameof(ContextMenu));
			}
		}

		public DeviceButtonsViewModel? SelectedDeviceButton
		{
			get => _selectedDeviceButton;
			set
			{
				// Setting the same button again does nothing.
				if (_selectedDeviceButton == value)
				{
					return;
				}
				// Control selection is cleared before the field is assigned. The clear fires
				// OnSelectedVisualControlsCollectionChanged, which sets SelectedDeviceButton to
				// null; at that point the field still holds the old value, so the new button isn't
				// overwritten.
				if (value != null)
				{
					SelectedVisualControls.Clear();
					SetModelSelectedElement(value.DeviceButton);
				}
				_selectedDeviceButton = value;
				OnPropertyChanged(nameof(SelectedDeviceButton));
			}
		}

		public IReadOnlyTheme CurrentStyle => _themeManager.CurrentTheme;

		public long SelectionRotation
		{
			get => _selectionRotation;
			set
			{
				if (_selectionRotation == value)
				{
					return;
				}
				_selectionRotation = value;
				OnPropertyChanged(nameof(SelectionRotation));
			}
		}

		private bool IsMultySelect() => SelectedVisualControls.Count > 1;

		#endregion

		#region Private Methods

		#region Property panel helpers

		/// <summary>
		/// Rebuilds the property grid item for the control and passes it to the host together with
		/// this screen's id.
		/// </summary>
		private void SetModelSelectedElement(IControl control)
		{
			CreateNewSelectedItem(control);
			_host.ElementSelected(_selectedItem!.Id, _selectedItem.Title, _selectedItem, _model.Id);
		}

		/// <summary>
		/// Rebuilds the panel when a property's visibility changes; a control id that isn't on this
		/// screen is ignored.
		/// </summary>
		private void UpdateModelSelectedElement(PropertyVisibilityChangedMessage message)
		{
			var control = _model.ControlElements.FirstOrDefault(c => c.Id == message.ControlId);
			if (control == null)
			{
				return;
			}
			CreateNewSelectedItem(control);
			_host.ElementSelected(_selectedItem!.Id, _selectedItem.Title, _selectedItem, _model.Id);
		}

		/// <summary>
		/// Method for setting property panel when current tab is its own.
		/// Useful in case when there are no selected objects on the current screen.
		/// </summary>
		public override void ResetPropertyPanel()
		{
			// Does nothing when no item is shown; otherwise clears the selection and reports an
			// empty element to the host.
			if (_selectedItem != null)
			{
				SelectedVisualControls.Clear();
				ClearSelectedItem();
			}
		}

		private void NotifyOnVizualizationChanged(bool affectsProgram)
		{
			_host.NotifyOnVisualizationChanges(affectsProgram);
		}

		/// <summary>
		/// Replaces _selectedItem with a new property grid view model wrapped in two decorators,
		/// and detaches and disposes the previous one first.
		/// </summary>
		private void CreateNewSelectedItem(IControl control)
		{
			// While the grid item changes, keeps SelectionDimension in step with the selected
			// controls, and SelectionRotation with the angle of a single selected polygon.
			void OnSelectedItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
			{
				if (SelectedVisualControls.Any())
				{
					SelectionDimension = SelectedVisualControls.GetDimensions();
				}
				if (SelectedVisualControls.Count == 1)
				{
					if (SelectedVisualControls.First() is PolygonViewModel polygonViewModel)
					{
						SelectionRotation = polygonViewModel.RotateAngle;
					}
				}
			}

			if (_selectedItem != null)
			{
				_selectedItem.PropertyChanged -= OnSelectedItemPropertyChanged;
				_selectedItem.Dispose();
			}

			// The last factory argument is false only when the control is a DeviceButtonModel.
			var visualPropertyGridViewModelDecorator = new VisualPropertyGridViewModelDecorator(
				PropertyGridViewModelFactory.CreateViewModel(
					control,
					_host,
					_screenHistoryManager,
					_hostVariableManager,
					control is not DeviceButtonModel),
				(ICustomTypeDescriptor)control,
				_hostProject,
				_loadImageFromFileService);
			_selectedItem = new UserScreenPropertyGridViewModelDecorator(
				visualPropertyGridViewModelDecorator,
				(ICustomTypeDescriptor)control,
				_variableSelector,
				_transitionsRepository,
				_hostProject,
				_visualizationRoot,
				_dialogMessageService);

			_selectedItem.PropertyChanged += OnSelectedItemPropertyChanged;
		}

		private void ClearSelectedItem()
		{
			_selectedItem?.Dispose();
			// An empty selection is reported as Guid.Empty, an empty title and a placeholder
			// object, with this screen's id.
			_host.ElementSelected(Guid.Empty, string.Empty, new object(), _model.Id);
		}

		#endregion

		/// <summary>
		/// ZIndex equals list position, so the first control in VisualControls is at the bottom and
		/// the last one on top.
		/// </summary>
		private void UpdateControlsZIndex()
		{
			for (int i = 0; i < VisualControls.Count; i++)
			{
				VisualControls[i].ZIndex = i;
			}
		}

		/// <summary>
		/// Runs on every change to the selection. Selecting controls always clears the
		/// device-button selection; a single selection is marked and shown in the property panel,
		/// and anything else unmarks all controls and clears the panel.
		/// </summary>
		private void OnSelectedVisualControlsCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
		{
			SelectedDeviceButton = null;

			// If only one control is selected set it in the model
			if (SelectedVisualControls.Count == 1)
			{
				SelectedVisualControls[0].IsSelected = true;
				SetModelSelectedElement(SelectedVisualControls[0].Model);
				return;
			}

			// While IsSelected is reset on every control, any ElementPropertyChangedEvent raised
			// tells the host the visualization changed; the using block keeps that handler
			// registered only for the loop.
			using (RegisterHandler<ElementPropertyChangedEvent>(_ => _host.NotifyOnVisualizationChanges(true)))
			{
				VisualControls.ForEach(c => c.IsSelected = false);
			}

			ClearSelectedItem();
		}

		private void OnDeviceButtonAddHelpLabel(object? _, HelpLabelRequestEventArgs e)
		{
			// The new label goes into the model, so OnModelControlsChanged records the add in
			// history and selects it.
			var newHelpLabel = _model.CreateDeviceButtonHelpLabel(e.Text, e.ButtonTitle);
			_model.AddControl(newHelpLabel);
		}

		#region Commands implementations

		private void DeleteControls()
		{
			// Removing from the model raises Remove events, which update VisualControls and the
			// selection and push history; the final Clear empties whatever is left.
			_model.DeleteControls(SelectedVisualControls.Select(vm => vm.Model));
			SelectedVisualControls.Clear();
		}

		private void CopyControls()
		{
			if (!SelectedVisualControls.Any())
			{
				return;
			}

			// A fresh copy restarts the paste count.
			_pasteSequentialOperationsWithoutCopying = 0;

			try
			{
				// Controls come out in stacking order, not in the order they were selected, and
				// are written with their images and the source screen's id and size.
				var selectedControls = GetSelectedControls();
				var screenResources = GetSelectedControlResources(selectedControls);
				_graphicControlsClipboardFacade.Write(
					selectedControls,
					screenResources,
					new GraphicControlsSourceMetadata(_model.Id, _model.Width, _model.Height));
			}
			catch (InvalidGraphicControlsClipboardFormatException)
			{
				// A format error while writing is shown as an error dialog and not rethrown.
				_dialogMessageService.Show(Resources.InvalidGraphicControlsClipboardFormatError, Resources.JalmenexLogicTitle, MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private IReadOnlyCollection<ControlModel> GetSelectedControls()
		{
			return VisualControls
					.Where(SelectedVisualControls.Contains)
					.Select(vm => vm.Model)
					.ToList();
		}

		/// <summary>
		/// Collects every image hash from the image properties of the copied controls. Distinct
		/// means an image used by several controls is loaded and stored once; each one is loaded
		/// from the repository by hash.
		/// </summary>
		private IReadOnlyCollection<VisualizationResourceData> GetSelectedControlResources(IReadOnlyCollection<ControlModel> selectedControls)
		{
			return selectedControls
				.SelectMany(control => control.Properties.OfType<IImageDataProperty>())
				.SelectMany(prop => prop.GetImageHashes())
				.Distinct()
				.Select(hash => _imageRepository.LoadImageByHash(hash))
				.Select(image => new ImageResourceData(image.ImagePath, image.OriginalSize.Width, image.OriginalSize.Height, image.DataBytes, image.Hash))
				.ToArray();
		}

		private void PasteControls()
		{
			// The count goes up before the read, so it also rises when the clipboard is empty or
			// cannot be read.
			_pasteSequentialOperationsWithoutCopying += 1;
			try
			{
				var copiedControlsData = _graphicControlsClipboardFacade.Read(_visualizationRoot);
				// An empty clipboard payload pastes nothing.
				if (copiedControlsData.Controls.Count == 0)
				{
					return;
				}

				var pasteControlsRequest = new PasteControlsRequest(
					copiedControlsData.Controls,
					copiedControlsData.Resources,
					_model.Id,
					_pasteSequentialOperationsWithoutCopying,
					copiedControlsData.SourceMetadata);
				// The paste service changes the model, so the new controls arrive through
				// OnModelControlsChanged.
				_pasteControlOnScreenService.Paste(pasteControlsRequest, _model);
			}
			catch (InvalidSerializationVersionException exception)
			{
				_dialogMessageService.Show(exception.Message, Resources.JalmenexLogicTitle, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			catch (InvalidGraphicControlsClipboardFormatException)
			{
				_dialogMessageService.Show(Resources.InvalidGraphicControlsClipboardFormatError, Resources.JalmenexLogicTitle, MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		/// <summary>
		/// Rebuilds the menu on each request: Copy, Paste and Delete, then submenus for z-order and
		/// alignment. Each item is enabled by its command's CanExecute, and icon paths are pack
		/// URIs built from the resource names.
		/// </summary>
		private void UpdateContextMenu()
		{
			ContextMenu = new ObservableCollection<ContextMenuItemModel>
			{
				new(Resources.Copy, CopyCommand),
				new(Resources.Paste, PasteCommand),
				new(Resources.Delete, DeleteCommand),
				default,
				new(Resources.BringToFrontCommandsGroup, default,default,
					new ObservableCollection<ContextMenuItemModel>
					{
						new(
							Resources.MoveControlUp,
							MoveSelectedControlsUpCommand,
							$"/Jalmenex.LibraryGraphDisplay;component/Resources/Editor/{nameof(Resources.MoveControlUp_16)}.png"
						),
						new(
							Resources.MoveControlToTop,
							MoveSelectedControlsToTopCommand,
							$"/Jalmenex.LibraryGraphDisplay;component/Resources/Editor/{nameof(Resources.MoveControlToFront_16)}.png"
						)
					}),
				new(Resources.BringToBackCommandsGroup, default,default,
					new ObservableCollection<ContextMenuItemModel>
					{
						new(
							Resources.MoveControlDown,
							MoveSelectedControlsDownCommand,
							$"/Jalmenex.LibraryGraphDisplay;component/Resources/Editor/{nameof(Resources.MoveControlDown_16)}.png"
						),
						new(
							Resources.MoveControlToBottom,
							MoveSelectedControlsToBottomCommand,
							$"/Jalmenex.LibraryGraphDisplay;component/Resources/Editor/{nameof(Resources.MoveControlToBack_16)}.png"
						)
					}),
				default,
				new(Resources.AlignCommandsGroup,default,default,
					new ObservableCollection<ContextMenuItemModel>
					{
						new(
							Resources.ControlsAlignLeft,
							ControlsAlignLeftCommand,
							$"/Jalmenex.LibraryGraphDisplay;component/Resources/Editor/{nameof(Resources.AlignOnLeft_16)}.png"
						),
						new(
							Resources.ControlsAlignMiddle,
							ControlsAlignMiddleCommand,
							$"/Jalmenex.LibraryGraphDisplay;component/Resources/Editor/{nameof(Resources.AlignOnMiddle_16)}.png"
						),
						new(
							Resources.ControlsAlignRight,
							ControlsAlignRightCommand,
							$"/Jalmenex.LibraryGraphDisplay;component/Resources/Editor/{nameof(Resources.AlignOnRight_16)}.png"
						),
						new(
							Resources.ControlsAlignTop,
							ControlsAlignTopCommand,
							$"/Jalmenex.LibraryGraphDisplay;component/Resources/Editor/{nameof(Resources.AlignOnTop_16)}.png"
						),
						new(
							Resources.ControlsAlignCenter,
							ControlsAlignCenterCommand,
							$"/Jalmenex.LibraryGraphDisplay;component/Resources/Editor/{nameof(Resources.AlignOnCenter_16)}.png"
						),
						new(
							Resources.ControlsAlignBottom,
							ControlsAlignBottomCommand,
							$"/Jalmenex.LibraryGraphDisplay;component/Resources/Editor/{nameof(Resources.AlignOnBottom_16)}.png"
						)
					})
			};

		}

		/// <summary>
		/// The selection is replaced by the whole list; the change handler then clears the panel
		/// when more than one control is selected.
		/// </summary>
		private void SelectAllControls()
		{
			SelectedVisualControls.Clear();
			SelectedVisualControls.AddRange(VisualControls, NotifyCollectionChangedAction.Add, -1);
		}

		/// <summary>
		/// The alignment function returns the new selection rectangle; UpdateSelectedControls then
		/// writes the controls' geometry back to the models and notifies the host.
		/// </summary>
		private void AlignControls(Func<IEnumerable<VisualControlViewModel>, Rect> alignmentFunction)
		{
			SelectionDimension = alignmentFunction.Invoke(SelectedVisualControls);
			UpdateSelectedControls();
		}

		/// <summary>
		/// Selected models are captured before the selection is cleared and the model reordered.
		/// Afterwards, the view models whose model is one of those captured, compared by reference,
		/// are selected again.
		/// </summary>
		private void MoveSelectedControls(Action<VisualEditorModel, IEnumerable<VisualControlModel>> moveFromIndexToIndexFunc)
		{
			var selected = SelectedVisualControls.Select(vm => vm.Model).ToList();
			SelectedVisualControls.Clear();
			moveFromIndexToIndexFunc(_model, selected);
			SelectedVisualControls.AddRange(VisualControls.Where(vm => selected.Any(s => s == vm.Model)), NotifyCollectionChangedAction.Add, -1);
		}

		/// <summary>
		/// Scales every selected rectangle by the ratio of the target rectangle to the current
		/// selection bounds: bounds 100×50 dragged to 150×50 give factors 1.5 and 1.0. ResizeHelper
		/// returns the new rectangles in input order, so index i belongs to
		/// SelectedVisualControls[i].
		/// </summary>
		private void ResizeSelectedControls(CanvasItemsResizeArguments args)
		{
			var (rect, origin) = args;
			var preOperationSelectionDimension = SelectedVisualControls.GetDimensions();
			var widthScaleFactor = rect.Width / preOperationSelectionDimension.Width;
			var heightScaleFactor = rect.Height / preOperationSelectionDimension.Height;

			var newDimensions = ResizeHelper.ResizeRects(
				SelectedVisualControls.Select(c => c.Dimension),
				new Size(widthScaleFactor, heightScaleFactor),
				origin,
				rect).ToArray();

			for (int i = 0; i < SelectedVisualControls.Count; i++)
			{
				SelectedVisualControls[i].Resize(newDimensions[i]);
			}
		}

		/// <summary>
		/// Only the first selected control is rotated. The angle is truncated toward zero, so 45.7
		/// becomes 45 and -45.7 becomes -45.
		/// </summary>
		private void RotateControl(CanvasItemsRotateArguments args)
		{
			var selectedControl = SelectedVisualControls.FirstOrDefault();
			if (selectedControl == null)
			{
				return;
			}
			selectedControl.Model.GetProperty("RotateAngle").SetValue(Convert.ToInt64(Math.Truncate(args.Angle)), true, true);
		}

		private void ChangeLinePointCoordinate(ChangePointCoordinatesArguments args)
		{
			// Acts only when exactly one line is selected and arguments are present; the point at
			// PointIndex moves by the given delta.
			if (SelectedVisualControls.Count != 1 || SelectedVisualControls[0] is not LineViewModel line || args == null)
			{
				return;
			}
			line.ChangePointCoordinates(args.CoordinatesDelta.X, args.CoordinatesDelta.Y, args.PointIndex);
		}

		private void PushHistoryCommand(IHistoryCommand command)
		{
			_screenHistoryManager.PushNewCommand(command);
		}
		#endregion

		/// <summary>
		/// Writes the view models' geometry back to the models, reports a change the host is told
		/// doesn't affect the program, and rebuilds the panel for a single selection so it shows
		/// the new values.
		/// </summary>
		private void UpdateSelectedControls()
		{
			UpdateModelsForSelectedControls(SelectedVisualControls);

			_host.NotifyOnVisualizationChanges(false);

			if (SelectedVisualControls.Count == 1)
			{
				ClearSelectedItem();
				SetModelSelectedElement(SelectedVisualControls[0].Model);
			}
		}
		#endregion
	}
}
