using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Messages;

namespace Jalmenex.LibraryGraphDisplay.ExternalVariables;

/// <summary>
/// Keeps the host told of the variables the screens' controls and the transitions are bound to,
/// each with the full path of the bound property (screen.control.property).
/// </summary>
internal sealed class VariablesReferencesManager : IVariablesReferencesManager
{
    private readonly VariableReferencePathResolver _pathResolver;
    private readonly IHostVariableManager _host;
    /// <summary>
    /// Keyed by control Id: registering a control again replaces its entry instead of adding a
    /// second one.
    /// </summary>
    private readonly Dictionary<Guid, IControl> _controls = new();
    private readonly Dictionary<Guid, ITransitionByVariable> _transitions = new();

    public VariablesReferencesManager(VariableReferencePathResolver pathResolver, IHostVariableManager host, IMessenger messenger)
    {
        _pathResolver = pathResolver ?? throw new ArgumentNullException(nameof(pathResolver));
        _host = host ?? throw new ArgumentNullException(nameof(host));
        // The handlers get the manager as r instead of capturing this, so they hold no reference
        // of their own to it. The root unregisters it from the shared messenger.
        messenger.Register<VariablesReferencesManager, ReferenceToVariableAddedMessage>(this, (r, m) => r.OnReferenceAdded(m));
        messenger.Register<VariablesReferencesManager, ReferenceToVariableRemovedMessage>(this, (r, m) =>
            r._host.VariableReferenceRemovedFromProperty(m.VariableUniqueId, m.PropertyUniqueId));
        messenger.Register<VariablesReferencesManager, ControlUserNameChangedMessage>(this, (r, m) => r.OnControlNameChanged(m));
        // Renaming a screen changes the path of every property on it, so all of them are reported
        // again.
        messenger.Register<VariablesReferencesManager, ScreenNameChangeMessage>(this, (r, m) =>
            r.NotifyPathsChanged(r._pathResolver.FullPathToPropertiesFromControlsOnScreen(m.Id)));
    }

    /// <summary>
    /// The variables that the registered controls and transitions are bound to, each once.
    /// </summary>
    public IEnumerable<IVariable> Variables => _controls.Values
        .SelectMany(control => control.Properties.OfType<IVariableProperty>())
        .SelectMany(property => property.SelectNotEmptyVariables())
        .Concat(_transitions.Values.Select(transition => transition.Variable))
        .Where(variable => !variable.IsEmpty)
        .GroupBy(variable => variable.Id)
        .Select(group => group.First());

    public void AddControlsBindingInfo(IEnumerable<IControl> controls, Guid screenId)
    {
        var data = InitializeControlsBindingInfo(controls, screenId);
        // The four lists are parallel: index i in each describes the same link.
        for (var i = 0; i < data.VariableUniqueIds.Count; i++)
        {
            _host.VariableReferenceAddedToProperty(data.VariableUniqueIds[i], data.TargetUniqueIds[i], data.PathsToTargets[i], data.IsReadOnly[i]);
        }
    }

    /// <summary>
    /// Registers the controls and returns their bindings without telling the host (a loaded project
    /// tells it all at once).
    /// </summary>
    public VariableReferencesData InitializeControlsBindingInfo(IEnumerable<IControl> controls, Guid screenId)
    {
        var controlList = controls.ToList();
        // Controls must be in the resolver before FullPathToProperty is asked below.
        controlList.ForEach(control => _controls[control.Id] = control);
        _pathResolver.AddControls(controlList, screenId);
        // Guid.Empty marks an unbound id and is skipped; a property bound to several variables
        // yields one link per id.
        var links = controlList.SelectPropertiesWithVariables()
            .SelectMany(pair => pair.Item1.VariablesIds.Where(id => id != Guid.Empty).Select(id => (Variable: id, Property: pair.Item1, IsReadOnly: pair.Item2)))
            .ToList();
        return new VariableReferencesData(links.Select(l => l.Variable).ToList(), links.Select(l => l.Property.Id).ToList(),
            links.Select(l => _pathResolver.FullPathToProperty(l.Property.Id)).ToList(), links.Select(l => l.IsReadOnly).ToList());
    }

    /// <summary>
    /// A transition's path is its own text, as the transitions editor reports it.
    /// </summary>
    public VariableReferencesData InitializeTransitionsBindingInfo(IEnumerable<ITransitionByVariable> transitions)
    {
        // Transitions with no variable, or an empty one, are not registered at all. Transition
        // links are never read-only.
        var list = transitions.Where(t => t.Variable is { IsEmpty: false }).ToList();
        list.ForEach(t => _transitions[t.Id] = t);
        return new VariableReferencesData(list.Select(t => t.Variable.Id).ToList(), list.Select(t => t.Id).ToList(),
            list.Select(t => t.ToString()).ToList(), list.Select(_ => false).ToList());
    }

    public void AddScreensBindingInfo(IEnumerable<IScreenTreeNodeModel> screens)
    {
        foreach (var screen in screens.ToList())
        {
            AddControlsBindingInfo(screen.ScreenModel.InteractiveElements, screen.Id);
        }
    }

    public void RemoveControlsBindingInfo(IEnumerable<IControl> controls)
    {
        var controlList = controls.ToList();
        // The host is told of each non-empty id before the controls leave the dictionary and the
        // resolver. A control that was never registered only causes no-op removals.
        foreach (var (property, _) in controlList.SelectPropertiesWithVariables().ToList())
        {
            property.VariablesIds.Where(id => id != Guid.Empty).ToList()
                .ForEach(id => _host.VariableReferenceRemovedFromProperty(id, property.Id));
        }

        controlList.ForEach(control => _controls.Remove(control.Id));
        _pathResolver.RemoveControls(controlList.Select(control => control.Id));
    }

    public void RemoveScreensBindingInfo(IEnumerable<IScreenTreeNodeModel> screens)
    {
        RemoveControlsBindingInfo(screens.SelectMany(screen => screen.ScreenModel.InteractiveElements).ToList());
    }

    /// <summary>
    /// The host has already dropped the link; only the property lets the variable go.
    /// </summary>
    public void RemoveVariableReferenceFromProperty(Guid variableId, IVariableProperty property)
    {
        property.RemoveVariableById(variableId);
    }

    public void ChangeVariableName(Guid variableId, string name)
    {
        // Every instance with that Id is renamed: one variable can appear in several controls and
        // transitions.
        foreach (var variable in _controls.Values
                     .SelectMany(control => control.Properties.OfType<IVariableProperty>())
                     .SelectMany(property => property.SelectNotEmptyVariables())
                     .Concat(_transitions.Values.Select(transition => transition.Variable))
                     .Where(variable => variable.Id == variableId))
        {
            variable.Name = name;
        }
    }

    private void OnReferenceAdded(ReferenceToVariableAddedMessage message)
    {
        // A path carried in the message wins; otherwise it is resolved from the property id.
        _host.VariableReferenceAddedToProperty(message.Variable.Id, message.PropertyId,
            message.PathToVariable ?? _pathResolver.FullPathToProperty(message.PropertyId), message.IsReadOnly);
    }

    private void OnControlNameChanged(ControlUserNameChangedMessage message)
    {
        // The resolver takes the new name first, so the paths read next already contain it.
        _pathResolver.UpdateControlName(message.ControlId, message.Title);
        NotifyPathsChanged(_pathResolver.FullPathsToControlsProperties(message.ControlId));
    }

    private void NotifyPathsChanged(IEnumerable<PropertyWithFullName> properties)
    {
        foreach (var property in properties.ToList())
        {
            _host.PathToPropertyChanged(property.Id, property.FullName);
        }
    }
}
