using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// Copies both axes of an AxesGroup field by field into persistence records and back again. The
    /// axis kind is not stored; on load it comes from the slot, so the first record becomes AxisX
    /// and the second AxisY.
    /// </summary>
    internal sealed class AxesGroupConverter : IPropertySerializer
    {
        public object Serialize(object propertyValue)
        {
            // Anything that is not an AxesGroup, null included, throws ArgumentException.
            var axesGroup = propertyValue as AxesGroup ?? throw new ArgumentException(nameof(propertyValue));

            return new PersistenceAxesGroup(SerializeAxis(axesGroup.AxisX), SerializeAxis(axesGroup.AxisY));

            static PersistenceAxis SerializeAxis(Axis axis)
            {
                return new PersistenceAxis
                {
                    FontSize = axis.FontSize,
                    Color = axis.Color,
                    Thickness = axis.Thickness,
                    IsVisible = axis.IsVisible,
                    AreMinorTicksVisible = axis.AreMinorTicksVisible,
                    MinValue = axis.MinValue,
                    MaxValue = axis.MaxValue
                };
            }
        }

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot = null)
        {
            var axesGroupStoreModel = propertyStoreModel as PersistenceAxesGroup ?? throw new ArgumentException(nameof(propertyStoreModel));

            // Swapping the stored AxisX and AxisY records would swap the types, because AxisType
            // is taken from each argument's position and not from the data.
            return new AxesGroup(DeserializeAxis(axesGroupStoreModel.AxisX, AxisType.AxisX), DeserializeAxis(axesGroupStoreModel.AxisY, AxisType.AxisY));

            static Axis DeserializeAxis(PersistenceAxis axisStoreModel, AxisType type) =>
                new(type, axisStoreModel.FontSize, axisStoreModel.Color, axisStoreModel.Thickness, axisStoreModel.IsVisible, axisStoreModel.AreMinorTicksVisible, axisStoreModel.MinValue, axisStoreModel.MaxValue);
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
}
