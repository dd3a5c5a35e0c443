/*
 * Decides whether a parameter is active by comparing another parameter's current value with the
 * value named in its UsageDependsOn rule.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using UniversalInputOutputModule.Models;

namespace UniversalInputOutputModule.Helper
{
    static class ParameterUsageFiltration
    {
        internal static bool ShouldParameterBeUsed(ParameterModel parameterToFilter,
                                                   IEnumerable<ParameterModel> otherParameters,
                                                   Func<string, TypeConverter> getTypeConverter)
        {
            var usageDependency = parameterToFilter.ParameterDescriptor.UsageDependsOn;

            // A parameter without a dependency rule is always used.
            if (usageDependency == null)
                return true;

            // SingleOrDefault throws if two other parameters share that name; a missing
            // controlling parameter, or one with a null value, leaves this parameter usable.
            var parameterAffectsUsage = otherParameters.SingleOrDefault(p => p.ParameterDescriptor.Name == usageDependency.ParameterByName);

            if (parameterAffectsUsage?.ParameterValue == null)
                return true;

            var typeConverter = getTypeConverter(parameterAffectsUsage.ParameterDescriptor.TypeName);
            // The rule's value is converted through the controlling parameter's own type
            // converter, so for an int32 parameter "5" becomes the Int32 5 and Equals against a
            // stored Int32 5 is true.
            var desiredValue = typeConverter.ConvertFrom(usageDependency.UsableWhenValueIs);

            //Проверяем равенство: если равно, когда должно быть равно
            return (usageDependency.ShouldBeEqual && (parameterAffectsUsage.ParameterValue.Equals(desiredValue))) ||
                   //или не равно, когда не равно
                   (!usageDependency.ShouldBeEqual && !(parameterAffectsUsage.ParameterValue.Equals(desiredValue)));
        }
    }
}
