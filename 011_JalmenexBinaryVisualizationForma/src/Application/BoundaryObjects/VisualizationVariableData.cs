/*
 * Read-only record for one variable a visualization uses: its Guid identity, a ushort id, its
 * variable type and whether it is read-write.
 */
using System;

namespace Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects
{
    internal class VisualizationVariableData
    {
        public Guid UniqueId { get; }
        /// <summary>
        /// VisuId is a separate 16-bit value, not derived from UniqueId.
        /// </summary>
        public ushort VisuId { get; }
        public GraphicInterfaces.VariableType Type { get; }
        public bool IsReadWrite { get; }

        public VisualizationVariableData(Guid uniqueId, ushort visuId, GraphicInterfaces.VariableType type, bool isReadWrite)
        {
            UniqueId = uniqueId;
            VisuId = visuId;
            Type = type;
            IsReadWrite = isReadWrite;
        }
    }
}
