/*
 * Handles the visualization commands that reach this processor in a chain of command processors.
 * HandleCommand picks a When overload by the command's runtime type, and a command with no
 * overload is rethrown as UnhandledCommandException. WithLogicCommandHandler builds the handler
 * with a library factory tied to the host's library browser, and puts the host's logic command
 * processor next in the chain. Opening a screen editor either activates an existing tab for the
 * tree node or wraps the editor in a VisualizationItemEditorAdapter inside a new host container.
 * Drop data is resolved to a clone of the first cloneable library master.
 */
using System;
using System.Linq;

using Nevron.Diagram;
using ProgramRelayFbd.Messages.Commands;

using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.ApplicationLayer.ContainersVer2;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.ContainersVer2.Editor;
using Jalmenex.Visualization.Factories;
using Jalmenex.Visualization.Infrastructure.ContainersVer2;
using Jalmenex.Visualization.Domain.ContainersVer2;

namespace Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2
{
  using CommandProcessor;
  using Jalmenex.ExternalInterfaces;
  using ProgramRelayFbd.Messages.CommandResults;
  using Jalmenex.General.Interfaces;

  internal sealed class VisualizationCommandHandler : BaseCommandProcessor
  {
    private readonly IVisualizationTree _visualizationTree;
    private readonly IHostContract _host;
    private readonly IFindDocumentTabService _findDocumentEditorService;
    private readonly ICommandProcessor _visualizationModule;
    private readonly Jalmenex.General.Interfaces.ILibraryFactory _libraryFactory;

    private VisualizationCommandHandler(
      IVisualizationTree visualizationTree,
      ICommandProcessor visualizationModule,
      Jalmenex.General.Interfaces.ILibraryFactory libraryFactory,
      IHostContract host,
      IFindDocumentTabService findDocumentEditorService = null,
      BaseCommandProcessor nextProcessor = null
      ) : base(nextProcessor)
    {
      _visualizationTree = visualizationTree ??
        throw new ArgumentNullException(nameof(visualizationTree));
      _host = host;
      // When no finder is supplied, tab lookups go through a FindDocumentTabService over the same
      // host.
      _findDocumentEditorService = findDocumentEditorService ?? 
        new ApplicationLayer.ContainersVer2.FindDocumentTabService(host);
      _visualizationModule = visualizationModule;
      _libraryFactory = libraryFactory;
    }

    internal static VisualizationCommandHandler WithLogicCommandHandler(
      IVisualizationTree visualizationTree,
      ICommandProcessor visualizationContext,
      IHostContract host,
      IFindDocumentTabService findDocumentEditorService = null
      )
    {
      // When the host is not an ILibraryController, the tab service gets a null library browser.
      // The host itself must be non-null, because CreateLogicCommandProcessor is called on it
      // below.
      var libraryFactory = new ModuleVisualLibraryFactory(
        new AddLibraryComponentTabService((host as ILibraryController)?.LibraryBrowser));

      return new VisualizationCommandHandler(
        visualizationTree,
        visualizationContext,
        libraryFactory,
        host,
        findDocumentEditorService,
        host.CreateLogicCommandProcessor(visualizationContext));
    }

    protected override CommandResult HandleCommand(Command command)
    {
      // Dynamic dispatch binds at run time to the When overload that matches the command's
      // concrete type. If none matches, the binder throws RuntimeBinderException, which is turned
      // into UnhandledCommandException below.
      dynamic commandObj = command;

      try
      {
        return When(commandObj);
      }
      catch (Microsoft.CSharp.RuntimeBinder.RuntimeBinderException)
      {
        throw new UnhandledCommandException(command);
      }
    }

    private CommandResult When(ShowScreenEditorCommand command)
    {
      // The editor must be a WPF element because it becomes the Child of the adapter, which is an
      // ElementHost.
      if (!(command.Editor is System.Windows.UIElement))
        throw new InvalidOperationException();

      var tab = _findDocumentEditorService.FindByTreeNode(command.TreeNodeUniqueId);

      // An open tab for the same tree node is brought forward instead of opening a second one.
      if (tab != null)
      {
        _host.ActivateContainer(tab);

        return SuccessfulResult.Instance;
      }

      var treeNode = _visualizationTree.FindByUniqueId(command.TreeNodeUniqueId) ??
        throw new InvalidOperationException();

      // The document gets a HistoryService bound to the module and to the document id, and it
      // takes the tree node's text as its title.
      var adapter = new VisualizationItemEditorAdapter(
        treeNode.UniqueId,
        new Document(
          command.DocumentUniqueId,
          new ApplicationLayer.ContainersVer2.HistoryService(
            _visualizationModule,
            command.DocumentUniqueId),
          treeNode.Text),
        _visualizationModule,
        _libraryFactory,
        _host)
      {
        Child = (System.Windows.UIElement)command.Editor,
        Dock = System.Windows.Forms.DockStyle.Fill,
        ScaleValue = command.ScaleValue
      };

      var viewTab = new SimpleEditorScreenView(
        new Presenters.ModuleScreenEditorPresenter(adapter, _host))
      {
        Dock = System.Windows.Forms.DockStyle.Fill
      };

      viewTab.Initialize();

      _host.AddContainer(viewTab, adapter.Document.Title);

      return SuccessfulResult.Instance;
    }

    private CommandResult When(GetRealObjectFromDropDataCommand command)
    {
      // Only Nevron library drag data is handled. Any other payload yields an error result rather
      // than an exception.
      if (!(command.Data is NLibraryDataObject data))
        return new ErrorResult(new NotSupportedException());

      // Takes the Tag of the first master whose Tag implements ICloneable; masters with other tags
      // are skipped.
      var real = data.Masters
        .Select(item => item.Tag)
        .OfType<System.ICloneable>()
        .FirstOrDefault();

      if (real == null)
        return new ErrorResult(new NotImplementInterfaceException<System.ICloneable>());

      // The result carries what Clone returns, not the Tag object itself.
      return new GetRealObjectFromDropDataResult(real.Clone());
    }
  }
}
