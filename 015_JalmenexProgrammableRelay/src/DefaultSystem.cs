/*
 * Describes a device family with no variable access and no module support, keeping an
 * XML-serialized list of RS-485 and LoRa interface descriptions.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Устройство не из серии БЭСПЕРЕБОЙНИКОВ RS10, RS20-02 
    /// </summary>
    [System.Serializable]
    public sealed class DefaultSystem : DeviceFamily
    {
        public override bool CanAccessToVariable => false;

        /// <summary>
        /// Описание интерфейсов контроллера
        /// </summary>
        [XmlArray]
        [XmlArrayItem(typeof(Rs485InterfaceDescription))]
        [XmlArrayItem(typeof(LoraInterfaceDescription))]
        public List<BaseInterfaceDescription> DeviceInterfaces { get; set; } = new List<BaseInterfaceDescription>();

        /// <summary>
        /// The block number for a functional block is its FB enum value cast to int, with no table
        /// lookup.
        /// </summary>
        internal override int GetNumber(FB fb)
        {
            return (int)fb;
        }


        public override bool IsSupportedModules => false;
    }
}
