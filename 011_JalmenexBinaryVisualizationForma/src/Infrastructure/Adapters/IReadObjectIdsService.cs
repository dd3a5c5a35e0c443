/*
 * Contract that reads ConfigTargetElement entries from a named file for a given target name.
 */
using System.Collections.Generic;
using Jalmenex.BinaryVisualizationFormat.Configuration;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters
{
    public interface IReadObjectIdsService
    {
        IEnumerable<ConfigTargetElement> ReadIds(string fileName,string targetName);
    }
}
