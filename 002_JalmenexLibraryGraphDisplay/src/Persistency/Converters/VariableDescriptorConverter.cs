/*
 * Converts a single IVariable to a PersistenceVariable and back, resolving saved ids through
 * IHostVariableManager rather than a selector.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Converters
{
    internal class VariableDescriptorConverter : IPropertySerializer
    {
        private readonly IHostVariableManager _host;

        public VariableDescriptorConverter(IHostVariableManager host)
        {
            // A null host is rejected at construction, so Deserialize never has to check it.
            _host = host ?? throw new ArgumentNullException(nameof(host));
        }

        public bool CanSerialize(object propertyValue) => propertyValue is IVariable;
        public bool CanDeserialize(object propertyStoreModel) => propertyStoreModel is PersistenceVariable;
        /// <summary>
        /// Guid.Empty maps to EmptyVariable.Instance without asking the host; any other id is
        /// looked up there, and a non-PersistenceVariable throws ArgumentException.
        /// </summary>
        public object Deserialize(object propertyStoreModel, ScreenNamesMapper fullNameToScreen, IVisualizationRoot visualizationRoot = null)
           => (propertyStoreModel is PersistenceVariable variable)
                ? variable.Id == Guid.Empty
                    ? EmptyVariable.Instance
                    : _host.GetVariable(variable.Id)
                : throw new ArgumentException(nameof(propertyStoreModel));

        public object Serialize(object propertyValue)
        {
            if (!(propertyValue is IVariable variable))
            {
                throw new ArgumentException(nameof(propertyValue));
            }
            // Records the runtime class name alongside the id, the name and the Type property's
            // text.
            var type = variable.GetType().ToString();
            return new PersistenceVariable(variable.Id, variable.Name, variable.Type.ToString(), type);
        }
    }
}
