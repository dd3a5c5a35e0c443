/*
 * Reads a list of VisualElementFactory entries from an XML manifest resource in this assembly,
 * using the resource name given at construction.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalmenex.LibraryGraphDisplay.Factories;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    public sealed class VisualControlsReader
    {
        private readonly string _resourceFileName;

        public VisualControlsReader(string resourceFileName)
        {
            _resourceFileName = resourceFileName;
        }

        internal IEnumerable<VisualElementFactory> GetVisualElements()
        {
            var fileName = _resourceFileName;
            // A null or empty name, and a name with no matching embedded resource, both return an
            // empty sequence rather than throwing.
            if (string.IsNullOrEmpty(fileName))
            {
                return Enumerable.Empty<VisualElementFactory>();
            }

            var stream = typeof(VisualControlsReader).Assembly.GetManifestResourceStream(fileName);
            if (stream == null)
            {
                return Enumerable.Empty<VisualElementFactory>();
            }

            var serializer = new XmlSerializer(typeof(List<VisualElementFactory>));

            // Deserialize throws on malformed XML; a result that is not a sequence, such as null,
            // raises ArgumentException carrying the resource name.
            if (serializer.Deserialize(stream) is not IEnumerable<VisualElementFactory> visualControls)
            {
                throw new ArgumentException(fileName);
            }

            return visualControls;
        }
    }
}
