/*
 * Store model for a button event condition, copying Id and Name to and from a ButtonEvent.
 */
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;

public class ButtonEventConditionStoreModel : BaseTransitionConditionStoreModel
{
    public int Id { get; init; }
    public string Name { get; init; } = default!;

    /// <summary>
    /// Value 1 marks this subtype among transition condition store models.
    /// </summary>
    public override int Discriminator => 1;

    internal static ButtonEventConditionStoreModel From(ButtonEvent ev)
    {
        return new ButtonEventConditionStoreModel
        {
            Id = ev.Id,
            Name = ev.Name
        };
    }

    public ButtonEvent CreateButtonEvent()
    {
        return new ButtonEvent { Id = Id, Name = Name };
    }
}
