/*
 * Maps an AxesGroup to a PersistenceAxesGroup and back, axis by axis.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters;

internal sealed class AxesGroupConverter : IPropertySerializer
{
    public object Serialize(object propertyValue)
    {
        if (propertyValue is not AxesGroup axesGroup) throw new ArgumentException(nameof(propertyValue));

        // The X axis is always passed first and the Y axis second, and Deserialize depends on that
        // position.
        return new PersistenceAxesGroup(SerializeAxis(axesGroup.AxisX), SerializeAxis(axesGroup.AxisY)) ;
    }

    private static PersistenceAxis SerializeAxis(Axis axis)
    {
        // Seven display and range settings are copied. The axis type is not among them.
        return new PersistenceAxis
        {
            FontSize = axis.FontSize,
            Color = axis.Color,
            Thickness = axis.Thickness,
            IsVisible = axis.IsVisible,
            AreMinorTicksVisible = axis.AreMinorTicksVisible,
            MinValue = axis.MinValue,
            MaxValue = axis.MaxValue,
        };
    }

    public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot = null!)
    {
        if (propertyStoreModel is not PersistenceAxesGroup axesGroup) throw new ArgumentException(nameof(propertyStoreModel));

        // The axis type is rebuilt from position alone, so the stored AxisX always becomes XAxis
        // and AxisY always becomes YAxis.
        return new AxesGroup(DeserializeAxis(axesGroup.AxisX, AxisType.XAxis), DeserializeAxis(axesGroup.AxisY, AxisType.YAxis));
    }

    private static Axis DeserializeAxis(PersistenceAxis axisStoreModel, AxisType type)
    {
        return new Axis(type, axisStoreModel.FontSize, axisStoreModel.Color, axisStoreModel.Thickness, axisStoreModel.IsVisible, axisStoreModel.AreMinorTicksVisible, axisStoreModel.MinValue, axisStoreModel.MaxValue);
    }

    public bool CanSerialize(object propertyValue)
    {
        return propertyValue is AxesGroup;
    }

    public bool CanDeserialize(object propertyStoreModel)
    {
        return propertyStoreModel is PersistenceAxesGroup;
    }
}
