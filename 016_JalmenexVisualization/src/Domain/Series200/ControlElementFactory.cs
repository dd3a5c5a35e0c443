/*
 * Builds a concrete control element from a stored snapshot by switching on the snapshot's type
 * name. Before the switch, it finds the visual element factory whose type name ends in that name
 * and passes that factory's property definitions to the chosen element's FromSnapshot.
 */
#pragma warning disable SA1312,IDE1006

using Jalmenex.Visualization.Elements.Elements;
using Jalmenex.Visualization.Factories;

namespace Jalmenex.Visualization.Domain.Series200;

internal sealed class ControlElementFactory
{
    private readonly IEnumerable<VisualElementFactory> _visualElementFactories;

    public ControlElementFactory(IEnumerable<VisualElementFactory> visualElementFactories)
    {
        _visualElementFactories = visualElementFactories;
    }

    internal ControlElement Create(ControlElementSnapshot snapshot, DisplayBaseRendering displayRendering)
    {
        // The lookup runs before the switch, so a type name with no matching factory throws
        // NullReferenceException, not NotSupportedException.
        var factoryProperties = GetFactoryProperties(snapshot.TypeName);
        switch (snapshot.TypeName)
        {
            case nameof(ElementBooleanInput):
                return ElementBooleanInput.FromSnapshot(snapshot, displayRendering, factoryProperties);
            case nameof(ElementButton):
                return ElementButton.FromSnapshot(snapshot, displayRendering, factoryProperties);
            case nameof(ElementClock):
                return ElementClock.FromSnapshot(snapshot, displayRendering, factoryProperties);
            case nameof(ElementComboBox):
                return ElementComboBox.FromSnapshot(snapshot, displayRendering, factoryProperties);
            case nameof(ElementDynamicText):
                return ElementDynamicText.FromSnapshot(snapshot, displayRendering, factoryProperties);
            case nameof(ElementIntFloatInput):
                return ElementIntFloatInput.FromSnapshot(snapshot, displayRendering, factoryProperties);
            case nameof(ElementLabel):
                return ElementLabel.FromSnapshot(snapshot, displayRendering, factoryProperties);

            default:
                // Reached only when a factory matches but the name is not one of the seven cases
                // above.
                throw new NotSupportedException();
        }
    }

    private IEnumerable<PropertyElementFactory> GetFactoryProperties(string typeName)
    {
        var factory = _visualElementFactories
            .FirstOrDefault(f => f.TypeNameElement.Split('.').Last() == typeName);

        // Throws both when no factory matches and when the matched factory's FactoryProperties is
        // null.
        return factory?.FactoryProperties ?? throw new NullReferenceException();
    }
}
