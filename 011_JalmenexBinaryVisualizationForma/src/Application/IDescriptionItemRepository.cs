/*
 * Contract for persisting DescriptionItem sequences: one method loads them from a template, the
 * other stores a given sequence.
 */
using System.Collections.Generic;
using Jalmenex.DeviceContainersVer2;

namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public interface IDescriptionItemRepository
    {
        IEnumerable<DescriptionItem> LoadFromTemplateIfExist();
        void Store(IEnumerable<DescriptionItem> descriptionItems);
    }
}
