/*
 * Immutable pair of a plain struct value and a variable id, compared by those two members. An
 * empty id means there is no variable reference, and then Value is the one that counts.
 */
using System;
using System.Collections.Generic;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.Visualization.Elements.ElementProperties
{
    public sealed class PropertyValueObject<TValue> : ValueObject<PropertyValueObject<TValue>>
        where TValue : struct
    {
        public TValue Value { get; init; }

        public Guid VariableId { get; init; }

        public PropertyValueObject(TValue value, Guid variableId)
        {
            Value = value;
            VariableId = variableId;
        }

        public static PropertyValueObject<TValue> FromElementPropertyValue(object value)
        {
            // Non-descriptors are converted with Convert.ChangeType, which throws for null or
            // non-convertible input; a descriptor keeps only its UniqueId and leaves Value at
            // default.
            if (!(value is IVariableDescriptor descriptor))
                return new PropertyValueObject<TValue>((TValue)Convert.ChangeType(value, typeof(TValue)), Guid.Empty);

            return new PropertyValueObject<TValue>(default, descriptor.UniqueId);
        }

        public bool IsVariableReferenceDefined()
        {
            return VariableId != Guid.Empty;
        }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            yield return VariableId;
            yield return Value;
        }
    }
}
