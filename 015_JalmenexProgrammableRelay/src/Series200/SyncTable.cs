/*
 * Exchange table of a container. It holds input and output sizes, pointer fields for the input,
 * output and global buffer addresses, and a count plus a pointer for an array of sync areas.
 * Callers fill the addresses and sizes through the properties, and Build lays out the area array
 * and records where it went.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalmenex.ProgrammableRelay.Interfaces;
    using Jalmenex.ProgrammableRelay.Properties;

    [Serializable]
    public sealed class SyncTable : ISyncTable
    {
        private int in_size;
        private int out_size;
        /// <summary>
        /// The Address properties map onto the pointer fields: AddressInput to pin, AddressOutput
        /// to pout and AddressGlobalBuffer to pout2.
        /// </summary>
        [BingoField(BingoFieldType.Pointer)]
        private int pin;
        [BingoField(BingoFieldType.Pointer)]
        private int pout;
        [BingoField(BingoFieldType.Pointer)]
        private int pout2;
        private int area_count;
        [BingoField(BingoFieldType.Pointer)]
        private int areas;

        internal int AddressAreas
        {
            get { return areas; }
            set { areas = value; }
        }


        internal int AreaCount
        {
            get { return area_count; }
            set { area_count = value; }
        }

        internal int InSize
        {
            get { return in_size; }
            set { in_size = value; }
        }

        public int OutSize
        {
            get { return out_size; }
            set { out_size = value; }
        }

        public int AddressInput
        {
            get { return pin; }
            set { pin = value; }
        }

        public int AddressOutput
        {
            get { return pout; }
            set { pout = value; }
        }

        public int AddressGlobalBuffer
        {
            get { return pout2; }
            set { pout2 = value; }
        }

        public void Build(IEnumerable<SyncTableArea> areas, Bingo bingo, ref int address)
        {
            // The sequence is enumerated once into a list, so a lazy query like the one built for
            // device modules is evaluated only here. The stored count therefore matches the
            // allocated list, and an empty sequence gives a count of 0.
            List<SyncTableArea> list = areas.ToList();
            area_count = list.Count;
            // The caller's address is passed by reference to AllocateObject along with the
            // architecture alignment. The returned address becomes the pointer to the area array.
            this.areas = bingo.AllocateObject(list, ref address, bingo.Architecture.Alignment);
        }
    }
}
