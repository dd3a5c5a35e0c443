/*
 * Holds every screen transition in one in-memory list. It exposes the list whole, or filtered to
 * variable-driven transitions, and provides add, lookup-by-source and removal. Lookups return lazy
 * queries over the live list, so their results change with later adds and removes until
 * materialized.
 */
using Jalmenex.GraphicInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions;

internal class TransitionsRepository : ITransitionsRepository
{
    private readonly List<ITransition> _allTransitions = new();

    public IEnumerable<ITransition> ScreensTransitions =>
        _allTransitions;

    public IEnumerable<ITransitionByVariable> ScreensTransitionByVariables =>
        _allTransitions.OfType<ITransitionByVariable>();

    public void Add(ITransition transition)
    {
        _allTransitions.Add(transition);
    }

    public void Add(IEnumerable<ITransition> transitions)
    {
        _allTransitions.AddRange(transitions);
    }

    /// <summary>
    /// Matches by screen reference, while the Guid overload matches by Source.Id. A different
    /// object with the same id is found only by the Guid overload.
    /// </summary>
    public IEnumerable<ITransition> GetTransitionsForScreen(IUserGraphicScreen screen)
    {
        return _allTransitions
            .Where(t => t.Source == screen);
    }

    public IEnumerable<ITransition> GetTransitionsForScreen(Guid screenId)
    {
        return _allTransitions
           .Where(t => t.Source.Id == screenId);
    }

    public void Remove(ITransition transition)
    {
        _allTransitions.Remove(transition);
    }

    /// <summary>
    /// Contains is evaluated against the passed sequence for every stored transition. A lazy
    /// sequence is therefore re-enumerated once per element.
    /// </summary>
    public void Remove(IEnumerable<ITransition> transitions)
    {
        _allTransitions
            .RemoveAll(t => transitions.Contains(t));
    }

    public void RemoveTransitionsForScreen(IUserGraphicScreen screen)
    {
        // Materialized first so the predicate does not run the lazy query over the list that
        // RemoveAll is changing.
        var currentTransitions = GetTransitionsForScreen(screen).ToList();

        _allTransitions.RemoveAll(t => currentTransitions.Contains(t));
    }
}
