/*
 * Packs a formatted visualization graph into a byte array with the tree packer.
 */
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Application;
using JalmenexFormatTreePacker;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public class VisualizationGraphSerializer : IVisualizationGraphSerializer
    {
        private readonly FormatPacker _objSerializer = new FormatPacker();

        public VisualizationGraphSerializer()
        {
        }

        public byte[] Serialize(FormatObject formattedVisualizationGraph)
        {
            // The packed bytes are copied into a list and then into a new array, so the caller
            // gets an array of its own.
            var serializedVisualizationGraph = new List<byte>(_objSerializer.PackObj(formattedVisualizationGraph));
            return serializedVisualizationGraph.ToArray();
        }
    }
}
