using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// Maps each item of a string group, a string value and the variable value bound to it, to a
    /// persistence record and back again. Saving reads the group's Strings, and loading assigns
    /// StringGroupItems.
    /// </summary>
    internal class DynamicStringsGroupConverter : IPropertySerializer
    {
        public bool CanSerialize(object propertyValue)
        {
            return propertyValue is StringGroup;
        }

        public bool CanDeserialize(object propertyStoreModel)
        {
            return propertyStoreModel is PersistenceDynamicStringGroup;
        }

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot = null)
        {
            var dynamicStringGroupStoreModel = propertyStoreModel as PersistenceDynamicStringGroup ?? throw new ArgumentException(nameof(propertyStoreModel));

            // StringGroupItems receives a deferred Select over the stored records, while Serialize
            // materializes its result with ToArray.
            var strings = new StringGroup { StringGroupItems = dynamicStringGroupStoreModel.Strings.Select(DeserializeDynamicString) };
            return strings;
        }

        public object Serialize(object propertyValue)
        {
            var dynamicStrings = propertyValue as StringGroup ?? throw new ArgumentException(nameof(propertyValue));

            return new PersistenceDynamicStringGroup
            {
                Strings = dynamicStrings.Strings.Select(SerializeDynamicString).ToArray()
            };
        }

        /// <summary>
        /// The stored VariableValue becomes BindedVariableValue, and the stored Value becomes
        /// StringValue.
        /// </summary>
        private static StringGroupItem DeserializeDynamicString(PersistenceDynamicString dynamicStringStoreModel) =>
            new()
            {
                BindedVariableValue = dynamicStringStoreModel.VariableValue,
                StringValue = dynamicStringStoreModel.Value
            };

        /// <summary>
        /// This is the inverse of DeserializeDynamicString, with the same two pairs of fields.
        /// </summary>
        private static PersistenceDynamicString SerializeDynamicString(IStringGroupItem s) => new()
        {
            Value = s.StringValue,
            VariableValue = s.BindedVariableValue
        };
    }
}
