/*
 * Strips a known prefix and postfix from a variable name, each one only when it is non-empty and
 * actually present.
 */
using Jalmenex.InterfaceRs485.Application;

namespace Jalmenex.InterfaceRs485.InfrastructureLayer.Adapters
{
    internal class VariableNameFormatter : IVariableNameFormatter
    {
        /// <summary>
        /// The prefix is removed first and the postfix is then checked on what remains. For
        /// example, "pre_Speed_post" with "pre_" and "_post" gives "Speed", and "Speed_post" with
        /// the same arguments gives "Speed". A name that lacks either part keeps it unchanged.
        /// </summary>
        public string GetCleanVariableName(string variableName, string prefix, string postfix)
        {
            if (!string.IsNullOrEmpty(prefix) && variableName.StartsWith(prefix))
            {
                variableName = variableName.Substring(prefix.Length);
            }

            if (!string.IsNullOrEmpty(postfix) && variableName.EndsWith(postfix))
            {
                variableName = variableName.Substring(0, variableName.Length - postfix.Length);
            }

            return variableName;
        }
    }
}
