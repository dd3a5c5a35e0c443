using System;
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    /// <summary>
    /// Passes variable lookup and selection straight to the editor host, so this editor never holds
    /// the host program's variable list.
    /// </summary>
    internal class VariableSelector : IVariableSelector
    {
        private readonly IVisualizationEditorHost _host;

        public VariableSelector(IVisualizationEditorHost host)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            _host = host;
        }

        public IVariableDescriptor GetVariableDescriptor(Guid idVariableDescriptor)
        {
            return _host.GetVariableDescriptor(idVariableDescriptor);
        }

        /// <summary>
        /// The host decides how the user picks; variableTypes limits the choice and current is the
        /// present selection.
        /// </summary>
        public IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes,
            IVariableDescriptor current)
        {
            return _host.SelectVariableDescriptor(variableTypes, current);
        }
    }

}
