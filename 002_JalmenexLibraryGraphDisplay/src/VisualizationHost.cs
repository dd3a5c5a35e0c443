/*
 * Connects the visualization editor to the surrounding application in three directions.
 * Notifications from the editor become events that PublishEvent sends through the event
 * aggregator, unless the shared freeze flag is set. Requests that need an answer or an action go
 * to the command processor as commands, and the host reads the returned result type. Rename and
 * edit messages from the internal messenger become title-change and modification events.
 * HostExtensions converts variable descriptors, variable types and selection criteria between the
 * visualization types and the contract types, so the variable lookup and selection methods depend
 * on it.
 */
using CommandProcessor;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Simulation;
using Jalmenex.LibraryGraphDisplay.Tree;
using Jalmenex.LibraryGraphDisplay.Tree.Commands;
using ProgramRelayFbd.Messages;
using ProgramRelayFbd.Messages.Commands;
using ProgramRelayFbd.Messages.Commands.Simulator;
using ProgramRelayFbd.Messages.CommandResults;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using VisualizationContext.Messages;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages.Events;
using VariableType = Jalmenex.GraphicInterfaces.VariableType;

namespace Jalmenex.LibraryGraphDisplay
{
    /// <summary>
    /// Интерфейс,реализуемый хостом для использования визуализации
    /// </summary>
    internal class VisualizationHost : IHost, IHostTreeManager, IHostVariableManager, IEditorHost, IHostProject, IHostSimulation
    {
        #region constructor

        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="VisualizationHost"/>
        /// </summary>
        /// <param name="eventAggregator">Источник сообщений</param>
        /// <param name="commandProcessor">Процессор команд</param>
        /// <param name="messenger">Менеждер для подписки на внутренние сообщения</param>
        /// <param name="devicePackageLocation">Путь к пакету текущего выбранного устройства</param>
        public VisualizationHost(
            IEventAggregator eventAggregator, 
            ICommandProcessor commandProcessor, 
            IMessenger messenger, 
            string devicePackageLocation)
        {
            // Only these two dependencies are kept. The messenger is used only inside the
            // constructor to register handlers, and the device package path is stored as a
            // read-only property.
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
            _commandProcessor = commandProcessor ?? throw new ArgumentNullException(nameof(commandProcessor));

            // Each handler receives the recipient as r and calls through it rather than capturing
            // this. The three rename messages go to private handlers that publish a
            // TitleChangedEvent.
            messenger.Register<VisualizationHost, ControlUserNameChangedMessage>(this, (r, m) => r.OnControlNameChanged(m));
            messenger.Register<VisualizationHost, ScreenNameChangeMessage>(this, (r, m) => r.OnScreenNameChanged(m));
            messenger.Register<VisualizationHost, GroupNameChangeMessage>(this, (r, m) => r.OnGroupNameChanged(m));

            // Collection, text, menu, parameter, background-work, polling and style messages (this
            // line through 260) call NotifyOnVisualizationChanges with its default, so the
            // published event reports that the change affects the program.
            messenger.Register<VisualizationHost, PointCollectionChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges());
            messenger.Register<VisualizationHost, DynamicStringCollectionChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges());
            messenger.Register<VisualizationHost, ColorGroupCollectionChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges());
            messenger.Register<VisualizationHost, TextChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges());

            messenger.Register<VisualizationHost, MenuElementsCollectionChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges());
            messenger.Register<VisualizationHost, ParameterCollectionChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges());

            messenger.Register<VisualizationHost, BackgroundWorkModeChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges());
            messenger.Register<VisualizationHost, PollingParametersChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges());

            // Focus border, screen background and tree description changes pass false. Their
            // VisualizationModifiedEvent therefore reports that the program itself is not
            // affected.
            messenger.Register<VisualizationHost, FocusBorderThicknessChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges(false));
            messenger.Register<VisualizationHost, FocusBorderColorChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges(false));

            messenger.Register<VisualizationHost, ScreenBackgroundColorChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges(false));

            messenger.Register<VisualizationHost, TreeNodeDescriptionChangedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges(false));

            messenger.Register<VisualizationHost, StyleModifiedMessage>(this, (r, m) => r.NotifyOnVisualizationChanges());

            DevicePackageLocation = devicePackageLocation;
        }
        #endregion constructor
        
        private readonly IEventAggregator _eventAggregator;

        private readonly ICommandProcessor _commandProcessor;

        /// <summary>
        /// Shared by FreezeEventPublishing, UnfreezeEventPublishing and PublishEvent. It is a plain
        /// flag with no counter: two freezes followed by one unfreeze resume publishing.
        /// </summary>
        private bool _isFreezed = false;

        /// <summary>
        /// Получает путь к пакету текущего выбранного устройства.
        /// </summary>
        public string DevicePackageLocation { get; }

        /// <inheritdoc/>
        public void AddChildToNode(
            ITreeNode nodeToAdd,
            Guid parentNode,
            ITreeCommandsRepository repo,
            IVisualizationRoot visualizationRoot,
            IStyleRepository styleRepository,
            IGroupStyleApplicationService groupStyleApplicationService)
        {
            // The inner node is converted into the context tree representation before publishing,
            // with this host passed along to the converter. The outer side therefore receives its
            // own node type together with the parent id.
            var transformedNode = InnerTreeToContextTreeConverter.ConvertNode(
                nodeToAdd,
                repo,
                visualizationRoot,
                styleRepository,
                groupStyleApplicationService,
                this);

            PublishEvent(new TreeNodeAdded(transformedNode, parentNode));
        }

        /// <inheritdoc/>
        public void RemoveChildFromNode(ITreeNode childNode, Guid parentNode)
        {
            // Only the child's id and the parent id are sent; the node object itself does not
            // leave the host.
            PublishEvent(TreeNodeRemoved.FromParent(childNode.Id, parentNode));
        }

        /// <inheritdoc/>
        public void MoveNode(ITreeNode nodeToMove, Guid targetParent, int position)
        {
            // A move is sent as a command rather than an event, so the freeze flag does not
            // suppress it. Its result is discarded.
            _ = _commandProcessor.Handle(new MoveTreeNodeCommand(nodeToMove.Id, targetParent, position));
        }

        /// <inheritdoc/>
        public void VariableReferncesRestored(VariableReferencesData data)
        {
            // The four arrays in data are parallel: index i pairs VariableUniqueIds[i] with
            // TargetUniqueIds[i], PathsToTargets[i] and IsReadOnly[i]. For example, i = 2 builds a
            // link from the third entry of each array. A true flag gives Read and false gives
            // Write. Select is lazy, so the links are built only when a consumer enumerates them.
            // Any array shorter than VariableUniqueIds then fails with an index error.
            var variableLinks = data.VariableUniqueIds.Select(
                (variableId, index) => new VariableLink(variableId, 
                data.TargetUniqueIds[index], 
                new TargetPath(new[] { data.PathsToTargets[index] }), 
                data.IsReadOnly[index] ? 
                VariableBindingDirection.Read : 
                VariableBindingDirection.Write));
            PublishEvent(new VariableLinksDeserializedEvent(variableLinks));
        }

        /// <inheritdoc/>
        public void VariableReferenceAddedToProperty(Guid variable, Guid property, string pathToProperty, bool isReadOnly)
        {
            // The single path is wrapped into a one-element TargetPath. isReadOnly true maps to
            // Read and false to Write, the same mapping used for restored links and binding
            // changes.
            PublishEvent(new VariableLinkedEvent(
                variable, 
                property, 
                new TargetPath(new[] { pathToProperty }),
                isReadOnly == true
                ? VariableBindingDirection.Read 
                : VariableBindingDirection.Write));
        }

        /// <inheritdoc/>
        public void VariableReferenceBindingTypeChanged(Guid variableId, Guid propertyId, bool isReadOnly)
        {
            // Note the argument order: variable id, then direction, then property id.
            PublishEvent(new VariableReferenceActionChangedEvent(variableId, 
                isReadOnly == true 
                ? VariableBindingDirection.Read 
                : VariableBindingDirection.Write, 
                propertyId));
        }

        /// <inheritdoc/>
        public void VariableReferenceRemovedFromProperty(Guid variable, Guid property)
        {
            PublishEvent(new VariableUnlinkedEvent(variable, property));
        }

        /// <inheritdoc/>
        public void OpenEditor(object editor, double scaleValue, Guid treeNode, Guid screen)
        {
            // Only an ErrorResult counts as failure, and its exception is thrown to the caller.
            // Any other result type, including null, is treated as success.
            if (_commandProcessor.Handle(new ShowScreenEditorCommand(editor, screen, treeNode, (float)scaleValue)) is ErrorResult cmdResult)
            {
                throw cmdResult.Exception;
            }
        }

        /// <inheritdoc/>
        public void ElementSelected(Guid id, string title, object element, Guid editor)
        {
            PublishEvent(new ElementSelectedEvent(id, title, element, editor));
        }

        /// <inheritdoc/>
        public void UpdateZoomValue(double scale, Guid screen)
        {
            // The scale is narrowed from double to float for the event, so a value such as 1.25
            // passes unchanged.
            PublishEvent(new EditorScaleChangedEvent((float)scale, screen));
        }

        /// <inheritdoc/>
        public void PathToPropertyChanged(Guid property, string newPath)
        {
            PublishEvent(new ElementPropertyPathChangedEvent(property, new TargetPath(new[] { newPath })));
        }

        private void OnScreenNameChanged(ScreenNameChangeMessage message)
        {
            // A screen or group rename publishes the new title and also marks the visualization as
            // modified, with affectsProgram true.
            PublishEvent(new TitleChangedEvent(message.Id, message.Name));
            NotifyOnVisualizationChanges();
        }

        private void OnGroupNameChanged(GroupNameChangeMessage message)
        {
            PublishEvent(new TitleChangedEvent(message.Id, message.Name));
            NotifyOnVisualizationChanges();
        }

        private void OnControlNameChanged(ControlUserNameChangedMessage message)
        {
            // A control rename only publishes the title; unlike a screen or group rename, it does
            // not raise a modification event.
            PublishEvent(new TitleChangedEvent(message.ControlId, message.Title));
        }

        /// <inheritdoc/>
        public object UnwrapObjectFromDropData(object data)
        {
            // Returns null whenever the processor answers with anything other than
            // GetRealObjectFromDropDataResult.
            return _commandProcessor.Handle(new GetRealObjectFromDropDataCommand(data)) is GetRealObjectFromDropDataResult getObjectResult ?
                getObjectResult.RealObject : null;
        }

        /// <inheritdoc/>
        public IVariable GetVariable(Guid id)
        {
            // An empty id returns EmptyVariable without asking the processor. An unresolved id
            // falls through to the same instance, so this method does not return null.
            if (Guid.Empty == id)
            {
                return EmptyVariable.Instance;
            }

            if (_commandProcessor.Handle(new GetVariableDescriptorCommand(id)) is GetVariableDescriptorResult cmdResult)
            {
                return cmdResult.VariableDescriptor.ToVisualization();
            }

            return EmptyVariable.Instance;
        }

        /// <inheritdoc/>
        public IVariable SelectVariable(IEnumerable<VariableType> variableTypes, IVariable current)
        {
            // A null current variable is sent as an empty Guid. Each allowed type becomes a
            // VariableTypeCriteria and is converted through To and ToContract, so an unmapped type
            // throws ArgumentException here.
            var message = new SelectVariableCommand(current?.Id ?? default, variableTypes.Select(t => 
            new Criteria.VariableTypeCriteria(t).To()).ToList());
            var result = _commandProcessor.Handle(message);

            // Any result other than SelectVariableResult leaves the selection as it was, which may
            // be null if current was null.
            return result is SelectVariableResult cmdResult ?
                cmdResult.SelectedVariable.ToVisualization()
                : current;
        }

        /// <inheritdoc/>
        public IEnumerable<IVariable> SelectVariables(IEnumerable<VariableType> allowedTypes, IVariable current)
        {
            var message = new SelectVariablesCommand(current?.Id ?? default, allowedTypes.Select(t => 
            new Criteria.VariableTypeCriteria(t).To()).ToList());
            var result = _commandProcessor.Handle(message);

            // The fallback is always a one-element sequence: current, or EmptyVariable when
            // current is null. The success branch is a lazy projection that converts each variable
            // when enumerated.
            return result is SelectVariablesResult cmdResult ?
                cmdResult.SelectedVariables.Select(item => item.ToVisualization()) 
                : Enumerable.Repeat(current?? EmptyVariable.Instance, 1);
        }

        /// <inheritdoc/>
        public void NotifyOnVisualizationChanges(bool affectsProgram = true)
        {
            // Goes through PublishEvent, so the event is dropped while publishing is frozen.
            PublishEvent(new VisualizationModifiedEvent(affectsProgram));
        }

        /// <inheritdoc/>
        public void NotifyOnVisualizationError(string errorMessage)
        {
            // The text is wrapped into an Exception so that DisplayWarningCommand.FromException
            // can build the command. The processor's result is ignored.
            _ = _commandProcessor.Handle(DisplayWarningCommand.FromException(new Exception(errorMessage)));
        }

        /// <inheritdoc/>
        public void UpdateUndoRedoState(Guid editor, bool canUndo, bool canRedo)
        {
            // Undo and redo availability are published as two separate events, both tagged with
            // the editor id. A freeze suppresses both.
            PublishEvent(new AvailabilityOfChangeHistoryToUndoEvent(canUndo, editor));
            PublishEvent(new AvailabilityOfChangeHistoryToRedoEvent(canRedo, editor));
        }

        /// <inheritdoc/>
        public void UpdateVariable(Guid variable, object value)
        {
            // value must be non-null because ToString is called on it; the simulation command
            // carries the value as text.
            _ = _commandProcessor.Handle(new UpdateSimulationVariableCommand(variable, value.ToString()));
        }

        /// <inheritdoc/>
        public void AddSimulationWindowViewCommand(string description, Image image, Guid id)
        {
            _ = _commandProcessor.Handle(new AddSimulationToolbarButtonCommand(description, image, id, -1));
        }

        /// <inheritdoc/>
        public void RemoveSimulationWindowViewCommand(Guid id)
        {
            _ = _commandProcessor.Handle(new RemoveSimulationToolbarButtonCommand(id));
        }

        /// <inheritdoc/>
        public void FreezeEventPublishing()
        {
            // Only events sent through PublishEvent are affected; calls made through the command
            // processor still go out while frozen.
            _isFreezed = true;
        }

        /// <inheritdoc/>
        public void UnfreezeEventPublishing()
        {
            _isFreezed = false;
        }

        private void PublishEvent(Event @event)
        {
            // Events raised while frozen are dropped, not queued, so nothing is replayed when
            // publishing resumes.
            if (_isFreezed) { return; }

            _eventAggregator.Publish(@event);
        }
    }

    /// <summary>
    /// Набор методов расширения для конвертации данных на граница подсистемы визуализации.
    /// </summary>
    public static class HostExtensions
    {
        /// <summary>
        /// Метод расширения для конвертации дескриптра переменной в визуальное представление.
        /// </summary>
        /// <param name="desc">Паременная для конвертации.</param>
        /// <returns>Переменная.</returns>
        public static IVariable ToVisualization(this VariableData desc)
        {
            // The contract type is mapped through ToVisualization, so a type outside the five
            // handled values throws ArgumentException during conversion.
            return new ExternalVariable(
                desc. UniqueId, 
                desc.NameVariable, 
                desc.IsEmpty, 
                desc.Type.ToVisualization());
        }

        /// <summary>
        /// Метод расширения для конвертации типа переменной в контракт.
        /// </summary>
        /// <param name="type">Тип переменной.</param>
        /// <returns>Тип переменной из группы контрактов.</returns>
        public static ProgramRelayFbd.Messages.VariableType ToContract(this VariableType type)
        {
            // Int corresponds to Dword and Uint to Word; Float, Logic and Constant keep their
            // names. Any other value throws ArgumentException carrying the value's name. The
            // switch below is the exact inverse for these five values.
            return type switch
            {
                VariableType.Float => ProgramRelayFbd.Messages.VariableType.Float,
                VariableType.Logic => ProgramRelayFbd.Messages.VariableType.Logic,
                VariableType.Int => ProgramRelayFbd.Messages.VariableType.Dword,
                VariableType.Uint => ProgramRelayFbd.Messages.VariableType.Word,
                VariableType.Constant => ProgramRelayFbd.Messages.VariableType.Constant,
                _ => throw new ArgumentException(type.ToString()),
            };
        }

        /// <summary>
        /// Метод расширения для конвертации типа переменной в визуальное представление.
        /// </summary>
        /// <param name="type">Тип переменной.</param>
        /// <returns>Тип переменной из группы визуального представления.</returns>
        public static VariableType ToVisualization(this ProgramRelayFbd.Messages.VariableType type)
        {
            // Inverse of ToContract: converting a type one way and back returns the original for
            // each of the five handled values.
            return type switch
            {
                ProgramRelayFbd.Messages.VariableType.Float =>  VariableType.Float,
                ProgramRelayFbd.Messages.VariableType.Logic =>  VariableType.Logic,
                ProgramRelayFbd.Messages.VariableType.Dword =>  VariableType.Int,
                ProgramRelayFbd.Messages.VariableType.Word =>  VariableType.Uint,
                ProgramRelayFbd.Messages.VariableType.Constant =>  VariableType.Constant,
                _ => throw new ArgumentException(type.ToString()),
            };
        }

        /// <summary>
        /// Метод расширения для конвертации критерия в контракт.
        /// </summary>
        /// <param name="baseCriteria">Криетрий для конвертации</param>
        /// <returns>Криетрий из группы контрактов.</returns>
        public static ProgramRelayFbd.Messages.Criteria.BaseCriteria To(this Criteria.BaseCriteria baseCriteria)
        {
            // Only VariableTypeCriteria is converted, by mapping its variable type through
            // ToContract. Any other criteria subclass throws NotSupportedException with its full
            // type name.
            return baseCriteria switch
            {
                Criteria.VariableTypeCriteria variableType =>
                    new ProgramRelayFbd.Messages.Criteria.VariableTypeCriteria(variableType.VariableType.ToContract()),
                _ => throw new NotSupportedException(baseCriteria.GetType().FullName),
            };
        }
    }
}
