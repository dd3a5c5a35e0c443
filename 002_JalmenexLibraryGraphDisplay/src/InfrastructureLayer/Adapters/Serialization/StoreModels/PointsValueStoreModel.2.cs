/*
 * Stores a sequence of points as a property value tagged with discriminator 2; the list defaults
 * to empty when absent.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class PointsValueStoreModel : BasePropertyValueStoreModel
    {
        public override int Discriminator => 2;
        public IReadOnlyList<PointStoreModel> Points { get; init; } = Array.Empty<PointStoreModel>();
    }
}
