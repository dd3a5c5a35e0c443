/*
 * Stores a list of dynamic strings as a property value tagged with discriminator 6; the list
 * defaults to empty.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class DynamicStringsValueStoreModel : BasePropertyValueStoreModel
    {
        public override int Discriminator => 6;
        public IReadOnlyList<DynamicStringStoreModel> Strings { get; init; } = Array.Empty<DynamicStringStoreModel>();
    }
}
