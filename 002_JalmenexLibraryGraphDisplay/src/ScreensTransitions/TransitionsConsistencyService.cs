/*
 * Keeps the transition repository consistent with screen changes by registering for removal and
 * rename messages in the constructor. When one or many screens are removed, it drops transitions
 * leaving and entering each screen. It also sends a removed-reference message for each dropped
 * variable-driven transition. Finally it clears the screen from screen-transition properties on
 * every screen's interactive elements. On rename it pushes each affected variable-driven
 * transition's refreshed description to the host variable manager. RemoveTransition deletes a
 * single transition by id.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using System;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions;

internal class TransitionsConsistencyService
{
    private readonly ITransitionsRepository _transitionsRepository;
    private readonly IVisualizationRoot _root;
    private readonly IMessenger _messenger;
    private readonly IHostVariableManager _hostVariableManager;

    public TransitionsConsistencyService(ITransitionsRepository transitionsRepository,
        IVisualizationRoot root,
        IMessenger messenger,
        IHostVariableManager hostVariableManager)
    {
        _transitionsRepository = transitionsRepository ?? throw new ArgumentNullException(nameof(transitionsRepository));
        _root = root ?? throw new ArgumentNullException(nameof(root));
        _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
        _hostVariableManager = hostVariableManager ?? throw new ArgumentNullException(nameof(hostVariableManager));

        // The recipient-typed overload hands this instance to the handler as r, so the lambdas
        // capture nothing.
        _messenger.Register<TransitionsConsistencyService, ScreenRemovedMessage>(this,
            (r, m) => r.OnScreenRemoved(m));

        _messenger.Register<TransitionsConsistencyService, ScreensRemovedMessage>(this,
            (r, m) => r.OnScreensRemoved(m));

        _messenger.Register<TransitionsConsistencyService, ScreenNameChangeMessage>(this,
            (r, m) => r.OnScreenNameChanged(m));
    }

    /// <summary>
    /// Unknown ids are silently ignored.
    /// </summary>
    public void RemoveTransition(Guid transitionId)
    {
        var transition = _transitionsRepository.ScreensTransitionByVariables
            .FirstOrDefault(t => t.Id == transitionId);

        if (transition is null)
            return;

        _transitionsRepository.Remove(transition);

        // Nodes that are missing or are not UserScreenNode are left alone. Otherwise the node's
        // whole transition list is replaced with an empty sequence, not just the removed entry.
        var node = _root.GetNodeById(transition.Source.Id) as UserScreenNode;

        if (node is not null)
        {
            node.ScreenTransitions = Enumerable.Empty<ITransition>();
        }
    }

    private void OnScreenNameChanged(ScreenNameChangeMessage message)
    {
        // Transitions touching the renamed screen at either end are refreshed, but only those with
        // a non-empty variable. ToString builds the new text from the screens' current names.
        _transitionsRepository.ScreensTransitionByVariables
          .Where(t => t.Source.Id == message.Id || t.Target.Id == message.Id)
          .Where(t => !t.Variable.IsEmpty)
          .ToList()
          .ForEach(t => _hostVariableManager.PathToPropertyChanged(t.Id, t.ToString()));
    }

    private void OnScreensRemoved(ScreensRemovedMessage message)
    {
        foreach (var id in message.Ids)
        {
            // Each id is turned into a name and then back into the screen object, and each screen
            // is cleared in turn.
            ClearTransitionsForScreen(_root.GetScreenByFullName(_root.GetScreenNameById(id)));
        }
    }

    private void OnScreenRemoved(ScreenRemovedMessage message)
    {
        ClearTransitionsForScreen(_root.GetScreenByFullName(_root.GetScreenNameById(message.Id)));
    }

    private void ClearTransitionsForScreen(IUserGraphicScreen screen)
    {
        // Outgoing transitions are matched by reference on Source. They are materialized because
        // GetTransitionsForScreen returns a lazy query over the same list that Remove changes.
        var transitionsOut = _transitionsRepository
            .GetTransitionsForScreen(screen)
            .ToList();

        _transitionsRepository.Remove(transitionsOut);

        // For outgoing transitions, the messages are sent only after the transitions have left the
        // repository.
        transitionsOut
            .OfType<ITransitionByVariable>()
            .ToList()
            .ForEach(t => _messenger.Send(new ReferenceToVariableRemovedMessage(t.Variable.Id, t.Id)));

        // Incoming transitions are matched by reference on Target. Outgoing ones are already
        // removed, so a transition from the screen to itself is not collected a second time.
        var transitionsIn = _transitionsRepository
            .ScreensTransitions
            .Where(t => t.Target == screen)
            .ToList();

        // Unlike the outgoing case, these messages are sent while the incoming transitions are
        // still in the repository.
        transitionsIn
            .OfType<ITransitionByVariable>()
            .ToList()
            .ForEach(t => _messenger.Send(new ReferenceToVariableRemovedMessage(t.Variable.Id, t.Id)));

        _transitionsRepository.Remove(transitionsIn);

        // This sweep covers every user screen, not only the removed one's neighbours. ForEach here
        // runs on a sequence, not on a List.
        _root
            .UserScreens
            .SelectMany(s => s.InteractiveElements)
            .SelectMany(control => control.Properties)
            .OfType<IScreenTransitionProperty>()
            .ForEach(property => property.RemoveTransitionByScreenId(screen.Id));
    }
}
