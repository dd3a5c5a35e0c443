/*
 * Maps a StringGroup to a PersistenceDynamicStringGroup and back. Each item pairs a string with
 * the variable value bound to it.
 */
using System;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters;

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

    public object Deserialize(object propertyStoreModel, ScreenNamesMapper fullNameToScreen, Jalmenex.GraphicInterfaces.IVisualizationRoot visualizationRoot = null!)
    {
        if (propertyStoreModel is not PersistenceDynamicStringGroup stringGroup) throw new ArgumentException(nameof(propertyStoreModel));

        // StringGroupItems is given a deferred Select, so each item is rebuilt when the group is
        // enumerated, not during this call.
        return new StringGroup { StringGroupItems = stringGroup.Strings.Select(DeserializeDynamicString) };
    }

    public object Serialize(object propertyValue)
    {
        if (propertyValue is not StringGroup stringGroup) throw new ArgumentException(nameof(propertyValue));

        // Serialize reads the Strings property, while Deserialize fills StringGroupItems. ToArray
        // fixes the stored items at this point.
        return new PersistenceDynamicStringGroup
        {
            Strings = stringGroup.Strings.Select(SerializeDynamicString).ToArray()
        };
    }

    private static StringGroupItem DeserializeDynamicString(PersistenceDynamicString dynamicStringStoreModel)
    {
        // VariableValue goes to BindedVariableValue and Value goes to StringValue, the reverse of
        // SerializeDynamicString.
        return new StringGroupItem { BindedVariableValue = dynamicStringStoreModel.VariableValue, StringValue = dynamicStringStoreModel.Value };
    }

    private static PersistenceDynamicString SerializeDynamicString(Jalmenex.GraphicInterfaces.IStringGroupItem s)
    {
        return new PersistenceDynamicString { Value = s.StringValue, VariableValue = s.BindedVariableValue };
    }
}
