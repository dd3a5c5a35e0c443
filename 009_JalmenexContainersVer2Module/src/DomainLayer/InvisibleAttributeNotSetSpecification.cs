/*
 * Accepts a node when its parameter descriptor lacks the Invisible custom attribute. The
 * constructor gathers all DESCRIPTOR nodes from the item tree once. Each IsSatisfied call then
 * looks up the node's DESCRIPTOR property among those gathered nodes through the injected service.
 */
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ContainersVer2Module.DomainLayer;

public sealed class InvisibleAttributeNotSetSpecification : IDescriptionNodeSpecification
{
	private readonly List<DescriptionItem> _descriptorNodes;

	private readonly IFindParameterDescriptorService _findDescriptorNodeService;

	public InvisibleAttributeNotSetSpecification(IEnumerable<DescriptionItem> descriptionItems,
		IFindParameterDescriptorService findDescriptorNodeService)
	{
		_descriptorNodes = descriptionItems.GetItemWithChildren().GetNodes(ContainerTags.DESCRIPTOR)
			.ToList();
		_findDescriptorNodeService = findDescriptorNodeService;
	}

	public bool IsSatisfied(DescriptionItem node)
	{
		DescriptorNode descriptorNode = _findDescriptorNodeService.FindByOpeningAttribute(
			node.GetPropertyValue(ContainerTags.DESCRIPTOR), _descriptorNodes);
		// The node is satisfied only when Invisible is absent from the descriptor's custom
		// attributes.
		return !descriptorNode.GetCustomAttributes().Contains(CustomAttributes.Invisible);
	}
}
