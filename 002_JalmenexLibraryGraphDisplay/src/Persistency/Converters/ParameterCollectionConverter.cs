/*
 * Converts a parameter collection to and from its stored form. Each parameter is stored with its
 * display settings, a list of strings bound to variable values, and snapshots of two variables:
 * the value and the visibility. On reading, those variables are resolved by id through the
 * variable selector, and an empty id becomes EmptyVariable.Instance.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    internal sealed class ParameterCollectionConverter : IPropertySerializer
    {
        private readonly IVariableSelector _variableSelector;

        public ParameterCollectionConverter(IVariableSelector variableSelector)
        {
            _variableSelector = variableSelector;
        }

        public object Serialize(object propertyValue)
        {
            if (propertyValue is not ParameterCollection collection) throw new ArgumentException(nameof(propertyValue));

            // The parameter sequence is deferred, so parameters are serialized when the stored
            // collection is enumerated.
            return new PersistenceParameterCollection(collection.Parameters.Select(SerializeParameter));
        }

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot = null!)
        {
            if (propertyStoreModel is not PersistenceParameterCollection parameterCollection) throw new ArgumentException(nameof(propertyStoreModel));

            // ToArray converts all parameters during this call, so every variable lookup happens
            // here.
            return new ParameterCollection(parameterCollection.Parameters.Select(DeserializeParameter).ToArray());
        }

        public bool CanSerialize(object propertyValue)
        {
            return propertyValue is ParameterCollection;
        }

        public bool CanDeserialize(object propertyStoreModel)
        {
            return propertyStoreModel is PersistenceParameterCollection;
        }

        private static PersistenceParameter SerializeParameter(Parameter parameter)
        {
            // The parameter's strings are nested as a PersistenceDynamicStringGroup, using the
            // same item mapping as DynamicStringsGroupConverter.
            PersistenceDynamicStringGroup variableList = new()
            {
                Strings = parameter.Strings.Strings.Select(SerializeDynamicString).ToArray()
            };

            // Variable and Visibility are both dereferenced by SerializeVariable, so neither may
            // be null. An unset reference is expected as EmptyVariable.Instance.
            return new PersistenceParameter()
            {
                CharactersCount = parameter.CharactersCount,
                DecimalPlaces = parameter.DecimalPlaces,
                DisplayFormat = parameter.DisplayFormat,
                MeasuringUnit = parameter.MeasuringUnit,
                StringList = variableList,
                Name = parameter.Name,
                Variable = SerializeVariable(parameter.Variable),
                Visibility = SerializeVariable(parameter.Visibility)
            };
        }
        private Parameter DeserializeParameter(PersistenceParameter parameterStoreModel)
        {
            // StringGroupItems is given a deferred Select, so the string items are rebuilt when
            // the group is enumerated.
            var stringGroup = new StringGroup
            {
                StringGroupItems = parameterStoreModel.StringList.Strings.Select(DeserializeDynamicString)
            };
            // The constructor order is name, unit, character count, decimal places, value
            // variable, visibility variable, display format and then strings, which differs from
            // the order of the stored fields.
            return new Parameter(parameterStoreModel.Name, parameterStoreModel.MeasuringUnit, parameterStoreModel.CharactersCount, parameterStoreModel.DecimalPlaces,
                 DeserializeVariable(parameterStoreModel.Variable),
                 DeserializeVariable(parameterStoreModel.Visibility),
                 parameterStoreModel.DisplayFormat,
                 stringGroup
                 );
        }

        private static StringGroupItem DeserializeDynamicString(PersistenceDynamicString dynamicStringStoreModel)
        {
            return new StringGroupItem { BindedVariableValue = dynamicStringStoreModel.VariableValue, StringValue = dynamicStringStoreModel.Value };
        }

        private static PersistenceDynamicString SerializeDynamicString(Jalmenex.GraphicInterfaces.IStringGroupItem s)
        {
            return new PersistenceDynamicString { Value = s.StringValue, VariableValue = s.BindedVariableValue };
        }

        private static PersistenceVariable SerializeVariable(Jalmenex.GraphicInterfaces.IVariable variable)
        {
            // Stores the id, name, value type text and CLR type name. Only the id is read back by
            // DeserializeVariable.
            return new PersistenceVariable(variable.Id, variable.Name, variable.Type.ToString(), variable.GetType().ToString());
        }

        private Jalmenex.GraphicInterfaces.IVariable DeserializeVariable(PersistenceVariable variableStoreModel)
        {
            // A Guid.Empty id skips the selector and returns EmptyVariable.Instance. Any other id
            // is looked up.
            if (variableStoreModel.Id != Guid.Empty)
                return _variableSelector.GetVariableById(variableStoreModel.Id);

            return EmptyVariable.Instance;
        }
    }
}
