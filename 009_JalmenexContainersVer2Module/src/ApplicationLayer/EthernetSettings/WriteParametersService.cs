/*
 * Writes a catalog's parameters to the device and then applies them so the Ethernet settings take
 * effect. Parameters flagged CanNotWrite are left out of the write. Only an
 * InvalidOperationException from the apply step is wrapped in ParametersNotWrittenException, with
 * a resource message; errors from the write itself and other apply errors pass through unchanged.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.Entities;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings
{
    internal class WriteParametersService
    {
        private readonly IApplySettingsService _applySettingsService;

        public WriteParametersService(IApplySettingsService applySettingsService)
        {
            _applySettingsService = applySettingsService ?? throw new ArgumentNullException(nameof(applySettingsService));
        }
        
        public async Task WriteFromCatalog(ParametersCatalogModel catalogModel,
            ILogicContextAdapter logicContextAdapter, IWin32Window owner)
        {
            await logicContextAdapter.WriteParameters(catalogModel.Catalog.GetAllParameters().Where(item => !item.CanNotWrite), owner);
            try
            {
                // Apply runs only after the write has finished, so a failed write means nothing is
                // applied.
                await _applySettingsService.Apply(owner);
            }
            catch (InvalidOperationException ex)
            {
                throw new ParametersNotWrittenException(Properties.Resources.WriteParametersWithError, ex);
            }
        }
    }
}
