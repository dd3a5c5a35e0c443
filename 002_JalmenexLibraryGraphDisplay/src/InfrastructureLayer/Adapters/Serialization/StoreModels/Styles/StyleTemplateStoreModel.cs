/*
 * Serializable style template: name, unique and modification ids, background colour as a long, and
 * control styles that default to empty.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;

public sealed class StyleTemplateStoreModel
{
    public string Name { get; init; } = default!;

    public Guid UniqueId { get; init; }

    public Guid ModificationId { get; init; }

    public long BackgroundColor { get; init; }

    public IReadOnlyList<ControlStyleStoreModel> ControlStyles { get; init; } = Array.Empty<ControlStyleStoreModel>();
}
