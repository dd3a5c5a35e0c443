/*
 * Stores a list of parameter entries as a property value tagged with discriminator 11; the list
 * defaults to empty.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class ParametersValueStoreModel : BasePropertyValueStoreModel
    {
        public override int Discriminator => 11;
        public IReadOnlyList<ParameterStoreModel> Parameters { get; init; } = Array.Empty<ParameterStoreModel>();
    }
}
