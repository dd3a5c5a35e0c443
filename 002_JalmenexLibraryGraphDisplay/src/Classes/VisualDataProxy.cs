/*
 * Loads the visual element factories for a display from an XML resource embedded in this assembly.
 * A resource name is derived from the descriptor's ResourceVisualObjects and the current UI
 * culture, then looked up among the manifest resources and deserialized as a List of
 * VisualElementFactory. Because GetVisualElements is an iterator, none of this runs until it is
 * enumerated. A missing name or resource yields an empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Xml.Serialization;
using Jalmenex.General;
using Jalmenex.General.Extensions;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Factories;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    public sealed class VisualDataProxy
    {
        private readonly IDisplayDescriptor _deviceDescription;

        public VisualDataProxy(string sourceData, IDisplayDescriptor deviceDescription)
        {
            // A null sourceData is rejected at construction.
            if (sourceData == null)
            {
                throw new ArgumentNullException(nameof(sourceData));
            }

            _deviceDescription = deviceDescription;
        }

        internal IEnumerable<VisualElementFactory> GetVisualElements()
        {
            var res = _deviceDescription.ResourceVisualObjects.SubString(Thread.CurrentThread.CurrentUICulture);
            if (string.IsNullOrEmpty(res))
            {
                yield break;
            }

            var stream = GetType().Assembly.GetManifestResourceStream(res);
            if (stream == null)
            {
                yield break;
            }

            // The whole list is deserialized before the first item is yielded.
            var result = (List<VisualElementFactory>)new XmlSerializer(typeof(List<VisualElementFactory>)).Deserialize(stream);
            foreach (var r in result)
            {
                yield return r;
            }
        }
    }
}
