using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// Stores any enum as its int value and its type's full name.
    /// </summary>
    internal class EnumConverter : IPropertySerializer
    {
        public bool CanSerialize(object propertyValue)
        {
            return propertyValue is Enum;
        }

        public bool CanDeserialize(object propertyStoreModel)
        {
            return propertyStoreModel is PersistenceEnum;
        }

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot = null)
        {
            // Direct cast, so a record of any other kind throws InvalidCastException instead of
            // ArgumentException.
            var enumStoreModel = (PersistenceEnum)propertyStoreModel;
            // A name without an assembly resolves only from the calling assembly or the core
            // library. The retry looks in Jalmenex.GraphicInterfaces and throws if the type is
            // still not found.
            Type enumType = Type.GetType(enumStoreModel.EnumType) ?? Type.GetType($"{enumStoreModel.EnumType}, Jalmenex.GraphicInterfaces", true);
            return Enum.ToObject(enumType, enumStoreModel.Value);
        }

        public object Serialize(object propertyValue)
        {
            return new PersistenceEnum
            {
                Value = (int)propertyValue,
                EnumType = propertyValue.GetType().FullName
            };
        }
    }
}
