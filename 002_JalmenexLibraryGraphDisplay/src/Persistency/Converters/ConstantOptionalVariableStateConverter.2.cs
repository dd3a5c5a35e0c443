using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    /// <summary>
    /// Stores a constant together with an optional variable reference. On load the variable is
    /// looked up again by id through the host variable manager, so only the stored id affects the
    /// result.
    /// </summary>
    internal sealed class ConstantOptionalVariableStateConverter : IPropertySerializer
    {
        private readonly IHostVariableManager _host;

        public ConstantOptionalVariableStateConverter(IHostVariableManager host)
        {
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

        public object Deserialize(object propertyStoreModel, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot = null)
        {
            var state = propertyStoreModel as PersistenceConstantOptionalVariableState ?? throw new ArgumentException(nameof(propertyStoreModel));
            // There are three cases. With no stored variable the result is null. A Guid.Empty id
            // gives the EmptyVariable.Instance sentinel without calling the host. Any other id is
            // resolved by _host.GetVariable.
            IVariable variable = state.Variable != null ?
                (state.Variable.Id == Guid.Empty ? EmptyVariable.Instance : _host.GetVariable(state.Variable.Id))
                : null;
            return new ConstantOptionalVariableState { Constant = state.Constant, Variable = variable };
        }

        public object Serialize(object propertyValue)
        {
            // Serialize accepts any IConstantOptionalVariableState, which is a wider check than
            // the one in CanSerialize.
            if (!(propertyValue is IConstantOptionalVariableState state))
            {
                throw new ArgumentException(nameof(propertyValue));
            }
            IVariable? variable = state.Variable;
            // The name, type text and class name are written to the record, but Deserialize reads
            // back only the Id.
            var persistenceVariable = variable != null ? new PersistenceVariable(variable.Id, variable.Name, variable.Type.ToString(), variable.GetType().ToString()) : null;
            return new PersistenceConstantOptionalVariableState(state.Constant, persistenceVariable);
        }

    }
}
