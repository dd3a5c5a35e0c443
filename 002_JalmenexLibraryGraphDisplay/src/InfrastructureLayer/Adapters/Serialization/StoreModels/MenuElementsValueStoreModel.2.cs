/*
 * Stores a control's menu entries as a property value tagged with discriminator 8; the list
 * defaults to empty when absent.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class MenuElementsValueStoreModel : BasePropertyValueStoreModel
    {
        public override int Discriminator => 8;
        public IReadOnlyList<MenuElementStoreModel> Elements { get; init; } = Array.Empty<MenuElementStoreModel>();
    }
}
