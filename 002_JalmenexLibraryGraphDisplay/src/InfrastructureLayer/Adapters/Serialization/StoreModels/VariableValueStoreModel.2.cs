/*
 * Refers to a variable by Guid id and name, keeping its value type and variable type as text, and
 * is tagged with property-value discriminator 4.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class VariableValueStoreModel : BasePropertyValueStoreModel
    {
        public override int Discriminator => 4;
        public Guid Id { get; init; }
        public string Name { get; init; } = string.Empty;
        public string ValueType { get; init; } = string.Empty;
        public string VariableType { get; init; } = string.Empty;
    }
}
