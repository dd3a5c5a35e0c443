/*
 * Routes host events into the visualization side. Variable reference removals and linking failures
 * unlink a variable from the matching variable property, and name changes go to the references
 * manager. Simulation events start, resume, pause, reset or end the simulation and feed it values
 * and steps. Handle dispatches on the event's runtime type, and each private handler returns a
 * Unit that is discarded. Values, steps, resumes and pauses only act on a simulation service that
 * already exists: the first three are ignored without one, but a pause throws.
 */
using Jalmenex.GraphicInterfaces;
using ProgramRelayFbd.Messages.Events.Simulator;

namespace Jalmenex.LibraryGraphDisplay;

/// <summary>
/// Обработчик входящих событий от хоста.
/// </summary>
internal sealed class HostEventsHandler : CommandProcessor.IEventHandler
{
	/// <summary>
	/// Конструктор.
	/// </summary>
	public HostEventsHandler(IVisualizationRoot visualizationRoot,
		ScreensTransitions.TransitionsConsistencyService transitionsConsistencyService,
		ExternalVariables.IVariablesReferencesManager variablesReferencesManager,
		ScreensTransitions.IReadOnlyTransitionRepository transitionRepository,
		Simulation.ISimulationManager simulationManager)
	{
		// All five collaborators are required, so a null argument fails construction at once.
		_visualizationRoot = visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot));
		_transitionsConsistencyService = transitionsConsistencyService
		                                 ?? throw new ArgumentNullException(nameof(transitionsConsistencyService));
		_variablesReferencesManager = variablesReferencesManager ??
		                              throw new ArgumentNullException(nameof(variablesReferencesManager));
		_transitionRepository = transitionRepository ?? throw new ArgumentNullException(nameof(transitionRepository));
		_simulationManager = simulationManager ?? throw new ArgumentNullException(nameof(simulationManager));
	}

	/// <summary>
	/// Обработка события.
	/// </summary>
	public void Handle(CommandProcessor.Event @event)
	{
		// Cases are matched against the runtime type in order, and the first match wins.
		switch (@event)
		{
			case ProgramRelayFbd.Messages.Events.VariableReferenceRemoved variableReferenceRemoved:
				OnVariableReferenceRemoved(variableReferenceRemoved);
				break;
			case ProgramRelayFbd.Messages.Events.VariableNameChangedEvent variableNameChanged:
				OnVariableNameChanged(variableNameChanged);
				break;
			case ProgramRelayFbd.Messages.Events.ImpossibilityOfVariableLinkingEvent impossibilityOfVariableLinking:
				OnVariableLinkingError(impossibilityOfVariableLinking);
				break;
			case ProgramRelayFbd.Messages.Events.Simulator.SimulationModeStartedEvent simulationModeStarted:
				OnSimulationModeStartedEvent(simulationModeStarted);
				break;
			case ProgramRelayFbd.Messages.Events.Simulator.SimulationModeChangedEvent simulationModeChanged:
				OnSimulationModeChangedEvent(simulationModeChanged);
				break;
			case ProgramRelayFbd.Messages.Events.Simulator.VariableValueChangedEvent variableValueChanged:
				OnVariableValueChanged(variableValueChanged);
				break;
			case ProgramRelayFbd.Messages.Events.Simulator.StepWasRunEvent stepWasRun:
				OnStepWasRunEvent(stepWasRun);
				break;
			default:
				// Event types not listed here fall through and are ignored without an error.
				_ = Classes.Unit.Instance;
				break;
		}
	}

	private Classes.Unit OnSimulationModeStartedEvent(SimulationModeStartedEvent ev)
	{
		// The simulation is built from the current screen groups, the transition repository, the
		// variables held by the references manager and the owner handle carried by the event.
		_simulationManager.StartSimulation(_visualizationRoot.ScreenGroups, _transitionRepository,
			_variablesReferencesManager.Variables, ev.OwnerFormHandle);
		return Classes.Unit.Instance;
	}

	private Classes.Unit OnStepWasRunEvent(StepWasRunEvent ev)
	{
		// The null-conditional call makes a step event that arrives with no simulation service a
		// no-op.
		_simulationManager.Service?.ExecuteStep();
		return Classes.Unit.Instance;
	}

	private Classes.Unit OnSimulationModeChangedEvent(SimulationModeChangedEvent simulationModeChanged)
	{
		// Mode values without a case leave the simulation unchanged.
		switch (simulationModeChanged.Mode)
		{
			case SimulationMode.Ended:
				_simulationManager.StopSimulation();
				break;
			case SimulationMode.Started:
				// Started only resumes a service that already exists and is silently skipped
				// otherwise, unlike Stopping below.
				if (_simulationManager.Service is not null)
				{
					_simulationManager.Service.IsRunning = true;
				}

				break;
			case SimulationMode.Stopping:
				// Pausing needs a service, so Stopping without one throws
				// InvalidOperationException with the resource message.
				if (_simulationManager.Service is null)
				{
					throw new InvalidOperationException(Properties.Resources.SimulationServiceWasNotStarted);
				}

				_simulationManager.Service.IsRunning = false;
				break;
			case SimulationMode.Reset:
				_simulationManager.ResetSimulation();
				break;
		}

		return Classes.Unit.Instance;
	}

	private Classes.Unit OnVariableValueChanged(VariableValueChangedEvent variableValueChanged)
	{
		// Values that arrive while no service exists are dropped.
		if (_simulationManager.Service is null)
		{
			return Classes.Unit.Instance;
		}

		// Each value is forwarded by its variable unique id, so an event carrying three values
		// makes three updates, in the order given.
		foreach (VariableValue variableValue in variableValueChanged.Values)
		{
			_simulationManager.Service.UpdateReferencedVariable(variableValue.VariableUniqueId, variableValue.Value);
		}

		return Classes.Unit.Instance;
	}

	private Classes.Unit OnVariableLinkingError(ProgramRelayFbd.Messages.Events.ImpossibilityOfVariableLinkingEvent ev)
	{
		// A linking failure only unlinks the variable and leaves transitions untouched, unlike a
		// removed reference.
		RemoveVariableFromProperty(ev.TargetUniqueId, ev.VariableUniqueId);
		return Classes.Unit.Instance;
	}

	private Classes.Unit OnVariableNameChanged(ProgramRelayFbd.Messages.Events.VariableNameChangedEvent variableNameChanged)
	{
		_variablesReferencesManager.ChangeVariableName(variableNameChanged.VariableUniqueId, variableNameChanged.Name);
		return Classes.Unit.Instance;
	}

	private Classes.Unit OnVariableReferenceRemoved(ProgramRelayFbd.Messages.Events.VariableReferenceRemoved ev)
	{
		RemoveVariableFromProperty(ev.TargetUniqueId, ev.VariableUniqueId);
		// After unlinking, the transition tied to the same target id is removed through the
		// consistency service.
		_transitionsConsistencyService.RemoveTransition(ev.TargetUniqueId);
		return Classes.Unit.Instance;
	}

	private void RemoveVariableFromProperty(Guid propertyId, Guid variableId)
	{
		// Only the interactive elements of user screens are searched. The lazy query stops at the
		// first variable property whose Id equals propertyId.
		IVariableProperty? variableProperty = _visualizationRoot.UserScreens
			.SelectMany(static screen => screen.InteractiveElements)
			.SelectMany(static control => control.Properties)
			.OfType<IVariableProperty>()
			.FirstOrDefault(property => property.Id == propertyId);

		// If no property matches, the event changes nothing.
		if (variableProperty is not null)
		{
			_variablesReferencesManager.RemoveVariableReferenceFromProperty(variableId, variableProperty);
		}
	}

	private readonly IVisualizationRoot _visualizationRoot;
	private readonly ScreensTransitions.TransitionsConsistencyService _transitionsConsistencyService;
	private readonly ExternalVariables.IVariablesReferencesManager _variablesReferencesManager;
	private readonly ScreensTransitions.IReadOnlyTransitionRepository _transitionRepository;
	private readonly Simulation.ISimulationManager _simulationManager;
}
