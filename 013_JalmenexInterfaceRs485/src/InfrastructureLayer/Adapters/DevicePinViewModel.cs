/*
 * Holds one device pin for display: a name, a variable type shown through an enum type converter,
 * a description and a register address, all fixed once the object is initialised.
 */
using System.ComponentModel;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InterfaceRs485.InfrastructureLayer.Adapters
{
    public class DevicePinViewModel
    {
        public string Name 
        { 
            get; 
            init;
        }

        [TypeConverter(typeof(EnumTypeConverter))]
        public VariableType Type
        {
            get;
            init;
        }

        public string Description 
        { 
            get; 
            init;
        }

        public uint RegisterAdress
        {
            get;
            init;
        }

    }
}
