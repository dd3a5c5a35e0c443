/*
 * Deserializes a list of VisualElementFactory entries from an XML manifest resource in this
 * assembly, named at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Jalmenex.LibraryGraphDisplay.Factories;

namespace Jalmenex.LibraryGraphDisplay.Proxies
{
    public sealed class VisualDataProxy
    {
        private readonly string _resourceFileName;

        public VisualDataProxy(string resourceFileName)
        {
            this._resourceFileName = resourceFileName;
        }

        internal IEnumerable<VisualElementFactory> GetVisualElements()
        {
            var resourceFileName = this._resourceFileName;
            // An empty or null name, or a resource that does not exist, yields an empty sequence
            // instead of an error.
            if (string.IsNullOrEmpty(resourceFileName)) return Enumerable.Empty<VisualElementFactory>();
            var stream = typeof(VisualDataProxy).Assembly.GetManifestResourceStream(resourceFileName);
            if (stream == null) return Enumerable.Empty<VisualElementFactory>();
            var xmlSerializer = new XmlSerializer(typeof(List<VisualElementFactory>));
            // Throws ArgumentException naming the resource if deserialization produces null.
            return (xmlSerializer.Deserialize(stream) as IEnumerable<VisualElementFactory>) ?? throw new ArgumentException(resourceFileName);
        }
    }
}
