/*
 * Accepts a node when the unique ID of its parameter descriptor appears in the given list of
 * visible IDs. Descriptor nodes and the list are copied once in the constructor. Each check looks
 * up the node's DESCRIPTOR property among those descriptor nodes.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.DeviceContainersVer2;

namespace Jalmenex.ContainersVer2Module.DomainLayer;

internal sealed class VisibleParameterListSpecification : IDescriptionNodeSpecification
{
	private readonly List<DescriptionItem> _descriptorNodes;

	private readonly IFindParameterDescriptorService _findDescriptorNodeService;
	private readonly List<int> _visibleParameters;

	public VisibleParameterListSpecification(IEnumerable<DescriptionItem> descriptionItems,
		IFindParameterDescriptorService findDescriptorNodeService, IEnumerable<int> visibleParameters)
	{
		_descriptorNodes = descriptionItems.GetItemWithChildren().GetNodes(ContainerTags.DESCRIPTOR).ToList();
		_findDescriptorNodeService = findDescriptorNodeService;
		_visibleParameters = visibleParameters.ToList();
	}

	public bool IsSatisfied(DescriptionItem node)
	{
		DescriptorNode descriptorNode = _findDescriptorNodeService.FindByOpeningAttribute(
			node.GetPropertyValue(ContainerTags.DESCRIPTOR), _descriptorNodes);
		int uniqueId = descriptorNode.GetUniqueId();
		// This is a linear search. For example, with visible IDs [3, 8], a descriptor whose unique
		// ID is 8 is satisfied and one whose ID is 5 is not.
		return _visibleParameters.IndexOf(uniqueId) >= 0;
	}
}
