/*
 * Declares a source that produces a sequence of savable entry items.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IEntryItemFactory
    {
        IEnumerable<IEntryItem> CreateEntryItems();
    }
}
