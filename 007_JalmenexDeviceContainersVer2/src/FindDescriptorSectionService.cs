/*
 * Wraps description items into DescriptorSection objects in one of two ways. By opening attribute,
 * the lookup goes through FindNodeByAttributeService, which throws InvalidOperationException when
 * nothing matches. By parameter id, each DESCRIPTOR node's M0x0d property is compared and the
 * result is null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;

namespace Jalmenex.DeviceContainersVer2
{
    public sealed class FindDescriptorSectionService
        : IFindParameterDescriptorService
    {
        private readonly FindNodeByAttributeService _findNodeByAttributeService;

        public FindDescriptorSectionService()
        {
            _findNodeByAttributeService = new FindNodeByAttributeService();
        }

        public DescriptorSection FindByOpeningAttribute(string openingAttribute, IEnumerable<DescriptionItem> descriptorNodes)
        {
            return new DescriptorSection(
                _findNodeByAttributeService.Find(descriptorNodes, openingAttribute));
        }

        public DescriptorSection FindByParameterId(string parameterId, IEnumerable<DescriptionItem> descriptorItems, IGetCurrentLanguage getCurrentLanguage = null)
        {
            // The id is compared as exact ordinal text. Casing and notation must match exactly,
            // and the first matching node wins.
            var descriptorNode = descriptorItems.GetItemWithChildren()
                .GetNodes("DESCRIPTOR")
                .FirstOrDefault(item => string.Equals(item.GetPropertyValue("M0x0d"), parameterId, StringComparison.Ordinal));

            return descriptorNode == null ? null : new DescriptorSection(descriptorNode, getCurrentLanguage);
        }
    }
}
