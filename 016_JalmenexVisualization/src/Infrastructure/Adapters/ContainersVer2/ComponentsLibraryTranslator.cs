/*
 * Maps message-level library group descriptors into domain library groups, turning each group's
 * children into library elements that carry icons, title, description and prototype.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.Visualization.Domain.ContainersVer2;
using VisualizationContext.Messages;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Infrastructure.Adapters.ContainersVer2
{
    internal sealed class ComponentsLibraryTranslator
    {
        internal IEnumerable<ILibraryGroupDescriptor> From(
            IEnumerable<LibraryGroupDescriptor> groupDescriptors)
        {
            // Both Select calls are deferred, so no group or element is built until the result is
            // enumerated, and each enumeration builds fresh objects.
            var result = groupDescriptors.Select(group => new LibraryGroup(
                group.Name,
                group.Image,
                group.SmallImage,
                group.Children.Select(item => new LibraryElement(
                    item.IconImage,
                    item.ThumbnailImage,
                    item.LibraryELementTitle,
                    item.LibraryElementDescription,
                    item.Prototype))));

            return result;
        }
    }
}
