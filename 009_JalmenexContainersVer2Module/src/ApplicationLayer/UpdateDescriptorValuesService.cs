/*
 * Copies link modifier attributes from a linker description onto the parameter descriptors of each
 * container. For each container, it collects the CONTAINERS property names whose value equals the
 * container's name and keeps the links whose link point refers to one of those names. Each kept
 * link is resolved to a node, either by index or by value. The node's descriptor is then found,
 * and the modifier's name and value are written onto it as a property. A missing CONTAINERS or
 * LINKS node, or a node that cannot be resolved, throws InvalidOperationException.
 */
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer;

public class UpdateDescriptorValuesService
{
	private readonly IFindParameterDescriptorService _findParameterDescriptorService;

	public UpdateDescriptorValuesService(IFindParameterDescriptorService findParameterDescriptorService)
	{
		_findParameterDescriptorService = findParameterDescriptorService;
	}
	
	public void UpdateByLinkerDescriptionItems(IEnumerable<DescriptionItem> linkerDescriptionItems, 
												IEnumerable<IEnumerable<DescriptionItem>> containersDescriptionItems)
	{
		// Materialised once so the loops below do not re-enumerate the caller's sequences.
		containersDescriptionItems = containersDescriptionItems.ToList();
		linkerDescriptionItems = linkerDescriptionItems.ToList();
		foreach (IEnumerable<DescriptionItem> containerDescriptionItems in containersDescriptionItems)
		{
			List<DescriptionItem> items = containerDescriptionItems.ToList();
			// CONTAINERS and LINKS are looked up again for every container, but they give the same
			// result each time because the linker items do not change.
			DescriptionItem containersNode = linkerDescriptionItems.GetNodes(ContainerTags.CONTAINERS).SingleOrDefault()
					?? throw new InvalidOperationException();
			var links = linkerDescriptionItems.GetNodes(ContainerTags.LINKS).SingleOrDefault()
					?.GetAllLinksWithModifiers()
					?? throw new InvalidOperationException();
			
			string containerName = items.GetContainerName();
			var names = containersNode.GetPropertyNamesByValue(containerName);
			
			// Names are compared culture-sensitively against the link point's container name.
			foreach ((Modifier attribute, LinkPoint linkPoint) valueTuple in links.Where(item => names.Any(name => string.Equals(name, item.Item2.ContainerName, StringComparison.CurrentCulture))))
			{
				// A NodeIndex of -1 means the link refers to its node by value instead of by
				// position.
				DescriptionItem descriptionItem = valueTuple.linkPoint.NodeIndex == -1
					? FindNodeByNodeValue(valueTuple.linkPoint.Value, items)
					: FindNodeByNodeIndex(valueTuple.linkPoint.NodeIndex, items);
				// Takes the node's DESCRIPTOR property and matches it against the children of
				// DESCRIPTORS in the same container.
				DescriptionItem searchResult = _findParameterDescriptorService
					.FindByOpeningAttribute(descriptionItem.GetPropertyValue(
							ContainerTags.DESCRIPTOR),
						items.GetNodes(ContainerTags.DESCRIPTORS)
							.GetItemWithChildren()).DescriptorNode;
				// Mutates the descriptor item in place, so the caller's container items see the
				// new value.
				searchResult.SetPropertyValue(valueTuple.attribute.Name, valueTuple.attribute.Value);
			}
		}
	}

	/// <summary>
	/// The index counts only nodes under NODE_KAT that contain a value. An index out of range gives
	/// null and throws.
	/// </summary>
	private static DescriptionItem FindNodeByNodeIndex(int nodeIndex, IEnumerable<DescriptionItem> containerDescriptionItems)
	{
		return containerDescriptionItems.GetNodes(ContainerTags.NODE_KAT).GetItemWithChildren()
				.WhereNodeContainsValue().ElementAtOrDefault(nodeIndex) 
				?? throw new InvalidOperationException();
	}
	
	/// <summary>
	/// SingleOrDefault throws when more than one node has this value, and the null check throws
	/// when none does.
	/// </summary>
	private static DescriptionItem FindNodeByNodeValue(string nodeValue, IEnumerable<DescriptionItem> containerDescriptionItems)
	{
		return containerDescriptionItems.GetNodes(ContainerTags.NODE_KAT).GetItemWithChildren()
				.WhereNodeContainsValue().SingleOrDefault(item => string.Equals(nodeValue, item.GetPropertyValue(ContainerTags.VALUE),
					StringComparison.CurrentCulture)) 
				?? throw new InvalidOperationException();
	}
}
