/*
 * Turns UTF-8 JSON bytes into loop store models and rebuilds each loop from its snapshot. It then
 * places every loop, with a screen view model under each of its screen shapes, in a new loops
 * container, and adds that container to the tree. Screen-discovered and unresolved-variable domain
 * events raised while loops are rebuilt are only collected at first. They are handled after every
 * loop exists, so the screen handler is built from the screens of all loops, not just those built
 * so far. Handler registrations are held in a disposable that ends with Handle.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using Jalmenex.General;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.Events;
using Jalmenex.Visualization.Domain.Series200;
using Jalmenex.Visualization.Entities;
using Jalmenex.Visualization.Helper;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;
using Jalmenex.Visualization.Presenters;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization;

public sealed class DeserializeSymbolsAsJsonCommandProcessor : IDeserializeCommandProcessor
{
    private readonly ControlElementFactory _controlElementFactory;
    private readonly JsonSerializerOptions _serializerOptions;
    private readonly IVisualizationFacade _visualizationFacade;

    internal DeserializeSymbolsAsJsonCommandProcessor(JsonSerializerOptions serializerOptions,
        IVisualizationFacade visualizationFacade, ControlElementFactory controlElementFactory)
    {
        _serializerOptions = serializerOptions;
        _visualizationFacade = visualizationFacade;
        _controlElementFactory = controlElementFactory;
    }

    public void Handle(DeserializeCommand command)
    {
        // A JSON literal null becomes a JsonException, so the loop below never runs over a null
        // list.
        var input = JsonSerializer.Deserialize<List<LoopStoreModel>>(
                        Encoding.UTF8.GetString(command.SerializedData),
                        _serializerOptions) ?? throw new JsonException();
        // Fresh container with no commands; loops are added to it here and it joins the tree only
        // at the end.
        var loopsViewModel =
            new LoopsViewModel(Enumerable.Empty<ICommandDescription>(),
                EmptyTreeNodeCommand.Instance);
        // The command's tree must be a VisualizationTree, or this cast throws before anything is
        // read.
        var vst = (VisualizationTree)command.VisualizationTree;
        var screenDeviceEvents = new List<ScreenDeviceDiscoveredEvent>();
        var variableReferenceEvents = new List<VariableReferenceNotResolvedEvent>();
        // Events are only buffered here because their handlers need data that exists after all
        // loops are built.
        using var handlerManager = DomainEvents.RegisterHandler<ScreenDeviceDiscoveredEvent>(ev =>
        {
            screenDeviceEvents.Add(ev);
        }).Union(DomainEvents.RegisterHandler<VariableReferenceNotResolvedEvent>(ev =>
        {
            variableReferenceEvents.Add(ev);
        }));
        var fixTextPrimitive = new FixControlElementTextPrimitivesService();
        foreach (var loopSnapshot in input.Select(item => item.CreateLoopSnapshot()))
        {
            var loop = Loop.FromSnapshot(loopSnapshot, _visualizationFacade, _controlElementFactory);
            fixTextPrimitive.FixTextPrimitives(loop);
            var viewModel = vst.CreateLoopViewModel(loop, loopsViewModel);
            // Screen view models are attached to the loop view model before that loop is added to
            // the container.
            viewModel.Children.AddRange(CreateScreenViewModels(viewModel, vst), silent: true);
            loopsViewModel.Children.Add(viewModel, silent: true);
        }

        // Gathers screens from every loop in the container, which at this point holds exactly the
        // loops just deserialized.
        var screenDevices = loopsViewModel.Children.GetAllTreeNodeDescriptions().OfType<LoopViewModel>()
            .SelectMany(item => item.GetScreenShapes()).ToList()
            .Select(item => item.ScreenProperty.Screen);
        // Created only after the loop above so that it receives screens from all rebuilt loops.
        var screenDeviceEventHandler = new RestoreTransitionNumberScreen(screenDevices);
        screenDeviceEvents.ForEach(item =>
        {
            screenDeviceEventHandler.Handle(item);
        });
        var variableReferenceEventHandler = new VariableReferenceNotResolvedEventHandler(
            _visualizationFacade.Host);
        variableReferenceEvents.ForEach(item =>
        {
            variableReferenceEventHandler.Handle(item);
        });
        // The container joins the tree last, after both event lists have been handled.
        vst.TreeNodeDescriptions.Add(loopsViewModel, silent: true);
    }

    /// <summary>
    /// Yields one screen view model per screen shape of the loop, parented to that loop view model;
    /// the sequence is lazy and is consumed by AddRange.
    /// </summary>
    private static IEnumerable<ITreeNodeDescription> CreateScreenViewModels(
        LoopViewModel loopViewModel, VisualizationTree visualizationTree)
    {
        return loopViewModel.GetScreenShapes()
            .Select(item => visualizationTree.CreateScreenViewModel(item.ScreenProperty.Screen,
                item, loopViewModel));
    }
}
