#nullable enable

using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
	/// <summary>
	/// A control dragged in from the library: while the drag lasts its view model stands on the
	/// canvas under the mouse, and on the drop its model is added to the screen.
	/// </summary>
	internal sealed class LibraryDragManager
	{
		private readonly VisualEditorViewModel _editor;
		private readonly VisualEditorModel _model;
		private readonly IDropAdapter _dropAdapter;
		private readonly IVisualizationRoot _visualizationRoot;
		private readonly IViewModelFactory _viewModelFactory;

		public LibraryDragManager(VisualEditorViewModel editor, VisualEditorModel model, IDropAdapter dropAdapter,
			IVisualizationRoot visualizationRoot, IViewModelFactory viewModelFactory, IMessenger messenger)
		{
			_editor = editor ?? throw new ArgumentNullException(nameof(editor));
			_model = model ?? throw new ArgumentNullException(nameof(model));
			_dropAdapter = dropAdapter ?? throw new ArgumentNullException(nameof(dropAdapter));
			_visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
			_viewModelFactory = viewModelFactory ?? throw new ArgumentNullException(nameof(viewModelFactory));
		}

		/// <summary>
		/// The view model of the control being dragged in; null when no drag from the library runs.
		/// </summary>
		public VisualControlViewModel? DraggedVisualControl { get; private set; }

		public void NewControlDraggedInFromLibrary(DragEventArgs e)
		{
			if (DraggedVisualControl != null || !e.Data.GetDataPresent(_dropAdapter.FormatData))
			{
				return;
			}
			if (_dropAdapter.GetRealObject(e.Data.GetData(_dropAdapter.FormatData)) is not ICloneable prototype
				|| prototype.Clone() is not VisualControlModel control)
			{
				return;
			}
			DraggedVisualControl = _viewModelFactory.CreateViewModel(control, _model, _visualizationRoot);
			MoveToMouse(e);
			_editor.VisualControls.Add(DraggedVisualControl);
		}

		public void NewControlDragMoved(DragEventArgs e)
		{
			if (DraggedVisualControl != null)
			{
				MoveToMouse(e);
			}
		}

		public void NewControlDragCompleted(DragEventArgs e)
		{
			if (DraggedVisualControl == null)
			{
				return;
			}
			MoveToMouse(e);
			DraggedVisualControl.UpdateModelSizes();
			_model.AddControl(DraggedVisualControl.Model);
			DraggedVisualControl = null;
		}

		public void NewControlDragLeft()
		{
			if (DraggedVisualControl == null)
			{
				return;
			}
			_editor.VisualControls.Remove(DraggedVisualControl);
			DraggedVisualControl = null;
		}

		/// <summary>
		/// The control's centre follows the mouse, kept inside the screen.
		/// </summary>
		private void MoveToMouse(DragEventArgs e)
		{
			var position = e.GetPosition(e.Source as IInputElement);
			var control = DraggedVisualControl!;
			control.CoordinateX = Math.Max(0, Math.Min(position.X - control.Width / 2, _editor.Width - control.Width));
			control.CoordinateY = Math.Max(0, Math.Min(position.Y - control.Height / 2, _editor.Height - control.Height));
		}
	}
}
