/*
 * FindByValue returns the zero-based position of the first node whose VALUE property equals the
 * given string using ordinal comparison, or null when none matches. FindByDescriptor delegates to
 * a new library FindNodeIndexService on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.DeviceContainersVer2;
using Jalmenex.DeviceContainersVer2.ValueObjects;

namespace Jalmenex.ContainersVer2Module.DomainLayer.Services;

public class FindNodeIndexService : IFindNodeIndexService
{
	public int? FindByValue(string value, IEnumerable<DescriptionItem> containerNodes)
	{
		int nodeIndex = containerNodes.ToList().FindIndex((DescriptionItem item) =>
			string.Equals(item.GetPropertyValue(ContainerTags.VALUE), value));
		if (nodeIndex != -1)
		{
			return nodeIndex;
		}

		return null;
	}

	public int? FindByDescriptor(DescriptionItem descriptor, IEnumerable<DescriptionItem> containerNodes)
	{
		return new Jalmenex.DeviceContainersVer2.Services.FindNodeIndexService().FindByDescriptor(descriptor, containerNodes);
	}
}
