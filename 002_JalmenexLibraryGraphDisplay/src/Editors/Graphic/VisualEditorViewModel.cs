#nullable enable

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.General.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.UndoRedo;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
	/// <summary>
	/// Base of the screen editors: the controls on the canvas, the selection, the zoom, the snap
	/// guides and the screen's undo history.
	/// </summary>
	public abstract class VisualEditorViewModel : ObservableRecipient, IVisualEditorViewModel, IGraphicEditor
	{
		protected readonly IHost _host;
		protected readonly IHostProject? _hostProject;
		protected readonly ScreenHistoryManager _screenHistoryManager = new();

		private float _scale = 1;
		private Rect _selectionDimension;

		/// <summary>
		/// The grid shared by all screen editors; the host sets it through the grid command.
		/// </summary>
		public static ScreenGridViewModel ScreenGrid { get; } = new();

		protected VisualEditorViewModel(IHost host, Guid id, IHostProject? hostProject, BaseScreenEditorModel model)
		{
			_host = host ?? throw new ArgumentNullException(nameof(host));
			_hostProject = hostProject;
			Id = id;
			Width = model.Width;
			Height = model.Height;
			_screenHistoryManager.StateChanged += (s, e) =>
				_host.UpdateUndoRedoState(Id, _screenHistoryManager.CanUndo, _screenHistoryManager.CanRedo);
			Messenger.Register<VisualEditorViewModel, ScreenUndoCommandMessage>(this, (r, m) => { if (m.Id == r.Id) r._screenHistoryManager.Undo(); });
			Messenger.Register<VisualEditorViewModel, ScreenRedoCommandMessage>(this, (r, m) => { if (m.Id == r.Id) r._screenHistoryManager.Redo(); });
			// A group style applied to this screen is undone as one step, with the screen background.
			Messenger.Register<VisualEditorViewModel, ScreenBatchPropertyChangedMessage>(this, (r, m) => { if (m.ScreenId == r.Id) r._screenHistoryManager.PushNewCommand(new PropertiesChangedHistoryCommand(
				m.Properties.Zip(m.OldValues, (p, o) => (p, o)).Zip(m.NewValues, (po, n) => (po.p, po.o, n)), model as IGraphicalUserScreen, m.OldBackground, m.NewBackground)); });
		}

		public Guid Id { get; }

		public double Width { get; set; }

		public double Height { get; set; }

		public ObservableRangeCollection<VisualControlViewModel> VisualControls { get; protected set; } = [];

		public ObservableRangeCollection<VisualControlViewModel> SelectedVisualControls { get; protected set; } = [];

		/// <summary>
		/// The snap guides shown while controls are dragged.
		/// </summary>
		public ObservableRangeCollection<Anchor> DragAnchors { get; } = [];

		/// <summary>
		/// The frame around the selected controls.
		/// </summary>
		public Rect SelectionDimension
		{
			get => _selectionDimension;
			set => SetProperty(ref _selectionDimension, value);
		}

		public ICommand? ControlsManipulationCompletedCommand { get; protected set; }

		public abstract ContentControl View { get; }

		object IGraphicEditor.View => View;

		public float Scale => _scale;

		double IGraphicEditor.Scale
		{
			get => _scale;
			set => Zoom((float)value);
		}

		public event EventHandler? SelectionChanged;

		public event EventHandler? ScaleChanged;

		public float Zoom(float value)
		{
			_scale = value;
			OnPropertyChanged(nameof(Scale));
			UpdateCommonValues();
			return _scale;
		}

		public float ZoomIn() => Zoom(_scale * 2);

		public float ZoomOut() => Zoom(_scale / 2);

		public void UpdateCommonValues()
		{
			ScaleChanged?.Invoke(this, EventArgs.Empty);
			_host.UpdateZoomValue(_scale, Id);
		}

		public virtual void ResetPropertyPanel()
		{
		}

		/// <summary>
		/// Writes the position and size that the controls show on the canvas into their models.
		/// </summary>
		protected void UpdateModelsForSelectedControls(IEnumerable<VisualControlViewModel> controls)
		{
			foreach (var control in controls)
			{
				control.UpdateModelSizes();
			}
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		General.IDocument IDocumentContainer.Document => null!;

		void IDocumentContainer.InitializeLibrary(Type typeLibraryDocument)
		{
		}

		IEnumerable<ILibraryGroupDescriptor> IDocumentContainerWithLibraryComponents.GetLibraryGroupDescriptors() => [];
	}
}
