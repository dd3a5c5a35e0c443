/*
 * Bridges the visualization library to its host. Calls arriving through the implemented interfaces
 * are either published as events on the event aggregator or sent as commands to the command
 * processor, and command results are mapped back to visualization types. Messenger messages
 * registered in the constructor turn renames and content edits into title-change and modification
 * events. Only events pass through PublishEvent and the freeze flag, so command-processor calls
 * still run while publishing is frozen.
 */
namespace Jalmenex.LibraryGraphDisplay;

using Jalmenex.DomainTemplates.Extensions;
using Jalmenex.DomainTemplates.Templates.WPF.Controls;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.ServiceInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.ExternalVariables.VariablesWindow;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Tree;
using Jalmenex.LibraryGraphDisplay.Tree.Simulator;
using Jalmenex.LibraryGraphDisplay.VisualTree;
using Jalmenex.LibraryGraphDisplay.VisualTree.Controls.Page;
using Jalmenex.ProgramAccess.PackageContents;
using TemplateInitializator;
using CommunityToolkit.Mvvm.Messaging;
using CommandProcessor;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.LibraryGraphDisplay.Simulation;
using ProgramRelayFbd;
using ProgramRelayFbd.Messages.Events;
using ProgramRelayFbd.Messages.Commands;
using ProgramRelayFbd.Messages.Commands.Simulator;
using PublishOperationStart = ProgramRelayFbd.Messages.Commands.PublishOperationStart;
using System.Drawing;
using Contract  = ProgramRelayFbd.Messages;
using Jalmenex.LibraryGraphDisplay.Criteria;
using ProgramRelayFbd.Messages.CommandResults;
using Jalmenex.GraphicInterfaces.Placeholders;
using User;
using ProgramRelayFbd.Messages.Wrappers.Converters;
using Jalmenex.BinaryVisualizationFormat.FormatConversion;
using ErrorResult = CommandProcessor.ErrorResult;
using VisualizationContext.Messages.Events;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages;
using Jalmenex.LibraryGraphDisplay.Tree.Commands;
using Jalmenex.DeviceContainers.Messages.Tree;
using Jalmenex.LibraryGraphDisplay.Classes;

internal class VisualizationHost : IHost, IHostTreeManager, IHostVariableManager, IEditorHost, IHostProject, IHostSimulation
{
    private readonly IEventAggregator _eventAggregator;
    private readonly ICommandProcessor _commandProcessor;
    /// <summary>
    /// Set by FreezeEventPublishing and cleared by UnfreezeEventPublishing. While it is true,
    /// PublishEvent drops events instead of queuing them. It is a flag, not a counter, so one
    /// unfreeze ends any number of nested freezes.
    /// </summary>
    private bool _isFreezed;

    public string DevicePackageLocation { get; }

    public VisualizationHost(IEventAggregator eventAggregator, ICommandProcessor commandProcessor, IMessenger messenger, string devicePackageLocation)
    {
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _commandProcessor = commandProcessor ?? throw new ArgumentNullException(nameof(commandProcessor));
        
        // Handlers call through the recipient argument r instead of capturing this. Renames
        // publish a title change, while the content messages below only mark the visualization as
        // modified.
        messenger.Register<VisualizationHost, ControlUserNameChangedMessage>(this, (r,m) => r.OnControlNameChanged(m));
        messenger.Register<VisualizationHost, ScreenNameChangeMessage>(this, (r,m) => r.OnScreenNameChanged(m));
        messenger.Register<VisualizationHost, GroupNameChangeMessage>(this, (r,m) => r.OnGroupNameChanged(m));
        messenger.Register<VisualizationHost, PointCollectionChangedMessage>(this, (r,m) => r.NotifyOnVisualizationChanges());
        messenger.Register<VisualizationHost, DynamicStringCollectionChangedMessage>(this, (r,m) => r.NotifyOnVisualizationChanges());
        messenger.Register<VisualizationHost, TextChangedMessage>(this, (r,m) => r.NotifyOnVisualizationChanges());
        messenger.Register<VisualizationHost, MenuElementsCollectionChangedMessage>(this, (r,m) => r.NotifyOnVisualizationChanges());
        messenger.Register<VisualizationHost, ParameterCollectionChangedMessage>(this, (r,m) => r.NotifyOnVisualizationChanges());
        messenger.Register<VisualizationHost, BackgroundWorkModeChangedMessage>(this, (r,m) => r.NotifyOnVisualizationChanges());
        messenger.Register<VisualizationHost, PollingParametersChangedMessage>(this, (r,m) => r.NotifyOnVisualizationChanges());
        // Эти методы сообщений не входят в группу изменений требующих сохранения т.к. это поля, которые сохраняются для стиля
        // элемента и влияют только на его отображение. 
        messenger.Register<VisualizationHost, FocusBorderThicknessChangedMessage>(this, (r,m) => r.NotifyOnVisualizationChanges(false));
        messenger.Register<VisualizationHost, FocusBorderColorChangedMessage>(this, (r,m) => r.NotifyOnVisualizationChanges(false));
        // не входит в группу изменений требующих сохранения т.к. это превью экрана не имеет никакого значения.
        messenger.Register<VisualizationHost, TreeNodeDescriptionChangedMessage>(this, (r,m) => r.NotifyOnVisualizationChanges(false)); 

        this.DevicePackageLocation = devicePackageLocation;
    }

