/*
 * Maps a ColorGroup to a PersistenceDynamicColorGroup and back. Each entry pairs a color with the
 * variable value that selects it.
 */
using System;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters;

internal class ColorGroupConverter : IPropertySerializer
{
    public bool CanSerialize(object propertyValue)
    {
        return propertyValue is ColorGroup;
    }

    public bool CanDeserialize(object propertyStoreModel)
    {
        return propertyStoreModel is PersistenceDynamicColorGroup;
    }

    public object Deserialize(object propertyStoreModel, ScreenNamesMapper fullNameToScreen, Jalmenex.GraphicInterfaces.IVisualizationRoot visualizationRoot = null!)
    {
        if (propertyStoreModel is not PersistenceDynamicColorGroup colorGroup) throw new ArgumentException(nameof(propertyStoreModel));

        // The constructor receives a deferred Select, so the stored colors are converted whenever
        // ColorGroup enumerates them, not here.
        return new ColorGroup(colorGroup.Colors.Select(DeserializeDynamicColor));
    }

    public object Serialize(object propertyValue)
    {
        if (propertyValue is not ColorGroup colorGroup) throw new ArgumentException(nameof(propertyValue));

        // ToArray evaluates the conversion at once, so the stored model holds a fixed array.
        return new PersistenceDynamicColorGroup
        {
            Colors = colorGroup.DynamicColors.Select(SerializeDynamicColor).ToArray()
        };
    }

    private static DynamicColor DeserializeDynamicColor(PersistenceDynamicColor dynamicColorStoreModel)
    {
        // BoundVariableValue is stored as VariableValue and passed back as the second constructor
        // argument.
        return new DynamicColor(dynamicColorStoreModel.Color, dynamicColorStoreModel.VariableValue);
    }

    private static PersistenceDynamicColor SerializeDynamicColor(DynamicColor color)
    {
        return new PersistenceDynamicColor { VariableValue = color.BoundVariableValue, Color = color.Color };
    }
}
