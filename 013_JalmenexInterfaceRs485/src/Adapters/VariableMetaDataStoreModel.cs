/*
 * Stored form of one device metadata variable: name, comment, register and data type, with the
 * type kept as an int and converted back to VariableType through Enum.ToObject on load.
 */
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InterfaceRs485.Adapters
{
    internal sealed class VariableMetaDataStoreModel
    {
        public string Name { get; init; } = default!;

        public int DataType { get; init; }

        public uint Register { get; init; }

        public string Comment { get; init; } = default!;

        /// <summary>
        /// Convert.ToInt32 stores the VariableType enum as its underlying number.
        /// </summary>
        internal static VariableMetaDataStoreModel From(DeviceMetaDataVariable m)
        {
            return new VariableMetaDataStoreModel
            {
                Name = m.VariableName,
                Comment = m.Comment,
                DataType = Convert.ToInt32(m.VariableDataType),
                Register = m.VariableRegister
            };
        }

        public DeviceMetaDataVariable CreateDeviceMetaDataVariable()
        {
            return new DeviceMetaDataVariable(Name, (VariableType)Enum.ToObject(typeof(VariableType), DataType), Register, Comment);
        }
    }
}
