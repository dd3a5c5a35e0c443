using System.Reflection;
using System.Xml.Serialization;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Factories;

namespace Jalmenex.Visualization
{
    /// <summary>
    /// The description's visual data: the library of screen elements (DeviceFamily.ResourceVisualObjects)
    /// and the device's button events (ResourceButtonEvents), read as XML lists from the resources.
    /// </summary>
    public sealed class VisualDataProxy
    {
        private readonly DeviceDescription _deviceDescription;
        private readonly Assembly _resources;

        public VisualDataProxy(DeviceDescription deviceDescription, Assembly resources)
        {
            _deviceDescription = deviceDescription;
            _resources = resources;
        }

        /// <summary>
        /// A ContainersVer2 device's ResourceVisualObjects names the graphic module's own library (002 reads it): no Series200 elements.
        /// </summary>
        internal IEnumerable<VisualElementFactory> GetVisualElements()
            => _deviceDescription.DeviceFamily.VersionContainers == ContainersVersionTypes.Containers2 ? Enumerable.Empty<VisualElementFactory>()
                : Read<VisualElementFactory>(_deviceDescription.DeviceFamily.ResourceVisualObjects);

        internal IEnumerable<ButtonEvent> GetButtonEvents()
            => Read<ButtonEvent>(_deviceDescription.DeviceFamily.ResourceButtonEvents);

        /// <summary>
        /// No name and no such resource both give an empty list.
        /// </summary>
        private IEnumerable<T> Read<T>(string resourceName)
        {
            using var stream = string.IsNullOrEmpty(resourceName) ? null : _resources?.GetManifestResourceStream(resourceName);
            if (stream == null) return Enumerable.Empty<T>();
            return (List<T>)new XmlSerializer(typeof(List<T>)).Deserialize(stream);
        }
    }
}
