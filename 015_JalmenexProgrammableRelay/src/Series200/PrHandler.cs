/*
 * Header for a library's containers. Create fixes the version and the number of container slots,
 * and SetAddressContainer fills each slot with an address. The static GetOffsetTo methods find
 * where the size, checksum and version sit in the laid-out header for a given architecture.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    using System;

    using Jalmenex.ProgrammableRelay.Interfaces;

    /// <summary>
    /// Структура описывающая контейнеры библиотеки
    /// </summary>
    public sealed class PrHandler
    {
        private int _id;
        private uint _size;
        private uint _crc32;
        private int _version;
        private int _countContainers;

        [BingoField(BingoFieldType.Pointer)]
        private int[] _containers;

        [BingoIgnoreField]
        private static readonly PrHandler _instance = new PrHandler();

        internal int[] AddressContainers { get { return _containers; } }

        private PrHandler()
        {

        }

        internal static PrHandler Create(int version, int countContainers)
        {
            return new PrHandler
            {
                _id = 0,
                _version = version,
                _countContainers = countContainers,
                _containers = new int[countContainers]
            };
        }

        internal static int GetOffsetToSize(Architecture architecture)
        {
            // The field name is passed as a string. Renaming _size, _crc32 or _version without
            // updating these calls breaks the lookups.
            return Bingo.OffsetOf(_instance, "_size", architecture);
        }

        internal static int GetOffsetToCrc32(Architecture architecture)
        {
            return Bingo.OffsetOf(_instance, "_crc32", architecture);
        }

        internal static int GetOffsetToVersion(Architecture architecture)
        {
            return Bingo.OffsetOf(_instance, "_version", architecture);
        }

        internal void SetAddressContainer(int index, int address)
        {
            // After Create(version, 3), indices 0 to 2 are accepted and 3 or more throw
            // ArgumentOutOfRangeException. A negative index fails on the array access with
            // IndexOutOfRangeException.
            if (_containers.Length <= index)
                throw new ArgumentOutOfRangeException("index");

            _containers[index] = address;
        }
    }
}
