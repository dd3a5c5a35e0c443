/*
 * Makes a device take its Ethernet settings. If the device family has an apply parameter, the
 * service builds that parameter from the Ethernet container description and sends it with the
 * value "1"; if it has none, the device is rebooted instead. The description items from the
 * repository are searched in three steps: the descriptor for the parameter id, then the NODE whose
 * DESCRIPTOR property matches that descriptor's name, then the PROPERTY section named by that
 * node. The section, the descriptor and the start Modbus register together form the Parameter that
 * goes to the logic context.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.EthernetSettings;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings
{
    internal class ApplySettingsService : IApplySettingsService
    {
        private readonly ContainersVer2System _containersVer2System;
        private readonly ILogicContextAdapter _logicContext;
        private readonly IEthernetContainerRepository _ethernetContainerRepo;
        private readonly IFindParameterDescriptorService _findParameterDescriptor;
        private readonly IFindPropertySectionService _findPropertySection;
        private readonly FindApplyParameterService _findApplyParameterService;

        public ApplySettingsService(ContainersVer2System containersVer2System, ILogicContextAdapter logicContext,
            IEthernetContainerRepository ethernetContainerRepo,
            IFindParameterDescriptorService findParameterDescriptor,
            IFindPropertySectionService findPropertySection)
        {
            _containersVer2System = containersVer2System ?? throw new ArgumentNullException(nameof(containersVer2System));
            _logicContext = logicContext ?? throw new ArgumentNullException(nameof(logicContext));
            _ethernetContainerRepo = ethernetContainerRepo ?? throw new ArgumentNullException(nameof(ethernetContainerRepo));
            _findParameterDescriptor = findParameterDescriptor;
            _findPropertySection = findPropertySection;
            _findApplyParameterService = new FindApplyParameterService();
        }

        public async Task Apply(IWin32Window owner)
        {
            // A null id is the no-apply-parameter case, so the reboot runs and the description is
            // never loaded.
            var applyParameterId = _findApplyParameterService.FindByDeviceFamily(_containersVer2System);

            if (applyParameterId == null)
            {
                await _logicContext.RebootDevice(owner);
                return;
            }

            var descriptions = _ethernetContainerRepo.Load().ToList();

            // The nullable id is unwrapped and turned into the string form the descriptor search
            // takes, and null is passed as the third argument.
            var selectedDescriptor = _findParameterDescriptor.FindByParameterId(applyParameterId.Value.ToString(), descriptions, null);

            // Names are compared ordinally, so case matters. If no NODE matches,
            // InvalidOperationException is thrown, and WriteParametersService wraps it in
            // ParametersNotWrittenException.
            var selectedNode = (descriptions.GetItemWithChildren()
                .GetNodes("NODE")).FirstOrDefault(item =>
                string.Equals(item.GetPropertyValue("DESCRIPTOR"), selectedDescriptor.Name, StringComparison.Ordinal))
                               ?? throw new InvalidOperationException();

            // The section is chosen by the node's PROPERTY value from the PROPERTY children of the
            // PROPERTIES nodes.
            var propertySection = _findPropertySection.FindByOpeningAttribute(
                selectedNode.GetPropertyValue("PROPERTY"),
                descriptions.GetNodes("PROPERTIES").GetItemWithChildren()
                    .GetNodes("PROPERTY"));

            // The type joins the section's type and size with the descriptor's mapping mode, and
            // the repository supplies the base Modbus register.
            var parameter = new Parameter(ParameterType.Create(propertySection.GetParameterType(),
                propertySection.GetParameterTypeSize(), selectedDescriptor.GetMappingMode()),
                propertySection, selectedDescriptor, _ethernetContainerRepo.GetStartModbusRegister())
            {
                Value = "1",
            };

            await _logicContext.ApplyEthernetSettings(parameter, owner);
        }
    }
}
