/*
 * Builds the XmlSerializer used to load, save and deep-copy DeviceDescription. Overrides map XML
 * element names to the concrete types behind three polymorphic members: the family display, the
 * device family and the interface list. When loading, the element name selects the type to create;
 * when saving, the runtime type selects the element name. Each call builds a new serializer with a
 * new set of overrides.
 */
using System.Xml.Serialization;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Класс сериализации XML и передачи настроек семейства.
    /// </summary>
    public static class DeviceDescriptionSerializer
    {
        /// <summary>
        /// Создает экземпляр XmlSerializer с настроенными дополнительными атрибутами для сериализации устройства.
        /// </summary>
        /// <returns>Сконфигурированный XmlSerializer, готовый к сериализации DeviceDescription объектов.</returns>
        public static XmlSerializer CreateInstance()
        {
            return new XmlSerializer(typeof(DeviceDescription), GetXmlOverrides());
        }

        private static XmlAttributeOverrides GetXmlOverrides()
        {
            var xmlAttributeOverrides = new XmlAttributeOverrides();
            // The display element is named after its class, either SymbolsDisplay or
            // GraphicsDisplay.
            xmlAttributeOverrides.Add(typeof (DeviceFamily), "Display", CreateDisplayAttributes());
            // Only Series200System, DefaultSystem and ContainersVer2System are mapped as device
            // families. A family of any other type has no element name in this serializer.
            xmlAttributeOverrides.Add(typeof (DeviceDescription), "DeviceFamily", CreateDeviceFamilyAttributes());
            xmlAttributeOverrides.Add(typeof (ContainersVer2System), "DeviceInterfaces", CreateDeviceInterfaceAttributes());

            return xmlAttributeOverrides;
        }

        private static XmlAttributes CreateDeviceInterfaceAttributes()
        {
            // Array items named EthernetInterfaceDescription and InterfaceDescription are read as
            // the matching types inside the DeviceInterfaces array.
            return new XmlAttributes
                {
                    XmlArray = new XmlArrayAttribute("DeviceInterfaces"),
                    XmlArrayItems =
                        {
                            new XmlArrayItemAttribute("EthernetInterfaceDescription", typeof (EthernetInterfaceDescription)),
                            new XmlArrayItemAttribute("InterfaceDescription", typeof (InterfaceDescription))
                        }
                };
        }

        private static XmlAttributes CreateDisplayAttributes()
        {
            var xmlAttributes = new XmlAttributes();
            // Element names come from type.Name, so renaming either display class changes the XML
            // element name that is expected in files.
            foreach(var typeDisplayDescriptor in new [] { typeof (SymbolsDisplay), typeof (GraphicsDisplay) })
            {
                xmlAttributes.XmlElements.Add(new XmlElementAttribute(typeDisplayDescriptor.Name, typeDisplayDescriptor));
            }

            return xmlAttributes;
        }

        private static XmlAttributes CreateDeviceFamilyAttributes()
        {
            var xmlAttributes = new XmlAttributes();

            var type = typeof (Series200System);
            xmlAttributes.XmlElements.Add(new XmlElementAttribute(type.Name, type));

            type = typeof(DefaultSystem);
            xmlAttributes.XmlElements.Add(new XmlElementAttribute(type.Name, type));

            type = typeof(ContainersVer2System);
            xmlAttributes.XmlElements.Add(new XmlElementAttribute(type.Name, type));

            return xmlAttributes;
        }
    }
}
