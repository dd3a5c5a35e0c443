/*
 * Loads an XML config embedded in this assembly and returns the element list of one named target.
 * fileName is a manifest resource name, not a disk path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Jalmenex.BinaryVisualizationFormat.Configuration;
using Jalmenex.BinaryVisualizationFormat.Infrastructure.Adapters;

namespace Jalmenex.BinaryVisualizationFormat.Infrastructure.Details
{
    public class ReadObjectIdsService : IReadObjectIdsService
    {
        public IEnumerable<ConfigTargetElement> ReadIds(string fileName, string targetName)
        {
            var assembly = Assembly.GetExecutingAssembly();
            var xs1 = new XmlSerializer(typeof(Config));
            var config = (Config)xs1.Deserialize(assembly.GetManifestResourceStream(fileName));
            // Target names are compared with ordinal ==. If no target matches, First throws
            // InvalidOperationException.
            return config.Target.First(t => t.Name == targetName).Element;
        }
    }
}
