/*
 * Two packers combine a memory address and its storage area into one int and split it back. The
 * first ignores the area and passes the address through; the second keeps the address in the low
 * 29 bits and an area code in the top three.
 */
using System;

using Jalmenex.ProgrammableRelay.Exceptions;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay.Helper
{
    sealed internal class DescriptorAddressPacker : IDescriptorAddressPacker
    {
        public int PackAddress(int address, StorageType storageType)
        {
            return address;
        }

        public int UnpackAddress(int data)
        {
            return data;
        }
    }

    /// <summary>
    /// Упаковщик адресов. В старших трех битах хранится код области памяти
    /// </summary>
    sealed internal class DescriptorAddressPackerVer2 : IDescriptorAddressPacker
    {
        public int PackAddress(int address, StorageType storageType)
        {
            // 536870911 is 2^29 - 1, the largest address that fits below the area bits.
            if (address > 536870911)
            {
                throw new GeneratorOutOfMemoryException();
            }

            // Example: address 10 in Temporal gives 10 | (2 << 29) = 1073741834, which
            // UnpackAddress turns back into 10.
            return (address & 536870911) | ConvertToAreaNumber(storageType) << 29;
        }

        public int UnpackAddress(int data)
        {
            return data & 536870911;
        }

        private static int ConvertToAreaNumber(StorageType storageType)
        {
            switch (storageType)
            {
                // Input and NetInput share code 0, as Output and NetOutput share 1, so packed
                // values cannot tell them apart.
                case StorageType.Input: return 0;
                case StorageType.NetInput: return 0;
                case StorageType.Output: return 1;
                case StorageType.NetOutput: return 1;
                case StorageType.Temporal: return 2;
                case StorageType.Retain: return 3;
                case StorageType.Constant: return 4;
                default: throw new NotSupportedException();
            }
        }
    }
}
