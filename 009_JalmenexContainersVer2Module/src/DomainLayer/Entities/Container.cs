/*
 * Holds a container's file name together with its description items, copied into an array at
 * construction so later changes to the source sequence are not seen.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.DeviceContainersVer2;

namespace Jalmenex.ContainersVer2Module.DomainLayer.Entities;

internal class Container
{
	public string FileName { get; }

	public IReadOnlyCollection<DescriptionItem> DescriptionItems { get; }

	public Container(string fileName, IEnumerable<DescriptionItem> descriptionItems)
	{
		FileName = fileName;
		DescriptionItems = descriptionItems.ToArray();
	}
}
