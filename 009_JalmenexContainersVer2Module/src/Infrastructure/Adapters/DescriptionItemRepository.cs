/*
 * Loads description items for a device through the host: one Container per supported descriptor
 * file, the link file's items, and the Ethernet interface container if the device declares one.
 * The host supplies file names and device descriptions, and the reader turns each file name into
 * description items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ContainersVer2Module.DomainLayer.Entities;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Container = Jalmenex.ContainersVer2Module.DomainLayer.Entities.Container;
using DescriptionItem = Jalmenex.DeviceContainersVer2.DescriptionItem;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Adapters
{
    class DescriptionItemRepository
    {
        private readonly IParametersContainerModuleHost _host;
        private readonly IDescriptionItemsReader _descriptionItemsReader;

        public DescriptionItemRepository(IParametersContainerModuleHost host, IDescriptionItemsReader descriptionItemsReader)
        {
            _host = host;
            _descriptionItemsReader = descriptionItemsReader ?? throw new ArgumentNullException(nameof(descriptionItemsReader));
        }

        public IEnumerable<Container> LoadAllContainers(Guid deviceInstanceUId)
        {
            // Select is deferred, so the files are read only when the result is enumerated, and
            // read again on every enumeration.
            return _host.GetSupportedContainerDescriptorFileNames(deviceInstanceUId)
                .Select(fileName => new Container(fileName, _descriptionItemsReader.ReadFromFile(fileName)));
        }

        public IEnumerable<DescriptionItem> LoadLinker()
        {
            return _descriptionItemsReader.ReadFromFile(_host.GetLinkFileName());
        }

        public IEnumerable<DescriptionItem> LoadEthernetContainer(Guid deviceInstanceUId)
        {
            // The cast throws InvalidCastException if the device family is not a
            // ContainersVer2System.
            var description = (ContainersVer2System)_host.GetDeviceDescription(deviceInstanceUId).DeviceFamily;
            // SingleOrDefault throws if the device has more than one Ethernet interface
            // description. With none, an empty sequence is returned.
            var ethernetInterfaceDescription = description.DeviceInterfaces.OfType<EthernetInterfaceDescription>()
                .SingleOrDefault();
            if (ethernetInterfaceDescription == null)
            {
                return Enumerable.Empty<DescriptionItem>();
            }
            
            string fileName = _host
                .GetSupportedContainerDescriptorFileNames(deviceInstanceUId, ethernetInterfaceDescription.ContainerUniqueId)
                .SingleOrDefault();
            // If the Ethernet container id maps to more than one file name, SingleOrDefault
            // throws. If it maps to none, the result is an empty sequence.
            return fileName != null ? _descriptionItemsReader.ReadFromFile(fileName) : Enumerable.Empty<DescriptionItem>();
        }
    }
}
