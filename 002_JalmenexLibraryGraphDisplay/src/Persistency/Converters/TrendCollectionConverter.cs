/*
 * Converts a TrendCollection to and from PersistenceTrendCollection, storing each trend's line
 * color, thickness and two variables. Empty variables are written as null. On load, null or
 * Guid.Empty entries become EmptyVariable.Instance, while other ids are resolved through
 * IVariableSelector.
 */
using System;
using System.Linq;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    internal sealed class TrendCollectionConverter : IPropertySerializer
    {
        private readonly IVariableSelector _variableSelector;

        public TrendCollectionConverter(IVariableSelector variableSelector)
        {
            _variableSelector = variableSelector;
        }

        /// <summary>
        /// Any other type throws ArgumentException; the Select is lazy, so trends are serialized
        /// only when the result is enumerated.
        /// </summary>
        public object Serialize(object propertyValue)
            => new PersistenceTrendCollection((propertyValue is TrendCollection collection
                ? collection
                : throw new ArgumentException(nameof(propertyValue))).Trends.Select(SerializeTrend));

        /// <summary>
        /// ToArray resolves every trend's variables during this call.
        /// </summary>
        public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot = null)
            => new TrendCollection((propertyStoreModel is PersistenceTrendCollection collection
                ? collection
                : throw new ArgumentException(nameof(propertyStoreModel))).Trends.Select(DeserializeTrend).ToArray());

        public bool CanSerialize(object propertyValue)
            => propertyValue is TrendCollection;

        public bool CanDeserialize(object propertyStoreModel)
            => propertyStoreModel is PersistenceTrendCollection;

        private static PersistenceTrend SerializeTrend(Trend trend)
        {
            var variable = trend.Variable;
            // An empty trend variable is written as null rather than a record with an empty id;
            // Variable itself is read without a null check.
            var variableStoreModel = variable.IsEmpty
                ? null
                : new PersistenceVariable(variable.Id, variable.Name, variable.Type.ToString(), variable.GetType().ToString());

            var visibilityVariable = trend.VisibilityVariable;
            // The visibility variable may be null or empty, and both cases are saved as null.
            var variability = visibilityVariable == null || visibilityVariable.IsEmpty
                ? null
                : new PersistenceVariable(visibilityVariable.Id, visibilityVariable.Name, visibilityVariable.Type.ToString(), visibilityVariable.GetType().ToString());

            return new PersistenceTrend
            {
                Variable = variableStoreModel,
                LineColor = trend.LineColor,
                LineThickness = trend.LineThickness,
                VisibilityVariable = variability
            };
        }

        private Trend DeserializeTrend(PersistenceTrend trendStoreModel)
        {
            var variableStoreModel = trendStoreModel.Variable;
            // Null records and Guid.Empty ids both load as EmptyVariable.Instance, so either way
            // of marking "no variable" reads back the same.
            var variable = variableStoreModel == null || variableStoreModel.Id == Guid.Empty
                ? ExternalVariables.EmptyVariable.Instance
                : _variableSelector.GetVariableById(variableStoreModel.Id);

            var visibilityStoreModel = trendStoreModel.VisibilityVariable;
            // The same rule applies to visibility, so a trend saved without one reloads with
            // EmptyVariable.Instance rather than null.
            var visibility = visibilityStoreModel == null || visibilityStoreModel.Id == Guid.Empty
                ? ExternalVariables.EmptyVariable.Instance
                : _variableSelector.GetVariableById(visibilityStoreModel.Id);

            return new Trend(variable, trendStoreModel.LineColor, trendStoreModel.LineThickness, visibility);
        }
    }
}
