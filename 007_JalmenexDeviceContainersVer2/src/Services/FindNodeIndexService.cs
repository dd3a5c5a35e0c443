/*
 * Finds the position of the first container node whose DESCRIPTOR property equals the descriptor's
 * opening attributes, ignoring case under the current culture. It gives null rather than -1 when
 * no node matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.DeviceContainersVer2.Services
{
  public class FindNodeIndexService : IFindNodeIndexService
  {
    public int? FindByDescriptor(DescriptionItem descriptor, IEnumerable<DescriptionItem> containerNodes)
    {
      var parameterIndex = containerNodes.ToList().FindIndex(item => string.Equals(item.GetPropertyValue("DESCRIPTOR"), descriptor.OpeningAttributes, StringComparison.CurrentCultureIgnoreCase));

      if (parameterIndex != -1)
      {
        return parameterIndex;
      }

      return null;
    }
  }
}
