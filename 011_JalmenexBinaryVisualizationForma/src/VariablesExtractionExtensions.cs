/*
 * Collects the variable ids bound on user graphic screens, taken from interactive element variable
 * properties and from variable-driven transitions, and reduces them to one entry per id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.BinaryVisualizationFormat
{
    internal static class VariablesExtractionExtensions
    {
        public static IEnumerable<VariableWithBindingInfo> SelectAllBindedVariables(this IList<IUserGraphicScreen> screens)
        {
            // Control entries come before transition entries, and grouping keeps first-appearance
            // order, so ids seen on controls are listed first.
            return SelectControlsVariables(screens).Concat(SelectTransitionsVariables(screens)).SelectUniqueVariablesWithBindingRules();
        }

        /// <summary>
        /// Each id in a variable property yields one entry. It is read-write only when the control
        /// does not force its bindings to readonly and the property itself is a read-write binding,
        /// so it is false whenever IsSetsVariableBindingToReadonly is true.
        /// </summary>
        public static IEnumerable<VariableWithBindingInfo> SelectControlsVariables(this IEnumerable<IUserGraphicScreen> screens)
        {
            return screens
                .SelectMany(screen => screen.InteractiveElements, (screen, control) => new
                {
                    screen,
                    control
                })
                .Select(a => new
                {
                    a,
                    isReadWriteControl = !a.control.IsSetsVariableBindingToReadonly
                })
                .SelectMany(a => a.a.control.Properties.OfType<IVariableProperty>(),
                    (a, variableProperty) => new
                    {
                        a,
                        variableProperty
                    })
                .Select(a => new
                {
                    a,
                    isReadWriteVariable = a.variableProperty.IsReadWriteBinding
                })
                .SelectMany(a => a.a.variableProperty.VariablesIds,
                    (a, variable) => new VariableWithBindingInfo(variable, a.a.a.isReadWriteControl &&
                                                                           a.isReadWriteVariable));
        }

        /// <summary>
        /// Only ITransitionByVariable transitions count, and each one is treated as read-write.
        /// </summary>
        public static IEnumerable<VariableWithBindingInfo> SelectTransitionsVariables(this IEnumerable<IUserGraphicScreen> screens)
        {
            return screens.SelectMany(s => s.Transitions)
                .OfType<ITransitionByVariable>()
                .Select(t => new VariableWithBindingInfo(t.Variable.Id, true));
        }

        /// <summary>
        /// Empty Guids are dropped, and among duplicates a read-write entry wins. For example, id A
        /// as false from a control plus A as true from a transition gives one entry, A true.
        /// </summary>
        public static IEnumerable<VariableWithBindingInfo> SelectUniqueVariablesWithBindingRules(this IEnumerable<VariableWithBindingInfo> variables)
        {
            return variables
                .Where(v => v.Id != Guid.Empty)
                .GroupBy(v => v.Id)
                .Select(g => g.FirstOrDefault(v => v.IsReadWrite) ?? g.First());
        }
    }
}
