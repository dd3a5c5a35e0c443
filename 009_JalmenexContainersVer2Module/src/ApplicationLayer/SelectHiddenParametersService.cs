/*
 * Works out which node indexes of each container count as hidden and stores them in the linker
 * parameter index repository under the lower-cased container name. SelectByLinker derives them
 * from the LINKS and CONTAINERS nodes of a linker description. SelectByInOutParameterLocations
 * stores the node index of each given parameter's descriptor. Node references that are not numeric
 * are resolved by value through FindNodeIndexByValue, and any reference that cannot be resolved
 * throws InvalidOperationException.
 */
using Jalmenex.ContainersVer2Module.DomainLayer;
using Jalmenex.ContainersVer2Module.DomainLayer.Interfaces;
using Jalmenex.ContainersVer2Module.DomainLayer.Services;
using Jalmenex.ContainersVer2Module.Properties;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ContainersVer2Module.ApplicationLayer;

internal class SelectHiddenParametersService
{
	private readonly ILinkerParameterIndexRepository _hiddenParameterIndexRepo;

	private readonly IFindNodeIndexService _findNodeIndexService;

	private readonly IContainerNodesRepository _containerNodesRepository;

	public SelectHiddenParametersService(ILinkerParameterIndexRepository hiddenParameterIndexRepository, 
		IFindNodeIndexService findNodeIndexService, IContainerNodesRepository containerNodesRepository)
	{
		_hiddenParameterIndexRepo = hiddenParameterIndexRepository;
		_findNodeIndexService = findNodeIndexService;
		_containerNodesRepository = containerNodesRepository;
	}

	public void SelectByLinker(IEnumerable<DescriptionItem> descriptionItems)
	{
		var list = descriptionItems.ToList();
		// Single throws unless there is exactly one LINKS node; the CONTAINERS lookup below
		// follows the same rule.
		DescriptionItem links = list.GetNodes("LINKS").Single();

		// For each CONTAINERS property, Item1 selects the links where it is destination or source,
		// and Union drops duplicate links. Item2 is the container name used to resolve indexes and
		// to group the results. Each link becomes (container, (link tag, node index)), where a
		// numeric link value is taken as the index directly and any other value is searched among
		// the container's nodes.
		foreach (var group in list
					.GetNodes("CONTAINERS").Single().GetAllPropertyValues()
					.SelectMany(containerNames => links.GetContainerLinksAsDestination(containerNames.Item1)
									.Union(links.GetContainerLinksAsSource(containerNames.Item1))
									.Select(
										link => (containerNames.Item2,
											(link.Item1,
												int.TryParse(link.Item2, out int num)
													? num
													: FindNodeIndexByValue(link.Item2, containerNames.Item2)))))
					.GroupBy(result => result.Item1))
		{
			// Lower-cased so keys match those stored by SelectByInOutParameterLocations.
			string containerName = group.Key.ToLowerInvariant();
			// An index is hidden only if no link reaching it carries the PARAM tag, compared
			// case-insensitively. For example, index 5 reached by links tagged X and PARAM is kept
			// visible, while index 7 reached only by X is stored as hidden.
			IEnumerable<int> hiddenIndexes = group
				.Select(result => (result.Item2.Item2, result.Item2.Item1))
				.GroupBy(result => result.Item1)
				.Where(indexGroup => !indexGroup.Any(link => string.Equals(link.Item2, ContainerTags.PARAM,
					StringComparison.InvariantCultureIgnoreCase)))
				.Select(indexGroup => indexGroup.Key);
			
			// Stores the whole list for this container at once.
			_hiddenParameterIndexRepo.Store(containerName, hiddenIndexes.ToList());
		}
	}

	public void SelectByInOutParameterLocations(IEnumerable<ParameterLocation> inOutParameterLocations)
	{
		foreach (ParameterLocation location in inOutParameterLocations)
		{
			string parameterId = location.ParameterId.ToString();

			DescriptionItem? descriptorNode
				= _containerNodesRepository.GetDescriptorByParameterId(parameterId, location.ContainerName);
			// A parameter with no descriptor in its container stops the whole loop. Locations
			// processed earlier stay stored.
			if (descriptorNode == null)
			{
				throw new InvalidOperationException(
					string.Format(Resources.ParameterWithIdNotFoundInContainer, parameterId, location.ContainerName));
			}

			IEnumerable<DescriptionItem> nodes = _containerNodesRepository
				.GetNodesWithValueByContainerName(location.ContainerName);

			// The index is the descriptor's position among the container's nodes that have a
			// value.
			int? index = _findNodeIndexService.FindByDescriptor(descriptorNode, nodes);
			if (index is not { } idx)
			{
				throw new InvalidOperationException(
					string.Format(Resources.NodeWithDescriptorNotFoundInContainer,
						descriptorNode.OpeningAttributes, location.ContainerName));

			}

			// This overload stores one index at a time, once per location.
			_hiddenParameterIndexRepo.Store(location.ContainerName.ToLowerInvariant(), idx);
		}
	}

	/// <summary>
	/// Resolves a link that names its node by VALUE rather than by index; a missing value throws
	/// instead of returning null.
	/// </summary>
	private int FindNodeIndexByValue(string value, string containerName)
	{
		IEnumerable<DescriptionItem> nodes
			= _containerNodesRepository.GetNodesWithValueByContainerName(containerName);

		int? searchResult = _findNodeIndexService.FindByValue(value, nodes);

		if (searchResult is not { } nodeIndex)
		{
			throw new InvalidOperationException(
				string.Format(Resources.ParameterWithValueNotFoundInContainer, value, containerName));
		}

		return nodeIndex;
	}
}
