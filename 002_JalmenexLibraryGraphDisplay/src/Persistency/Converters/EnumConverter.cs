using System;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// Stores any enum as its integer value plus the enum type's full name.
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

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, Jalmenex.GraphicInterfaces.IVisualizationRoot visualizationRoot = null!)
        {
            PersistenceEnum enumStoreModel = (PersistenceEnum)propertyStoreModel;
            // A name without an assembly resolves only in the calling assembly or the core
            // library. Otherwise the lookup is retried in Jalmenex.GraphicInterfaces and throws if
            // the type is still not found.
            Type enumType = Type.GetType(enumStoreModel.EnumType) ?? Type.GetType($"{enumStoreModel.EnumType}, Jalmenex.GraphicInterfaces", true)!;
            return Enum.ToObject(enumType, enumStoreModel.Value);
        }

        public object Serialize(object propertyValue)
        {
            // Unboxing to int throws for enums whose underlying type is not int.
            return new PersistenceEnum { Value = (int)propertyValue, EnumType = propertyValue.GetType().FullName! };
        }
    }
}
