/*
 * Holds a list of transitions as an array of TransitionToScreenStoreModel. It converts each
 * transition snapshot in both directions and keeps their order.
 */
using System.Linq;
using Jalmenex.Visualization.Entities;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;

public class ListTransitionStoreModel
{
    public TransitionToScreenStoreModel[] Transitions { get; init; } = default!;

    internal static ListTransitionStoreModel From(ListTransitionsSnapshot snapshot)
    {
        return new ListTransitionStoreModel
        {
            Transitions = snapshot.TransitionSnapshots
                .Select(TransitionToScreenStoreModel.From)
                .ToArray()
        };
    }

    /// <summary>
    /// Transitions must have been set, or Select throws; an empty array gives a snapshot with no
    /// transitions.
    /// </summary>
    public ListTransitionsSnapshot CreateListTransitionsSnapshot()
    {
        return new ListTransitionsSnapshot(Transitions.Select(item => item.CreateTransitionSnapshot()));
    }
}
