/*
 * Wraps whatever FindNodeByAttributeService.Find returns for the given nodes and opening attribute
 * in a new PropertySection.
 */
using Jalmenex.DeviceContainersVer2.Entities;
using System.Collections.Generic;

namespace Jalmenex.DeviceContainersVer2
{
	internal sealed class FindParameterPropertyService
	{
		public PropertySection FindByOpeningAttribute(
			string openingAttribute,
			IEnumerable<DescriptionItem> propertyNodes
			)
		{
			// Find takes the nodes first and the attribute second, the reverse of this method's
			// parameter order.
			return new PropertySection(
				FindNodeByAttributeService.Find(
					propertyNodes, 
					openingAttribute
					)
				);
		}
	}
}
