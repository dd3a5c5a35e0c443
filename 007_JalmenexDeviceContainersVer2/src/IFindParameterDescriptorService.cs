/*
 * Finds a DescriptorSection among description items, either by opening attribute or by parameter
 * id, where the id lookup also takes an optional language source that defaults to null.
 */
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.Services;

namespace Jalmenex.DeviceContainersVer2
{
    public interface IFindParameterDescriptorService
    {
        DescriptorSection FindByOpeningAttribute(string openingAttribute, IEnumerable<DescriptionItem> descriptorNodes);

        DescriptorSection FindByParameterId(string parameterId, IEnumerable<DescriptionItem> descriptorItems, IGetCurrentLanguage getCurrentLanguage = null);
    }
}
