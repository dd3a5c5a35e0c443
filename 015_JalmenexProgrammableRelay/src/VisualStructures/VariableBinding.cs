/*
 * Writes a reference to a global variable. It uses the same header mask 3 as a constant reference,
 * but sets the top bit of the 16-bit offset so the reader can tell a variable-table offset from a
 * constant id. The offset comes from the building facade, which is not null-checked and is used
 * only in Build.
 */
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;
using System;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Ссылка на значение из глобальной таблицы переменных.
    /// </summary>
    public sealed class VariableBinding : VisualBaseProperty
    {
        private readonly IRealVariable _variable;
        private readonly ISeries200BuilderFacade _buildingFacade;

        /// <summary>
        /// Создает экземпляр ссылки глобальной переменной в визуализаторе.
        /// </summary>
        /// <param name="id">Визуальный id, назначенный переменной.</param>
        /// <param name="variable">Переменная, на которую происходит ссыкла.</param>
        /// <param name="buildingFacade">Экземпляр фасада построителя системы команд.</param>
        public VariableBinding(int id, IRealVariable variable, ISeries200BuilderFacade buildingFacade)
            : base(id)
        {
            _variable = variable ?? throw new ArgumentNullException(nameof(variable));
            _buildingFacade = buildingFacade;
        }

        /// <inheritdoc />
        protected internal override void Build(IDataWriter stream, ref int address)
        {
            const int variableTableAddressMask = 3; // ..011
            const int variableTableMask = 32768; // 1000000000000000
            const int shortOffsetSize = 2;

            var offset = _buildingFacade.GetGlobalVariableOffset(_variable);
            // Offsets must fit in 15 bits (0x7FFF at most), or they would clash with the
            // variable-table flag bit.
            if (offset > MaxShortAddress)
            {
                throw new InvalidOperationException(Resources.String44);
            }

            var variableReferenceAddressMask = variableTableAddressMask;
            var offsetHeader = BitConverter.GetBytes((ushort)(variableTableMask | offset));

            // For example, id 4 with offset 0x0123 gives the header 0x13, then the two bytes of
            // 0x8123 in BitConverter order. Address grows by 3.
            var data = new[] { (byte)(_id << shortOffsetSize | variableReferenceAddressMask), offsetHeader[0], offsetHeader[1] };
            stream.Write(data);

            address += data.Length;
        }
    }
}
