/*
 * Hosts a WPF screen editor inside a WinForms ElementHost and exposes it to the host application
 * through several view interfaces. Zoom, grid and library requests are sent as commands to the
 * visualization module. Each local change happens only after ThrowIfCommandExecutedWithException
 * passes, so a failed command leaves the adapter's scale and the host's grid settings unchanged.
 * The domain Document holds the selection, which the adapter reports as its selected elements and
 * sends to the host again when the view is activated.
 */
namespace Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2
{
  using System.Collections.Generic;
  using System;
  using System.Windows.Forms.Integration;
  using CommandProcessor;

  using Jalmenex.ExternalInterfaces.Interfaces;
  using Jalmenex.General.Interfaces;
  using Document = Domain.ContainersVer2.Editor.Document;
  using Jalmenex.Visualization.Domain.ContainersVer2;
  using Jalmenex.Visualization.Infrastructure.ContainersVer2;
  using Jalmenex.Visualization.ApplicationLayer.ContainersVer2;
  using Jalmenex.ExternalInterfaces;
  using Jalmenex.Visualization.Domain.ContainersVer2.Editor;
  using Jalmenex.General;

  internal sealed class VisualizationItemEditorAdapter : ElementHost,
    IVisualizationItemView,
    IDocumentContainer,
    IEditorController,
    IDocumentContainerWithLibraryComponents,
    IActivatedView,
    IGridOwnerView
  {
    private readonly ICommandProcessor _visualizationModule;
    private readonly ILibraryFactory _libraryFactory;
    private readonly IHostContract _host;
    private readonly Document _editorDocument;
    private float _scaleValue;

    public Guid TreeNodeUniqueId { get; }

    public VisualizationItemEditorAdapter(
      Guid treeNodeUniqueId, Document document,
      ICommandProcessor visualizationModule, ILibraryFactory libraryFactory,
      IHostContract host)
    {
      TreeNodeUniqueId = treeNodeUniqueId;
      _editorDocument = document;
      _visualizationModule = visualizationModule ?? 
        throw new ArgumentNullException(nameof(visualizationModule));
      _libraryFactory = libraryFactory;
      _host = host;
    }

    /// <summary>
    /// Exposes the domain document; its UniqueId addresses the scale and library commands sent to
    /// the module.
    /// </summary>
    public IDocument Document => _editorDocument;

    /// <summary>
    /// Delegates to the library factory, passing this adapter as the container to fill.
    /// </summary>
    public void InitializeLibrary(Type typeLibraryDocument) =>
      _libraryFactory.InitializeLibrary(this, typeLibraryDocument);

    /// <summary>
    /// Asks the module for this document's library components and translates the returned group
    /// descriptors. A failed command throws instead of producing an empty sequence.
    /// </summary>
    public IEnumerable<ILibraryGroupDescriptor> GetLibraryGroupDescriptors() =>
      VisualizationTranslator.FromVisualizationContext(
        _visualizationModule
          .Handle(new VisualizationContext.Messages.Commands.GetLibraryComponentsCommand(Document.UniqueId))
          .ThrowIfCommandExecutedWithException()
          .As<VisualizationContext.Messages.CommandResults.GetLibraryComponentsResult>()
          .LibraryGroupDescriptors);

    public event EventHandler ScaleChanged;

    public event EventHandler SelectionChanged;

    public event EventHandler DocumentModified;

    float IVisualizationItemView.Scale => ScaleValue;

    /// <summary>
    /// Yields zero or one element: the document's current selected element property, if there is
    /// one.
    /// </summary>
    public IEnumerable<ISelectableElement> GetSelectedElements()
    {
      if (_editorDocument.SelectedElementProperty != null)
        yield return _editorDocument.SelectedElementProperty;
    }

    public float ScaleValue
    {
      get => _scaleValue;
      set
      {
        // A value equal to the current one is ignored and raises no ScaleChanged. For example,
        // 1.0 to 1.0 keeps 1.0, while 1.0 to 1.05 is applied.
        if (ScaleValue.Equals(value))
          return;

        _scaleValue = value;
        ScaleChanged?.Invoke(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// The module is told first, and ScaleValue is set only if the command succeeded. The method
    /// returns true whenever it does not throw.
    /// </summary>
    public bool Zoom(float scaleValue)
    {
      _visualizationModule
        .Handle(
          new VisualizationContext.Messages.Commands.SetEditorScaleCommand(
            scaleValue,
            Document.UniqueId))
        .ThrowIfCommandExecutedWithException();

      ScaleValue = scaleValue;

      return true;
    }

    public bool ZoomOut()
    {
      // One step is 0.1. For example, 1.0 becomes 0.9. A step below 0.2, the editor's smallest
      // preset scale, is refused (0.15 leaves room for the rounding of repeated steps).
      var newScaleValue = this.ScaleValue - 0.1f;

      if (newScaleValue < 0.15f)
        return false;

      _visualizationModule
        .Handle(
          new VisualizationContext.Messages.Commands.SetEditorScaleCommand(
            newScaleValue,
            Document.UniqueId))
        .ThrowIfCommandExecutedWithException();

      ScaleValue = newScaleValue;

      return true;
    }

    public bool ZoomIn()
    {
      // No upper bound is applied, so 1.0 becomes 1.1 and each further call adds another 0.1.
      var newScaleValue = this.ScaleValue + 0.1f;

      _visualizationModule
        .Handle(
          new VisualizationContext.Messages.Commands.SetEditorScaleCommand(
            newScaleValue,
            Document.UniqueId))
        .ThrowIfCommandExecutedWithException();

      ScaleValue = newScaleValue;
      
      return true;
    }

    public void ChangeGridVisibility(bool isGridVisible)
    {
      // The command carries both grid settings, so changing visibility resends the current step
      // read from the presenter's shared GridSettingsViewModel.
      var movingStep = Jalmenex.Visualization.Presenters.ModuleScreenEditorPresenter
        .GridSettingsViewModel
        .GridStep;

      _visualizationModule
        .Handle(
        new VisualizationContext.Messages.Commands.UpdateGridSettingsCommand(
          movingStep,
          isGridVisible))
        .ThrowIfCommandExecutedWithException();

      // The host's grid settings are updated only after the module has accepted the new ones.
      _host.UpdateScreenGridSettings(isGridVisible, movingStep);
    }

    public void ChangeGridStep(int newGridStep)
    {
      // Likewise, a step change keeps the current visibility read from the same shared view model.
      var isGridVisible = Jalmenex.Visualization.Presenters.ModuleScreenEditorPresenter
        .GridSettingsViewModel
        .IsGridEnabled;

      _visualizationModule
        .Handle(
        new VisualizationContext.Messages.Commands.UpdateGridSettingsCommand(
          newGridStep,
          isGridVisible))
        .ThrowIfCommandExecutedWithException();

      _host.UpdateScreenGridSettings(isGridVisible, newGridStep);
    }

    public void OnActivatedView()
    {
      // Sends the stored selection to the host again when the tab becomes active, so the host's
      // selected property element follows the active editor.
      if (_editorDocument.SelectedElementProperty != null)
        _host.SelectPropertyElement(_editorDocument.SelectedElementProperty);
    }

    public void OnDeactivatedView()
    {
    }
  }
}
