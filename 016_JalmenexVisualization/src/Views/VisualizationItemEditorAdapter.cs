/*
 * Hosts an editor document in a Windows Forms control and routes editor operations to a command
 * processor, keyed by the document's UniqueId. Scale changes are sent as SetEditorScaleCommand,
 * and the local ScaleValue is stored and ScaleChanged raised only after the command returns
 * without an exception. Library component groups are fetched with GetLibraryComponentsCommand and
 * translated for the library UI. On activation, the document's selected property element is passed
 * to the host.
 */
using System;
using System.Collections.Generic;
using CommandProcessor;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.General.ValueObjects.Integration;
using Jalmenex.Visualization.ApplicationLayer.ContainersVer2;
using Jalmenex.Visualization.Domain.ContainersVer2.Editor;
using Jalmenex.Visualization.Domain.Tree;
using Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages.CommandResults;
using Jalmenex.General;

namespace Jalmenex.Visualization.Views
{
	internal sealed class VisualizationItemEditorAdapter : System.Windows.Forms.Integration.ElementHost,
		IVisualizationItemView, IDocumentContainer, IEditorController, IDocumentContainerWithLibraryComponents,
		IActivatedView
	{
		/// <summary>
		/// Additive step shared by ZoomIn and ZoomOut, so 1.0 becomes 1.1 or 0.9.
		/// </summary>
		private const float SCALE_STEP = 0.1f;

		private readonly ICommandProcessor _visualizationModule;
		private readonly ILibraryFactory _libraryFactory;
		private readonly IHostContract _host;
		private readonly ComponentsLibraryTranslator _translator;
		private readonly Document _editorDocument;
		private float _scaleValue;

		public Guid TreeNodeUniqueId { get; }

		public VisualizationItemEditorAdapter(Guid treeNodeUniqueId, Document document,
			ICommandProcessor visualizationModule, ILibraryFactory libraryFactory, IHostContract host)
		{
			TreeNodeUniqueId = treeNodeUniqueId;
			_editorDocument = document;
			// Only the processor is null-checked; the other arguments are stored as given.
			_visualizationModule =
				visualizationModule ?? throw new ArgumentNullException(nameof(visualizationModule));
			_libraryFactory = libraryFactory;
			_host = host;
			_translator = new ComponentsLibraryTranslator();
		}

		#region Implementation of IDocumentContainer

		public IDocument Document => _editorDocument;

		public void InitializeLibrary(Type typeLibraryDocument)
		{
			// Passes this adapter so the factory receives the container whose library it sets up.
			_libraryFactory.InitializeLibrary(this, typeLibraryDocument);
		}

		#endregion // Implementation of IDocumentContainer

		#region Implementation of IDocumentContainerWithLibraryComponents

		public IEnumerable<ILibraryGroupDescriptor> GetLibraryGroupDescriptors()
		{
			// A command that ran with an exception is rethrown here, before the result is read as
			// GetLibraryComponentsResult.
			var result = _visualizationModule
				.Handle(new GetLibraryComponentsCommand(Document.UniqueId))
				.ThrowIfCommandExecutedWithException()
				.As<GetLibraryComponentsResult>();
			return _translator.From(result.LibraryGroupDescriptors);
		}

		#endregion // Implementation of IDocumentContainerWithLibraryComponents

		#region Implementation of IEditorController

		public event EventHandler ScaleChanged;
		public event EventHandler SelectionChanged;
		public event EventHandler DocumentModified;

		public float ScaleValue
		{
			get => _scaleValue;
			set
			{
				// Differences under 0.01 are ignored without an event, so 1.0 set to 1.005 stays
				// 1.0. The field starts at 0, so the first zoom to 1.0 does raise ScaleChanged.
				if (Math.Abs(ScaleValue - value) < 0.01) return;
				_scaleValue = value;
				ScaleChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		public bool Zoom(float scaleValue)
		{
			// The command runs first, so if it throws, ScaleValue keeps its old value and no event
			// is raised.
			_visualizationModule
				.Handle(new SetEditorScaleCommand(scaleValue, Document.UniqueId))
				.ThrowIfCommandExecutedWithException();
			ScaleValue = scaleValue;
			return true;
		}

		public bool ZoomOut()
		{
			// The step is relative to the last stored ScaleValue. For example, 1.0 becomes 0.9,
			// and a step below 0.2, the editor's smallest preset scale, is refused (0.15 leaves
			// room for the rounding of repeated steps).
			var scaleValue = ScaleValue - SCALE_STEP;
			if (scaleValue < 0.15f) return false;
			_visualizationModule
				.Handle(new SetEditorScaleCommand(scaleValue, Document.UniqueId))
				.ThrowIfCommandExecutedWithException();
			ScaleValue = scaleValue;
			return true;
		}

		public bool ZoomIn()
		{
			// No upper limit is checked here; 1.0 becomes 1.1.
			var scaleValue = ScaleValue + SCALE_STEP;
			_visualizationModule
				.Handle(new SetEditorScaleCommand(scaleValue, Document.UniqueId))
				.ThrowIfCommandExecutedWithException();
			ScaleValue = scaleValue;
			return true;
		}

		public IEnumerable<ISelectableElement> GetSelectedElements()
		{
			throw new NotSupportedException();
		}

		public void OnActivatedView()
		{
			// When no property element is selected, nothing is sent to the host.
			if (_editorDocument.SelectedElementProperty != null)
			{
				_host.SelectPropertyElement(_editorDocument.SelectedElementProperty);
			}
		}

		public void OnDeactivatedView()
		{
		}

		#endregion // Implementation of IEditorController
	}
}
