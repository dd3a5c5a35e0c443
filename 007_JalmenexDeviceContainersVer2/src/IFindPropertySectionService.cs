/*
 * Finds the PropertySection among the given property nodes that matches an opening attribute.
 */
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2.Entities;

namespace Jalmenex.DeviceContainersVer2
{
    public interface IFindPropertySectionService
    {
        PropertySection FindByOpeningAttribute(string openingAttribute, IEnumerable<DescriptionItem> propertyNodes);
    }
}
