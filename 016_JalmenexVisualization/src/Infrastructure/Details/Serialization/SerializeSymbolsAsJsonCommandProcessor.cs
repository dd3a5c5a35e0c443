/*
 * Finds every LoopViewModel anywhere in the tree's node descriptions and converts each to a store
 * model. It returns the JSON of that list as UTF-8 bytes, the shape the JSON deserializer reads
 * back.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Infrastructure.Details.Serialization.StoreModels.LoopAggregate;
using Jalmenex.Visualization.Presenters;

namespace Jalmenex.Visualization.Infrastructure.Details.Serialization;

public sealed class SerializeSymbolsAsJsonCommandProcessor : ISerializeCommandProcessor
{
    private readonly JsonSerializerOptions _serializerOptions;

    internal SerializeSymbolsAsJsonCommandProcessor(JsonSerializerOptions serializerOptions)
    {
        _serializerOptions = serializerOptions;
    }

    public IEnumerable<byte> Handle(SerializeCommand command)
    {
        var allNodes = command.VisualizationTree.TreeNodeDescriptions.GetAllTreeNodeDescriptions();
        // Nodes that are not loops are skipped; a tree with no loops serializes to an empty JSON
        // array.
        var loopStoreModels = allNodes.OfType<LoopViewModel>()
            .Select(item => item.CreateLoopStoreModel()).ToList();
        var serializedData = JsonSerializer.Serialize(loopStoreModels, _serializerOptions);
        return Encoding.UTF8.GetBytes(serializedData);
    }
}
