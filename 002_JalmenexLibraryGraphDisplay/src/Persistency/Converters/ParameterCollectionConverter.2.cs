/*
 * Converts a ParameterCollection to and from PersistenceParameterCollection, copying each
 * parameter's formatting fields, its string list and its two variables. Variables are saved with
 * id, name and type strings but restored only by id. An empty Guid maps to the shared
 * EmptyVariable instance, and any other id goes through IVariableSelector. A wrong input type
 * throws ArgumentException from inside the expression.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    internal sealed class ParameterCollectionConverter : IPropertySerializer
    {
        private readonly IVariableSelector _variableSelector;

        public ParameterCollectionConverter(IVariableSelector variableSelector)
        {
            _variableSelector = variableSelector;
        }

        /// <summary>
        /// The pattern match either yields the collection or throws, so Select always runs on a
        /// ParameterCollection; the Select itself is lazy.
        /// </summary>
        public object Serialize(object propertyValue) 
            => new PersistenceParameterCollection((propertyValue is ParameterCollection collection ? collection : throw new ArgumentException(nameof(propertyValue))).Parameters.Select(SerializeParameter));

        /// <summary>
        /// ToArray makes every parameter deserialize immediately, including its variable lookups.
        /// </summary>
        public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot = null) 
            => new ParameterCollection((propertyStoreModel is PersistenceParameterCollection collection ? collection : throw new ArgumentException(nameof(propertyStoreModel))).Parameters.Select(DeserializeParameter).ToArray());

        public bool CanSerialize(object propertyValue) 
            => propertyValue is ParameterCollection;
        public bool CanDeserialize(object propertyStoreModel) 
            => propertyStoreModel is PersistenceParameterCollection;

        private static PersistenceParameter SerializeParameter(Parameter parameter)
        {
            // Only each string item's text and bound value are kept; Variable and Visibility must
            // be non-null, since SerializeVariable reads their members directly.
            return new PersistenceParameter
            {
                CharactersCount = parameter.CharactersCount,
                DecimalPlaces = parameter.DecimalPlaces,
                DisplayFormat = parameter.DisplayFormat,
                MeasuringUnit = parameter.MeasuringUnit,
                StringList = new() { Strings = parameter.Strings.Strings.Select(SerializeDynamicString).ToArray() },
                Name = parameter.Name,
                Variable = SerializeVariable(parameter.Variable),
                Visibility = SerializeVariable(parameter.Visibility)
            };
        }
        private Parameter DeserializeParameter(PersistenceParameter parameterStoreModel)
        {
            // StringGroupItems gets a lazy Select that replaces the default single item, so new
            // item instances are built each time the group is enumerated.
            var stringGroup = new Models.StringGroup
            {
                StringGroupItems = parameterStoreModel.StringList.Strings.Select(DeserializeDynamicString)
            };

            // Argument order differs from the store model's field order: name, unit, character
            // count, decimal places, variable, visibility, format, strings.
            var parameter = new Parameter(
                parameterStoreModel.Name, 
                parameterStoreModel.MeasuringUnit, 
                parameterStoreModel.CharactersCount, 
                parameterStoreModel.DecimalPlaces, 
                DeserializeVariable(parameterStoreModel.Variable),
                DeserializeVariable(parameterStoreModel.Visibility), 
                parameterStoreModel.DisplayFormat, 
                stringGroup);

            return parameter;
        }

        private static Models.StringGroupItem DeserializeDynamicString(PersistenceDynamicString dynamicStringStoreModel) =>
            new()
            {
                BindedVariableValue = dynamicStringStoreModel.VariableValue,
                StringValue = dynamicStringStoreModel.Value
            };

        private static PersistenceDynamicString SerializeDynamicString(IStringGroupItem s) =>
            new()
            {
                Value = s.StringValue,
                VariableValue = s.BindedVariableValue
            };

        private static PersistenceVariable SerializeVariable(IVariable variable)
            => new(variable.Id, variable.Name, variable.Type.ToString(), variable.GetType().ToString());

        /// <summary>
        /// Guid.Empty marks no variable; for example, a parameter saved without a bound variable
        /// reloads with EmptyVariable.Instance without calling the selector.
        /// </summary>
        private IVariable DeserializeVariable(PersistenceVariable variableStoreModel)
            => variableStoreModel.Id == Guid.Empty
                ? ExternalVariables.EmptyVariable.Instance
                : _variableSelector.GetVariableById(variableStoreModel.Id);
    }
}
