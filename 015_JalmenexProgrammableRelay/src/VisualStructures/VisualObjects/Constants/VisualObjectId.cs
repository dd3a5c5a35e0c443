/*
 * Fixed numeric ids for kinds of visual object, from the visualization root and screens to labels,
 * combo boxes and groups. The values are explicit and not consecutive.
 */
namespace Jalmenex.ProgrammableRelay.VisualStructures.VisualObjects.Constants
{
    public static class VisualObjectId
    {
        public const int VisualizationRoot = 16;

        public const int MarkerDecorator = 3;

        public const int Screen = 32;

        public const int Label = 48;

        public const int ComboBox = 64;

        public const int Group = 128;

        public const int EventProcessingContainer = 129;
    }
}
