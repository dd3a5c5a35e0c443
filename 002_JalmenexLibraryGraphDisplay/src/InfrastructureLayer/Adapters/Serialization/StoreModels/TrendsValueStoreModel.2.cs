/*
 * Stores a list of trend lines as a property value tagged with discriminator 9; the list defaults
 * to empty when absent.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class TrendsValueStoreModel : BasePropertyValueStoreModel
    {
        public override int Discriminator => 9;
        public IReadOnlyList<TrendStoreModel> Trends { get; init; } = Array.Empty<TrendStoreModel>();
    }
}
