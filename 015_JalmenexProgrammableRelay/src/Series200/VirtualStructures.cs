/*
 * Objects that mirror the device's I/O memory for layout purposes. StructureIOSpace is built from
 * a device description, with discrete and analog inputs and outputs, the clock, the network input
 * area and the retain area. Its static methods only use such a throwaway instance to ask Bingo for
 * the total size or for the offset of one field. AdcMeas and OutData hold the float arrays for
 * analog inputs and outputs.
 */
namespace Jalmenex.ProgrammableRelay.Series200
{
    using System;

    using Jalmenex.ProgrammableRelay;
    using Jalmenex.ProgrammableRelay.LowLevelStructures;

    /// <summary>
    /// Содержит изменяемое содержимое памяти при работе программы
    /// </summary>
    internal sealed class AdcMeas
    {
        #region Fields

        /// <summary>
        /// One float per analog input measurement, sized from the constructor's count.
        /// </summary>
        private float[] meas;

        #endregion

        internal AdcMeas(int countMeas)
        {
            meas = new float[countMeas];
        }
    }

    internal sealed class OutData
    {
        #region Fields

        private float[] channels;

        #endregion

        internal OutData(int countChannel)
        {
            channels = new float[countChannel];
        }
    }

    internal sealed class StructureIOSpace
    {
        #region Fields

        private readonly AdcMeas ain;
        private readonly Byte[] din;
        private readonly Clock clock;
        private readonly OutData aout;
        private readonly Byte[] dout;
        #endregion
        #region Static methods

        /// <summary>
        /// Every static method builds a new instance from the description, so each result reflects
        /// that description's current channel counts and storage sizes.
        /// </summary>
        internal static int GetSize(DeviceDescription description)
        {
            return Bingo.SizeOf(new StructureIOSpace(description), description.Architecture);
        }

        internal static int GetOffsetToDiscretInputs(DeviceDescription description)
        {
            return Bingo.OffsetOf(new StructureIOSpace(description), "din", description.Architecture);
        }

        internal static int GetOffsetToAnaloqueInputs(DeviceDescription description)
        {
            return Bingo.OffsetOf(new StructureIOSpace(description), "ain", description.Architecture);
        }

        internal static int GetOffsetToDiscretOutputs(DeviceDescription description)
        {
            return Bingo.OffsetOf(new StructureIOSpace(description), "dout", description.Architecture);
        }

        internal static int GetOffsetToAnaloqueOutputs(DeviceDescription description)
        {
            return Bingo.OffsetOf(new StructureIOSpace(description), "aout", description.Architecture);
        }

        internal static int GetOffsetToClock(DeviceDescription description)
        {
            return Bingo.OffsetOf(new StructureIOSpace(description), "clock", description.Architecture);
        }

        internal static int GetOffsetToNetwork(DeviceDescription description)
        {
            // Field names are passed as strings, including network and retain, which are declared
            // further down. Renaming any of these fields breaks the matching lookup.
            return Bingo.OffsetOf(new StructureIOSpace(description), "network", description.Architecture);
        }

        internal static int GetOffsetToRetain(DeviceDescription description)
        {
            return Bingo.OffsetOf(new StructureIOSpace(description), "retain", description.Architecture);
        }

        #endregion

        private int[] network;
        private int[] retain;
        private StructureIOSpace(DeviceDescription description)
        {
            Architecture architecture = description.Architecture;
            // Discrete channels take one byte each, while analog channels are floats inside
            // AdcMeas and OutData.
            din = new Byte[description.GetDiscreteInputCount()];
            ain = new AdcMeas(description.GetAnalogInputCount());
            // The clock field refers to the shared Clock.Instance rather than a new object.
            clock = Clock.Instance;
            dout = new Byte[description.GetDiscreteOutputCount()];
            aout = new OutData(description.GetAnalogOutputCount());
            // Storage sizes are divided by 4 into int slots and any remainder is dropped, so a
            // 10-byte network storage gives 2 ints. A missing storage gives an empty array.
            var netStorage = architecture.StorageDescriptions.Find(item => item.StorageType == StorageType.NetInput);
            if (netStorage != null)
                network = new int[netStorage.Size / 4];
            else
                network = new int[0];
            var retainStorage = architecture.StorageDescriptions.Find(item => item.StorageType == StorageType.Retain);
            if (retainStorage != null)
                retain = new int[retainStorage.Size / 4];
            else
                retain = new int[0];
        }
    }
}
