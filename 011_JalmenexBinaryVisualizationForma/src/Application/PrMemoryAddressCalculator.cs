/*
 * Assigns byte offsets to variables in call order and reports display memory usage.
 * PrMemoryAddressCalculator tracks the first free address and pads it to each type's alignment:
 * Bit takes one unaligned byte, Int16 two bytes on an even address, and Int32 and Float four bytes
 * on a multiple of four. CalculateDisplayResourcesService formats a visualization root, serializes
 * the graph and reports its computed size together with its binary length.
 */
using Jalmenex.BinaryVisualizationFormat.Application.BoundaryObjects;
using Jalmenex.BinaryVisualizationFormat.Domain;
using Jalmenex.GraphicInterfaces;
using System;

namespace Jalmenex.BinaryVisualizationFormat.Application
{
    public class PrMemoryAddressCalculator : IMemoryAddressCalculator
    {
        /// <summary>
        /// The offset last returned; _nextAddress is the first free byte after it. Both start at
        /// startAddress.
        /// </summary>
        private ushort _currAddress;
        private ushort _nextAddress;

        public PrMemoryAddressCalculator(ushort startAddress = 0)
        {
            _currAddress = startAddress;
            _nextAddress = startAddress;
        }
        /// <summary>
        /// Call once per variable in layout order, since each call advances the shared state. Trace
        /// from 0: Bit gets 0 (next 1), Int16 gets 2 (next 4), Int32 gets 4 (next 8), Bit gets 8
        /// (next 9), Float gets 12 (next 16).
        /// </summary>
        public ushort GetVariableOffset(IVariable variable)
        { 
            _currAddress = _nextAddress;

            switch (variable.Type)
            {
                case VariableType.Bit:
                    _nextAddress++;
                    break;
                case VariableType.Int16:
                    {
                        // An odd start skips one padding byte, so the step is 3 instead of 2.
                        if (_currAddress % 2 != 0)
                        {
                            _currAddress++;
                            _nextAddress = (ushort)(_nextAddress + 3);
                        }
                        else
                        {
                            _nextAddress = (ushort)(_nextAddress + 2);
                        }
                        break;
                    }
                case VariableType.Int32:
                case VariableType.Float:
                    {
                        var remainder = (ushort)(_currAddress % 4);
                        if (remainder != 0)
                        {
                            // leftBytes is the padding up to the next multiple of four, and the
                            // step is that padding plus the four data bytes: from 9, the padding
                            // is 3 and the step is 7.
                            var leftBytes = (ushort)(4 - remainder);
                            _currAddress = (ushort)(_currAddress + leftBytes);
                            _nextAddress = (ushort)(_nextAddress + leftBytes + 4);
                        }
                        else
                        {
                            _nextAddress = (ushort)(_nextAddress + 4);
                        }
                        break;
                    }
                // Text, and any type without a case here, takes no space. It gets the current free
                // address, and the next variable starts at the same address.
                case VariableType.Text:
                    {
                        break;
                    }
            }

            return _currAddress;
        }
    }
}

namespace Jalmenex.BinaryVisualizationFormat.Application.ResourceCalculators
{
    /// <summary>
    /// СОЗДАЕТ И ПОДСЧИТЫВАЕТ ОБЬЕМ ВИЗУАЛИЗАЦИИ
    /// </summary>
    public class CalculateDisplayResourcesService : ICalculateDisplayResourcesService
    {
        private readonly IVisualizationFormatter _visualizationRootFormatter;
        private readonly IVisualizationGraphSerializer _visualizationGraphSerializer;
        private readonly ICalculateVisualizationSizeService _calculateVisualizationSizeService;

        public CalculateDisplayResourcesService(IVisualizationFormatter visualizationRootFormatter,
            IVisualizationGraphSerializer visualizationGraphSerializer,
            ICalculateVisualizationSizeService calculateVisualizationSizeService)
        {
            _visualizationRootFormatter = visualizationRootFormatter ??
                                          throw new ArgumentNullException(nameof(visualizationRootFormatter));
            _visualizationGraphSerializer = visualizationGraphSerializer ?? throw new ArgumentNullException(
                nameof(visualizationGraphSerializer));
            _calculateVisualizationSizeService = calculateVisualizationSizeService ??
                                                 throw new ArgumentNullException(
                                                     nameof(calculateVisualizationSizeService));
        }
        /// <summary>
        /// Formats the root, serializes the formatted graph and returns the size computed from
        /// those bytes together with their length. A result without a graph yields (0, 0) with no
        /// serialization.
        /// </summary>
        public MemoryUsageData CalculateMemoryUsage(IVisualizationRoot root)
        {
            var formattedVisualizationGraph = _visualizationRootFormatter.MakeFormattedObject(root);

            if (formattedVisualizationGraph.FormattedVisualizationGraph is null)
            {
                return new MemoryUsageData(0, 0);
            }

            var binaryGraph = _visualizationGraphSerializer.Serialize(formattedVisualizationGraph.FormattedVisualizationGraph);
            var syntheticExecutableSize =
                _calculateVisualizationSizeService.GetVisualizationSize(binaryGraph);

            return new MemoryUsageData(syntheticExecutableSize, binaryGraph.Length);
        }
    }
}
