/*
 * Converts between the visualization library's variable model and the ProgramRelayFbd message
 * contracts. A contract variable descriptor becomes an ExternalVariable, the two VariableType
 * enums are mapped to each other member by member, and a visualization criteria object becomes its
 * contract counterpart. The descriptor and criteria conversions both go through the enum mappings,
 * so a type value missing from either switch makes them throw as well.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using IdeContracts = ProgramRelayFbd.Messages;
using VisualizationVariableType = Jalmenex.GraphicInterfaces.VariableType;
using ContractVariableType = ProgramRelayFbd.Messages.VariableType;
using Jalmenex.LibraryGraphDisplay.Criteria;
using Contract = ProgramRelayFbd.Messages;

namespace Jalmenex.LibraryGraphDisplay
{
    public static class HostExtensions
    {
        /// <summary>
        /// The IsEmpty flag is copied as given. An unmapped Type throws ArgumentException before
        /// any variable is built.
        /// </summary>
        public static IVariable ToVisualization(this IdeContracts.VariableData desc)
        {
            return new ExternalVariable(desc.UniqueId, desc.NameVariable, desc.IsEmpty, desc.Type.ToVisualization());
        }

        public static ContractVariableType ToContract(this VisualizationVariableType type)
        {
            return type switch
            {
                VisualizationVariableType.Discrete => ContractVariableType.Discrete,
                VisualizationVariableType.Float => ContractVariableType.Float,
                VisualizationVariableType.Int => ContractVariableType.Int,
                VisualizationVariableType.Blob => ContractVariableType.Blob,
                VisualizationVariableType.String => ContractVariableType.String,
                _ => throw new ArgumentException(type.ToString()),
            };
        }

        public static VisualizationVariableType ToVisualization(this ContractVariableType type)
        {
            return type switch
            {
                ContractVariableType.Discrete => VisualizationVariableType.Discrete,
                ContractVariableType.Float => VisualizationVariableType.Float,
                ContractVariableType.Int => VisualizationVariableType.Int,
                ContractVariableType.Blob => VisualizationVariableType.Blob,
                ContractVariableType.String => VisualizationVariableType.String,
                _ => throw new ArgumentException(type.ToString()),
            };
        }

        /// <summary>
        /// Only VariableTypeCriteria is converted: a criteria for Float yields a contract
        /// VariableTypeCriteria for ContractVariableType.Float. Any other subtype throws
        /// NotSupportedException naming its full type, and a null argument fails on GetType.
        /// </summary>
        public static IdeContracts.Criteria.BaseCriteria To(this BaseCriteria baseCriteria)
        {
            if(baseCriteria is VariableTypeCriteria visualizationHostVariableTypeCriteria)
            {
                return new Contract.Criteria.VariableTypeCriteria(visualizationHostVariableTypeCriteria.VariableType.ToContract());
            }

            throw new NotSupportedException(baseCriteria.GetType().FullName);
        }
    }
}
