/*
 * Reads a catalog's parameters from the device through the logic context, then passes the same
 * list to the presenter so the view models show the read values.
 */
using System.Linq;
using System.Threading.Tasks;
using Jalmenex.ContainersVer2Module.Entities;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings
{
    internal class ReadParametersService
    {
        public async Task ReadFromCatalog(ParametersCatalogModel catalogModel,
            ILogicContextAdapter logicContextAdapter, IEthernetSettingsPresenter presenter)
        {
            var parameters = catalogModel.Catalog.GetAllParameters().ToList();

            // The list is built once beforehand, so the adapter and the presenter get the same
            // Parameter objects and the catalog is not enumerated twice.
            await logicContextAdapter.ReadParameters(parameters);

            presenter.UpdateParameterViewModels(parameters);
        }
    }
}
