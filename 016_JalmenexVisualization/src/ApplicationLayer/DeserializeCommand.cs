/*
 * Carries the serialized bytes together with the visualization tree they are read into, as one
 * command for the deserialize processors. Both values are stored as given.
 */
using Jalmenex.Visualization.Domain;
using System;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.ApplicationLayer
{
    /// <summary>
    /// Команда десериализации
    /// </summary>
    public class DeserializeCommand
    {
        public IVisualizationTree VisualizationTree { get; }
        public Byte[] SerializedData { get; }

        public DeserializeCommand(Byte[] serializedData, IVisualizationTree visualizationTree)
        {
            SerializedData = serializedData;
            VisualizationTree = visualizationTree;
        }
    }
}
