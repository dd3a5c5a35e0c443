/*
 * Builds a new list of four property update services on each call, in a fixed order; every call
 * also creates each service's lookup tables again.
 */
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.PropertiesReplacement
{
    internal sealed class UpdatePropertiesServicesFactory
    {
        public IEnumerable<IUpdateOutdatedPropertyService> GetServices()
        {
            return new List<IUpdateOutdatedPropertyService>
            {
                new UpdateOutdatedColorService(),
                new UpdateVariableTypeService(),
                new UpdateHorizontalAlignmentService(),
                new UpdateOutdatedFontSizeService(),
            };
        }
    }
}
