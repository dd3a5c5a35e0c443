/*
 * Serializable style metadata, as produced by StyleStoreModelTranslator: the dates hold
 * DateTime.ToBinary values and Image holds base64 PNG text. String and array members are null
 * unless set.
 */
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels.Styles;

public sealed class VisualizationStyleMetaDataStoreModel
{
    public string Name { get; init; } = default!;

    public Guid UniqueId { get; init; }

    public Guid ModificationId { get; init; }

    public string GroupName { get; init; } = default!;

    public string Author { get; init; } = default!;

    public string Description { get; init; } = default!;

    public string[] Tags { get; init; } = default!;

    public long ModificationDateTime { get; init; }

    public long CreationDateTime { get; init; }

    public string Image { get; init; } = default!;
}
