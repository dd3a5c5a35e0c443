/*
 * Adapts a host variable manager to IVariableSelector by forwarding each lookup and selection call
 * unchanged to the host given at construction.
 */
using System;
using System.Collections.Generic;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal class VariableSelector : IVariableSelector
    {
        private readonly IHostVariableManager _host;

        public VariableSelector(IHostVariableManager host)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }

            _host = host;
        }

        public IVariable GetVariableById(Guid variableId)
        {
            return _host.GetVariable(variableId);
        }

        /// <summary>
        /// Passes the allowed variable types and the current variable straight to the host; what
        /// comes back, including when nothing is picked, is decided by the host.
        /// </summary>
        public IVariable SelectVariable(IEnumerable<VariableType> variableTypes, IVariable current)
        {
            return _host.SelectVariable(variableTypes, current);
        }

        public IEnumerable<IVariable> SelectVariables(IEnumerable<VariableType> variableTypes, IVariable current)
        {
            return _host.SelectVariables(variableTypes, current);
        }
    }

}
