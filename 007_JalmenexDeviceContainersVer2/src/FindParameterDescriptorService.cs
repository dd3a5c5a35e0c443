/*
 * Finds a descriptor section either by an opening attribute, through a node search service, or by
 * matching a parameter id on descriptor nodes, and wraps the found node in a DescriptorSection.
 */
using System.Linq;
using Jalmenex.DeviceContainersVer2.Entities;

namespace Jalmenex.DeviceContainersVer2
{
    public sealed class FindParameterDescriptorService : IFindParameterDescriptorService
    {
        private readonly FindNodeByAttributeService _findNodeByAttributeService;

        public FindParameterDescriptorService()
        {
            // Each instance builds and owns its own search service rather than receiving one.
            _findNodeByAttributeService = new FindNodeByAttributeService();
        }

        public DescriptorSection FindByOpeningAttribute(string openingAttribute, System.Collections.Generic.IEnumerable<DescriptionItem> descriptorNodes)
        {
            return DescriptorSection
                .FromDescriptorNode(_findNodeByAttributeService.Find(descriptorNodes, openingAttribute));
        }
        public DescriptorSection FindByParameterId(string parameterId, System.Collections.Generic.IEnumerable<DescriptionItem> descriptorItems)
        {
            return DescriptorSection
                .FromDescriptorNode(descriptorItems
                .GetNodes("DESCRIPTOR")
                .FirstOrDefault(item => theSameParameterId(item)));

            // String == is an ordinal, case-sensitive comparison.
            bool theSameParameterId(DescriptionItem item) => item.GetPropertyValue("M0x0d") == parameterId;
        }
    }
}
