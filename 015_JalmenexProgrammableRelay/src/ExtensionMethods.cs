/*
 * Provides sequence helpers used around device memory and communication. ComplementBytes pads a
 * byte sequence with zeros up to a required length. GetModbusRegisterRanges turns storage areas
 * into a table of register ranges. Optimize merges neighbouring poll areas into fewer, larger
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ProgrammableRelay.Series200;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Методы расширения
    /// </summary>
    public static class ExtensionMethods
    {
        /// <summary>
        /// Дополнить последовательность нулями до заданной длины
        /// </summary>
        /// <param name="bytes">байты</param>
        /// <param name="count">длина</param>
        /// <returns>байты, дополненные нулями; длинная последовательность не укорачивается</returns>
        public static IEnumerable<byte> ComplementBytes(this IEnumerable<byte> bytes, int count)
        {
            var list = bytes.ToList();
            // Pads only when the input is short. For example, 3 bytes with count 5 gains 2 zeros.
            // With count 2, Math.Max yields 0, so all 3 bytes are kept.
            return list.Concat(Enumerable.Repeat((byte)0, Math.Max(0, count - list.Count)));
        }

        /// <summary>
        /// Получить таблицу Modbus регистров
        /// </summary>
        /// <param name="networkStorages">области памяти</param>
        /// <returns>таблица Modbus</returns>
        public static IEnumerable<(string description, int start, int end)> GetModbusRegisterRanges(this IEnumerable<StorageDescription> networkStorages)
        {
            // Keeps only storages whose first Modbus value list exists and is non-empty.
            var storages = networkStorages
                .Where(item => item.modbusValues.Count > 0 && item.modbusValues[0].Count > 0)
                .ToList();
            // Range descriptions are filled in only when more than one storage remains; with a
            // single storage every description is null.
            var isDescription = storages.Count > 1;
            return storages
                .Select(item =>
                {
                    string description = null;
                    if (isDescription)
                    {
                        var typeEnumStorageType = item.StorageType.GetType();
                        // Reflection finds the enum field for this storage type and reads its
                        // MyDescriptionAttribute. If the attribute is absent, the description
                        // stays null.
                        var memInfo = typeEnumStorageType.GetField(Enum.GetName(typeEnumStorageType, item.StorageType));
                        var attrDescription = (MyDescriptionAttribute)MyDescriptionAttribute.GetCustomAttribute(memInfo, typeof(MyDescriptionAttribute));
                        description = attrDescription?.Description;
                    }

                    if (!item.GetRegisterRange(out var start, out var end))
                    {
                        // The (null, 0, 0) tuple marks a storage whose register range could not be
                        // obtained, and the Where below removes it.
                        return (null, 0, 0);
                    }

                    return (description, start, end);
                })
                .Where(item => item != (null, 0, 0));
        }

        /// <summary>
        /// Оптимизировать таблицу опроса
        /// </summary>
        /// <param name="areas">коллекция областей опроса</param>
        /// <returns>оптимизированная коллекция областей опроса</returns>
        public static IEnumerable<SyncTableArea> Optimize(this IEnumerable<SyncTableArea> areas)
        {
            // Merges runs of areas that belong to the same container and continue exactly where
            // the previous area ended in both the input and output offsets. For example,
            // (container 1, in 0, out 10, size 4) followed by (container 1, in 4, out 14, size 2)
            // becomes (container 1, in 0, out 10, size 6).
            var areaList = areas.ToList();
            if (areaList.Count == 0)
            {
                yield break;
            }

            var currentArea = areaList[0];
            var number = currentArea.NumberContainer;
            var inSize = currentArea.InSize;

            var inOffset = currentArea.InOffset;
            var outOffset = currentArea.OutOffset;

            for (var i = 1; i < areaList.Count; i++)
            {
                var area = areaList[i];
                // The output offset is advanced by inSize as well, so merging requires the input
                // and output regions to grow in step.
                if (inOffset + inSize != area.InOffset || outOffset + inSize != area.OutOffset ||
                    number != area.NumberContainer)
                {
                    // At the first break in continuity, the merged run is emitted and the rest of
                    // the list, starting at the breaking area, is optimized recursively.
                    yield return new SyncTableArea(number, outOffset, inOffset, inSize);

                    foreach (var s in areaList.Skip(i).ToArray().Optimize())
                    {
                        yield return s;
                    }

                    yield break;
                }

                inSize += area.InSize;
            }

            // The final run is emitted only when its total size is positive.
            if (inSize > 0)
            {
                yield return new SyncTableArea(number, outOffset, inOffset, inSize);
            }
        }
    }
}
