using System;

namespace Expressions
{
    /// <summary>
    /// A file that the utility writes to the device beside the program, at its address.
    /// </summary>
    [Serializable]
    public sealed class AdditionalFile
    {
        public AdditionalFile(uint address, byte[] data, string name)
        {
            Address = address;
            Data = data;
            Name = name;
        }

        public uint Address { get; }

        public byte[] Data { get; }

        public string Name { get; }
    }
}
