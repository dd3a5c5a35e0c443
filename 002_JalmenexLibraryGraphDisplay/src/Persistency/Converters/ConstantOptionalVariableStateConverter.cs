/*
 * Stores a constant together with an optional variable reference, and rebuilds it through the host
 * variable manager.
 */
using System;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    internal sealed class ConstantOptionalVariableStateConverter : IPropertySerializer
    {
        private readonly IHostVariableManager _host;
        public ConstantOptionalVariableStateConverter(IHostVariableManager host)
        {
            // The host is required, and a null argument throws.
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public bool CanDeserialize(object propertyStoreModel)
        {
            return propertyStoreModel is PersistenceConstantOptionalVariableState;
        }

        public bool CanSerialize(object propertyValue)
        {
            return propertyValue is ConstantOptionalVariableState;
        }

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, Jalmenex.GraphicInterfaces.IVisualizationRoot visualizationRoot = null!)
        {
            if (propertyStoreModel is not PersistenceConstantOptionalVariableState constantOptionalVariableStoreModel) throw new ArgumentException(nameof(propertyStoreModel));

            // A missing variable model stays null. A model whose id is Guid.Empty becomes
            // EmptyVariable.Instance without consulting the host. Any other id is resolved through
            // _host.GetVariable.
            var variable = constantOptionalVariableStoreModel.Variable switch
            {
                null => null,
                { Id: var id } when id == Guid.Empty => EmptyVariable.Instance,
                _ => _host.GetVariable(constantOptionalVariableStoreModel.Variable.Id)
            };

            return new ConstantOptionalVariableState { Constant = constantOptionalVariableStoreModel.Constant, Variable = variable };
        }

        public object Serialize(object propertyValue)
        {
            // Serialize accepts any IConstantOptionalVariableState, while CanSerialize reports
            // true only for the concrete ConstantOptionalVariableState.
            if (propertyValue is not Jalmenex.GraphicInterfaces.IConstantOptionalVariableState variableState) throw new ArgumentException(nameof(propertyValue));

            var variable = variableState.Variable;
            // A null variable is written as a null model, which the null case in Deserialize turns
            // back into null.
            var variableStoreModel = variable is null ? null : new PersistenceVariable(variable.Id, variable.Name, variable.Type.ToString(), variable.GetType().ToString());

            return new PersistenceConstantOptionalVariableState(variableState.Constant, variableStoreModel);
        }
    }
}
