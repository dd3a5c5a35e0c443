/*
 * Applies visualization events to the UI state kept around the editor: the project tree, open
 * document tabs, document selection, titles and undo/redo availability. Handle dispatches each
 * event to a When overload by its runtime type and silently ignores events that have no overload.
 * Tree changes are mirrored into the tree descriptions, and a removed node first has its tabs
 * closed. Selection and title changes update the domain document found by id and are then pushed
 * to the host. Undo and redo flags are forwarded to the document's HistoryService, and several
 * handlers cast the host to IProjectModifier to mark the project modified.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.General;
using VisualizationContext.Messages.Events;

namespace Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2
{
  using CommandProcessor;
  using Jalmenex.ExternalInterfaces;
  using Jalmenex.ExternalInterfaces.Interfaces;
  using Jalmenex.Visualization.ApplicationLayer.ContainersVer2;

  using Editor = Domain.ContainersVer2.Editor;
  using Jalmenex.Visualization.Infrastructure.ContainersVer2;
  using ApplicationLayer;
  using Jalmenex.General.Interfaces;

  internal sealed class VisualizationEventHandler : IEventHandler
  {
    private readonly IVisualizationTree _visualizationTree;
    private readonly VisualizationTranslator _visualizationTranslator;
    private readonly IHostContract _host;
    private readonly IFindDocumentTabService _findDocumentEditorService;
    private readonly Domain.ContainersVer2.Editor.IFindDocumentService _findDocumentService;
    private readonly ApplicationLayer.ContainersVer2.CloseDocumentTabsService _closeDocumentTabsService;

    public VisualizationEventHandler(
      IVisualizationTree visualizationTree,
      ICommandProcessor visualizationModule,
      IFindDocumentTabService findDocumentTabService,
      Domain.ContainersVer2.Editor.IFindDocumentService findDocumentService,
      IHostContract host)
    {
      _visualizationTree = visualizationTree;

      _host = host ?? throw new ArgumentNullException(nameof(host));
      _findDocumentEditorService = findDocumentTabService;
      _findDocumentService = findDocumentService;
      _visualizationTranslator = new VisualizationTranslator(
        visualizationModule);
      // Tab closing uses the same tab finder that the handlers below use for their lookups.
      _closeDocumentTabsService =
        new ApplicationLayer.ContainersVer2.CloseDocumentTabsService(_findDocumentEditorService, host);
    }

    public void Handle(Event @event)
    {
      dynamic ev = @event;

      try
      {
        // An event type with no When overload makes the binder throw, and the empty catch turns
        // that into a no-op.
        When(ev);
      }
      catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
      {
      }
    }

    private void When(TreeNodeAdded @event)
    {
      // Indexes the descriptions returned by GetAllTreeNodeDescriptions by UniqueId. A duplicate
      // id makes ToDictionary throw ArgumentException.
      var descriptions = _visualizationTree.TreeNodeDescriptions
        .GetAllTreeNodeDescriptions()
        .ToDictionary(item => item.UniqueId);

      var parentNode = descriptions.TryGetValue(@event.ParentUniqueId, out var parent) ?
        parent :
        null;

      var nodeDescriptions = _visualizationTranslator.FromVisualizationContext(
        new[] { @event.AddingNode },
        descriptions);

      // A parent id that is not found in the tree places the new nodes at the root level.
      if (parentNode == null)
      {
        _visualizationTree.TreeNodeDescriptions.AddRange(nodeDescriptions);
      }
      else
      {
        parentNode.Children.AddRange(nodeDescriptions);
      }
    }

    private void When(TreeNodeRemoved @event)
    {
      var treeNode = _visualizationTree.TreeNodeDescriptions
        .GetAllTreeNodeDescriptions()
        .FirstOrDefault(item => object.Equals(
          item.UniqueId,
          @event.RemovingTreeNodeUniqueId));

      if (treeNode == null)
        return;

      // Tabs for the node, and for what GetAllTreeNodeDescriptions returns for it, are closed
      // before the node leaves the tree.
      _closeDocumentTabsService.CloseByTreeNodes(
        new[] { treeNode }.GetAllTreeNodeDescriptions());

      // An empty parent id marks a root-level node, which is removed from the top-level list.
      if (object.Equals(@event.ParentUniqueId, Guid.Empty))
      {
        _visualizationTree.TreeNodeDescriptions
          .RemoveAll(item => object.Equals(
            item.UniqueId,
            @event.RemovingTreeNodeUniqueId));

        return;
      }

      var parentNode = _visualizationTree.TreeNodeDescriptions
        .GetAllTreeNodeDescriptions()
        .FirstOrDefault(item => object.Equals(
          item.UniqueId,
          @event.ParentUniqueId));

      // A parent that is no longer in the tree leaves nothing to remove.
      if (parentNode == null)
        return;

      parentNode.Children.RemoveAll(item => object.Equals(
        item.UniqueId,
        @event.RemovingTreeNodeUniqueId));
    }

    private void When(VisualizationModifiedEvent ev)
    {
      ((IProjectModifier)_host).SetModifiedProject();

      // The host must implement IProjectModifier, or the cast above throws InvalidCastException.
      // The user program is refreshed only when the event says it changed.
      if (ev.UserProgramHasBeenChanged)
        _host.UpdateUserProgram();
    }

    private void When(ElementSelectedEvent @event)
    {
      var elementProperty = new Editor.ElementProperty(
        @event.ElementProperty,
        @event.Title,
        @event.ElementUniqueId);

      var document = _findDocumentService.FindByDocumentId(@event.DocumentUniqueId);

      if (document == null)
        return;

      // Storing the selection on the document lets VisualizationItemEditorAdapter.OnActivatedView
      // send it to the host again when the tab is reactivated.
      document.SelectedElementProperty = elementProperty;

      _host.SelectPropertyElement(elementProperty);
    }

    private void When(EditorScaleChangedEvent ev)
    {
      // The tab's client is expected to be an IViewPanel whose main view is an IEditorController,
      // such as the editor adapter; setting ScaleValue there raises ScaleChanged only when the
      // value differs. The lookup result is dereferenced directly, so a tab must exist for the
      // document.
      var editor = _findDocumentEditorService
        .FindByDocumentId(ev.DocumentUniqueId)
        .Client as IViewPanel;

      if (editor?.GetMainView() is IEditorController controller)
        controller.ScaleValue = ev.ScaleValue;
    }

    private void When(TitleChangedEvent @event)
    {
      // ElementId serves as a tree node id, a selected element id and a document id, so one title
      // change can update all three.
      var treeNode = _visualizationTree.FindByUniqueId(@event.ElementId);

      if (treeNode != null)
        treeNode.Text = @event.Title;

      UpdateElementTitleIfSelected(@event.Title, @event.ElementId);
      UpdateDocumentTitleIfOpened(@event.Title, @event.ElementId);
    }

    private void When(AvailabilityOfChangeHistoryToUndoEvent ev)
    {
      var document = _findDocumentService.FindByDocumentId(ev.DocumentUniqueId);

      if (document == null)
        return;

      // Only a concrete HistoryService is updated; a document with another history implementation
      // ignores the flag.
      var service = document.GetHistoryService() as HistoryService;

      if (service == null)
        return;

      if (ev.IsAvailable)
      {
        service.EnableUndo();
      }
      else
      {
        service.DisableUndo();
      }
    }

    private void When(AvailabilityOfChangeHistoryToRedoEvent ev)
    {
      var document = _findDocumentService.FindByDocumentId(ev.DocumentUniqueId);

      if (document == null)
        return;

      // Same lookup as for undo; only a concrete HistoryService receives the redo flag.
      var service = document.GetHistoryService() as HistoryService;

      if (service == null)
        return;

      if (ev.IsAvailable)
      {
        service.EnableRedo();
      }
      else
      {
        service.DisableRedo();
      }
    }

    private void UpdateElementTitleIfSelected(string title, Guid elementId)
    {
      var document = _findDocumentService.FindBySelectedElementId(elementId);

      // Only the document whose selected element has this id is updated, and the property returned
      // by ChangeTitle replaces the stored one.
      if (document != null)
        document.SelectedElementProperty =
          document.SelectedElementProperty.ChangeTitle(title);
    }

    private void UpdateDocumentTitleIfOpened(string title, Guid documentId)
    {
      var document = _findDocumentService.FindByDocumentId(documentId);

      if (document == null)
        return;

      document.Title = title;

      // Once the document is found, its tab is required, and a missing tab throws with the title
      // and the id in the message.
      NUIDocument editor = _findDocumentEditorService
        .FindByDocumentId(documentId) ??
          throw new ArgumentNullException($"{nameof(editor)} {title}, {documentId}");

      // The host is told the screen's new name for this tab, and the project is then marked
      // modified.
      _host.OnNameScreenChanged(title, editor);

      ((IProjectModifier)_host).SetModifiedProject();
    }
  }
}
