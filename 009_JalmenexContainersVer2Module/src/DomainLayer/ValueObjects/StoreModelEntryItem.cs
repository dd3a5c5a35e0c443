/*
 * Keeps a snapshot of model entries and hands it to the parameters host when saved.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;

namespace Jalmenex.ContainersVer2Module.DomainLayer.ValueObjects
{
    internal sealed class StoreModelEntryItem : IEntryItem
    {
        readonly List<IModelInfo> _storeModels;
        readonly IParametersContainerModuleHost _host;

        public StoreModelEntryItem(IEnumerable<IModelInfo> storeModels, IParametersContainerModuleHost host)
        {
            // The sequence is copied when the item is built, so later changes to the source do not
            // alter what Save sends.
            _storeModels = storeModels.ToList();
            _host = host;
        }

        public void Save()
        {
            _host.SetDifferenceModels(_storeModels);
        }
    }
}