    #region IHostTreeManager

    public void AddChildToNode(ITreeNode nodeToAdd, Guid parentNode, Jalmenex.LibraryGraphDisplay.Tree.Commands.ITreeCommandsRepository repo)
    {
        // The inner tree node is converted with the command repository before it is published as
        // added under parentNode.
        var node = InnerTreeToContextTreeConverter.ConvertNode(nodeToAdd, repo);
        PublishEvent(new TreeNodeAdded(node, parentNode));
    }
    public void RemoveChildFromNode(ITreeNode childNode, Guid parentNode)
    {
        PublishEvent(TreeNodeRemoved.FromParent(childNode.Id, parentNode));
    }
    public void MoveNode(ITreeNode nodeToMove, Guid targetParent, int position)
    {
        // Moves go to the command processor instead of through PublishEvent, so freezing does not
        // suppress them. The command result is ignored.
        _commandProcessor.Handle(new MoveTreeNodeCommand(nodeToMove.Id, targetParent, position));
    }

    public void VariableReferncesRestored(VariableReferencesData data)
    {
        // The four lists in data are read in parallel by index: variable i links to
        // TargetUniqueIds[i] at PathsToTargets[i], with a direction taken from IsReadOnly[i]. The
        // other lists must therefore be at least as long as VariableUniqueIds. Select is lazy, so
        // this indexing runs only when the event's consumer enumerates the links.
        var result = data.VariableUniqueIds.Select((variableId, index) => new VariableLink(variableId, data.TargetUniqueIds[index], new TargetPath(data.PathsToTargets[index]), data.IsReadOnly[index] ? VariableBindingDirection.TwoWay: VariableBindingDirection.OneWay));
        PublishEvent(new VariableLinksDeserializedEvent(result));
    }
    public void VariableReferenceAddedToProperty(Guid variable, Guid property, string pathToProperty, bool isReadOnly)
    {
        PublishEvent(new VariableLinkedEvent(variable, property, new TargetPath(pathToProperty), isReadOnly ? VariableBindingDirection.TwoWay: VariableBindingDirection.OneWay));
    }
    public void VariableReferenceBindingTypeChanged(Guid variableId, Guid propertyId, bool isReadOnly)
    {
        PublishEvent(new VariableReferenceActionChangedEvent(variableId, isReadOnly ? VariableBindingDirection.TwoWay: VariableBindingDirection.OneWay, propertyId));
    }
    public void VariableReferenceRemovedFromProperty(Guid variable, Guid property)
    {
        PublishEvent(new VariableUnlinkedEvent(variable, property));
    }

    #endregion // IHostTreeManager

    #region IEditorHost

    public void OpenEditor(object editor, double scaleValue, Guid treeNode, Guid screen)
    {
        // The scale is narrowed to float for the command. An ErrorResult is turned back into its
        // exception so the caller sees the failure, and any other result is ignored.
        var result = _commandProcessor.Handle(new ShowScreenEditorCommand(editor, screen, treeNode, (float)scaleValue));
        if(result is ErrorResult error)
        {
            throw error.Exception;
        }
    }

    #endregion

    #region IVisualizationHost

    public void ElementSelected(Guid id, string title, object element, Guid editor)
    {
        this.PublishEvent(new ElementSelectedEvent(id, title, element, editor));
        
    }

    public void UpdateZoomValue(double scale, Guid screen)
    {
        this.PublishEvent(new EditorScaleChangedEvent((float)scale, screen));
    }

    public void PathToPropertyChanged(Guid property, string newPath)
    {
        this.PublishEvent(new ElementPropertyPathChangedEvent(property, new TargetPath(newPath)));
    }

    #endregion

    /// <summary>
    /// Screen and group renames publish a title change for the renamed id and also raise
    /// VisualizationModifiedEvent with affectsProgram left true.
    /// </summary>
    private void OnScreenNameChanged(ScreenNameChangeMessage message)
    {
        this.PublishEvent(new TitleChangedEvent(message.Id, message.Name));
        this.NotifyOnVisualizationChanges();
    }
    
    private void OnGroupNameChanged(GroupNameChangeMessage message)
    {
        this.PublishEvent(new TitleChangedEvent(message.Id, message.Name));
        this.NotifyOnVisualizationChanges();
    }

    /// <summary>
    /// Control renames only publish the title change; unlike screen and group renames, they do not
    /// mark the visualization as modified.
    /// </summary>
    private void OnControlNameChanged(ControlUserNameChangedMessage message)
    {
        this.PublishEvent(new TitleChangedEvent(message.ControlId, message.Title));
    }

    #region IVisualizationHostQueries
    
    public object? UnwrapObjectFromDropData(object data)
    {
        // Any result other than GetRealObjectFromDropDataResult yields null.
        var result = (_commandProcessor
            .Handle(new GetRealObjectFromDropDataCommand(data))
            as GetRealObjectFromDropDataResult);
        return result?.RealObject;
    }

    #endregion

    #region IHostVariablesManager

    public IVariable? GetVariable(Guid id)
    {
        // Guid.Empty is answered with the empty variable without sending a command. The empty
        // variable is also returned when the processor gives no GetVariableDescriptorResult, so
        // none of this method's paths returns null.
        if(Guid.Empty == id)
        {
            return EmptyVariable.Instance;
        }

        var result = _commandProcessor
            .Handle(new GetVariableDescriptorCommand(id))
            as GetVariableDescriptorResult;
        if(result is not null)
        {
            // The descriptor's type goes through the enum mapping, so an unmapped type throws
            // ArgumentException here.
            return result.VariableDescriptor.ToVisualization();
        }

        return EmptyVariable.Instance;
    }

    public IVariable? SelectVariable(IEnumerable<VariableType> variableTypes, IVariable? current)
    {
        // A null current variable is sent as Guid.Empty. Each allowed type is wrapped as a
        // VariableTypeCriteria and converted to its contract form, which throws for a type missing
        // from the mapping.
        var result = _commandProcessor
            .Handle(new SelectVariableCommand(current?.Id ?? default, variableTypes.Select(t => new VariableTypeCriteria(t).To()).ToList())) 
                as SelectVariableResult;

        // Any result other than SelectVariableResult leaves current as the answer, and current may
        // be null.
        return result?.SelectedVariable.ToVisualization() ?? current;
    }

    public IEnumerable<IVariable> SelectVariables(IEnumerable<VariableType> allowedTypes, IVariable? current)
    {
        var result = _commandProcessor
            .Handle(new SelectVariablesCommand(current?.Id ?? default, allowedTypes.Select(t => new VariableTypeCriteria(t).To()).ToList())) 
                as SelectVariablesResult;

        // The selected variables are mapped lazily. Without a SelectVariablesResult, the answer is
        // a one-element array holding current, or the empty variable when current is null.
        return result?.SelectedVariables.Select(item => item.ToVisualization()) ?? new[] { current ?? EmptyVariable.Instance };
    }

    #endregion

    #region IHostProject

    /// <summary>
    /// The flag is carried unchanged in the event. If the event is dropped during a freeze, the
    /// change is not marked at all.
    /// </summary>
    public void NotifyOnVisualizationChanges(bool affectsProgram = true)
    {
        // Публикация события, о том что происходят изменения на графическом экране и следоватьельно это
        // экран фиксируется как требующий сохранения.
        this.PublishEvent(new VisualizationModifiedEvent(affectsProgram));
    }

    public void NotifyOnVisualizationError(string errorMessage)
    {
        // The text is wrapped in a new Exception so it can go through
        // DisplayWarningCommand.FromException, and the command result is not checked.
        this._commandProcessor
            .Handle(DisplayWarningCommand.FromException(new Exception(errorMessage)));
    }

    #endregion // IHostProject

    public void UpdateUndoRedoState(Guid editor, bool canUndo, bool canRedo)
    {
        // The undo state is published before the redo state, both tagged with the editor id. While
        // publishing is frozen, both are dropped.
        this.PublishEvent(new AvailabilityOfChangeHistoryToUndoEvent(canUndo, editor));
        this.PublishEvent(new AvailabilityOfChangeHistoryToRedoEvent(canRedo, editor));
    }

    public void UpdateVariable(Guid variable, object value)
    {
        // The value is sent as its ToString text, so a null value throws NullReferenceException
        // here.
        _commandProcessor.Handle(new UpdateSimulationVariableCommand(variable, value.ToString()!));        
    }

    public void AddSimulationWindowViewCommand(string description, Image image, Guid id)
    {
        _commandProcessor.Handle(new AddSimulationToolbarButtonCommand(description, image, id, -1));
    }

    public void RemoveSimulationWindowViewCommand(Guid id)
    {
        _commandProcessor.Handle(new RemoveSimulationToolbarButtonCommand(id));
    }

    public void FreezeEventPublishing()
    {
        _isFreezed = true;
    }

    public void UnfreezeEventPublishing()
    {
        _isFreezed = false;
    }

    /// <summary>
    /// Every event this class raises passes through this gate, while commands sent straight to the
    /// command processor bypass it.
    /// </summary>
    private void PublishEvent(Event @event)
    {
        if (_isFreezed)
            return;
        this._eventAggregator.Publish(@event);
    }
}
