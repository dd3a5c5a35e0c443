/*
 * Models the operand stack used while building and simulating a program: cells are pushed and
 * popped, the peak count is tracked, and an optional depth limit is enforced on every push. A
 * non-negative Depth is a hard limit. A negative Depth makes the stack dynamic, and only then does
 * UsedRam report peak depth times cell size. StackCell holds one value with an optional name and
 * instruction number. StackCellSnapshot lets CopyCellsTo read all source cells before any
 * destination is overwritten.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Стек для разработки
    /// </summary>
    public sealed class StackBuild
    {
        /// <summary>
        /// Typed as object but holds only StackCell, because PushCell is the only place that
        /// pushes; Pop and GetCells cast back.
        /// </summary>
        private readonly Stack<object> _stack;

        /// <summary>
        /// Детальное отображение значений стека
        /// </summary>
        public bool UseDetailValue
        {
            get => _useDetailValue;
            set => _useDetailValue = value;
        }

        /// <summary>
        /// Количество значений на стеке
        /// </summary>
        public int Count => _stack.Count;

        /// <summary>
        /// Динамический формат стека
        /// </summary>
        public bool IsDynamic => _depth < 0;

        /// <summary>
        /// Кол-во выделяемой памяти стека
        /// </summary>
        public int UsedRam => _depth >= 0 ? 0 : _maxUsedDepth * _cellSize;

        /// <summary>
        /// Используемая глубина стека
        /// </summary>
        public int UsedDepthStack => _maxUsedDepth;


        /// <summary>
        /// Глубина стека
        /// </summary>
        public int Depth
        {
            get => _depth;
            set => _depth = value;
        }

        /// <summary>
        /// At the default 0 the limit applies and is already reached, so the first push throws
        /// until Depth is set, for example to -1 for a dynamic stack.
        /// </summary>
        private int _depth;
        /// <summary>
        /// Peak number of cells ever held; Pop and Clear do not lower it.
        /// </summary>
        private int _maxUsedDepth;
        private int _cellSize;
        private bool _useDetailValue;

        /// <summary>
        /// Размер ячейки в байтах
        /// </summary>
        public int CellSize => _cellSize;

        /// <summary>
        /// Создать экземпляр
        /// </summary>
        /// <param name="cellSize">Размер ячейки в байтах</param>
        public StackBuild(int cellSize)
        {
            // Only zero is rejected; a negative size is stored as given.
            if (cellSize == 0)
                throw new ArgumentNullException(nameof(cellSize));

            _stack = new Stack<object>();
            _cellSize = cellSize;
        }

        public override string ToString()
        {
            //возвращает без детального отображения
            if(!_useDetailValue)
                return string.Format("[Count={0}; UsedDepthStack={1}]", Count, _maxUsedDepth);

            // Stack.ToArray lists cells from the top down, so the most recently pushed cell is
            // printed first.
            return string.Format(Properties.Resources.StackValues, string.Join(" ", _stack.ToArray()));
        }

        /// <summary>
        /// Взять значение со стека с его удалением
        /// </summary>
        /// <returns>Значение со стека (если стек пуст - получаем исключение)</returns>
        public byte[] PopValue()
        {
            // Pop already throws on an empty stack; this extra check covers a cell whose Value is
            // null.
            return Pop().Value ?? throw new InvalidOperationException();
        }

        /// <summary>
        /// Положить значение на стек
        /// </summary>
        /// <param name="value">Значение</param>
        public void PushValue(byte[] value, Func<string> getName = null)
        {
            // Shorter values are kept as they are, without padding: with a 4-byte cell, 2 bytes
            // are accepted and 8 bytes throw.
            if (value.Length > _cellSize)
                throw new ArgumentOutOfRangeException(nameof(value));

            // The name delegate is invoked only in detailed mode, so names are not built
            // otherwise.
            PushCell(new StackCell(value, _useDetailValue ? getName?.Invoke() : null));
        }

        public void PushVariable(BaseVariable variable, Func<string> getName = null)
        {
            PushCell(StackCell.FromVariable(variable, _useDetailValue ? getName?.Invoke() : null));
        }

        public void PushCell(StackCell cell)
        {
            if (_depth >= 0)
            {
                //если задано ограничение

                if (_stack.Count >= _depth)
                {
                    throw new ProgrammableRelayException(string.Format(Properties.Resources.StackDepthExceeded, _depth));
                }
            }
            
            _stack.Push(cell);
            var count = _stack.Count;
            // For example, push 3, pop 2, push 1 leaves the peak at 3.
            if (count > _maxUsedDepth) { _maxUsedDepth = count; }
        }

        /// <summary>
        /// Взять значение со стека с его удалением
        /// </summary>
        /// <returns>Значение со стека (если стек пуст - получаем исключение)</returns>
        public StackCell Pop()
        {
            try
            {
                // An empty Stack throws InvalidOperationException; that case and a non-StackCell
                // entry are both reported as an empty-stack error.
                return _stack.Pop() as StackCell ?? throw new InvalidOperationException();
            }
            catch (InvalidOperationException)
            {
                throw new ProgrammableRelayException(Properties.Resources.StackIsEmpty);
            }
        }

        /// <summary>
        /// Посмотреть значение с вершины стека без его удаления
        /// </summary>
        /// <returns>Значение</returns>
        public object Peek()
        {
            // Not wrapped like Pop, so an empty stack raises InvalidOperationException directly.
            return _stack.Peek();
        }

        public IEnumerator<StackCell> GetEnumerator()
        {
            return _stack.Cast<StackCell>().GetEnumerator();
        }
        public IEnumerable<StackCell> GetCells()
        {
            // Enumerates from the top down, so index 0 is the most recent cell; CopyCellsTo
            // indexes in this order.
            return _stack.Cast<StackCell>();
        }

        public void Clear()
        {
            _stack.Clear();
        }

        /// <summary>
        /// Скопировать содержимое ячеек стека
        /// </summary>
        /// <param name="sourceCellIndex">Индекс первой ячейки истониеа</param>
        /// <param name="destCellIndex">Индекс первой ячейки приёмника</param>
        /// <param name="cellsCount">Количество ячеек</param>
        public void CopyCellsTo(int sourceCellIndex, int destCellIndex, int cellsCount)
        {
            var cells = _stack.Cast<StackCell>().ToList();
            // Every source cell is snapshotted before any write, so overlapping ranges copy the
            // original values. With top-first [A,B,C], CopyCellsTo(0,1,2) yields [A,A,B]. An
            // out-of-range span makes GetRange throw.
            var sourceSnapshots = cells
                .GetRange(sourceCellIndex, cellsCount)
                .Select(item => item.CreateSnapshot())
                .ToList();
            var destCellIndexLocal = destCellIndex;
            foreach (var sourceSnapshot in sourceSnapshots)
            {
                // The destination keeps its own Guid and takes on the name, instruction number and
                // a copy of the value.
                cells[destCellIndexLocal++].CopyFromSnapshot(sourceSnapshot);
            }
        }
    }


    /// <summary>
    /// Carries a cell's name, instruction number and value, without its identity.
    /// </summary>
    public sealed class StackCellSnapshot
    {
        public string Name { get; }
        public long NextInstructionNumber { get; }
        public byte[] Value { get; }

        public StackCellSnapshot(byte[] value, string name, long nextInstructionNumber)
        {
            Name = name;
            NextInstructionNumber = nextInstructionNumber;
            Value = value;
        }
    }
    
    /// <summary>
    /// Содержит информацию о ячейке стека
    /// </summary>
    public sealed class StackCell : General.Entity<Guid>
    {
        /// <summary>
        /// Identity attribute returned to the Entity base; each public construction gets a new
        /// Guid.
        /// </summary>
        private readonly Guid _uniqueId;

        public byte[] Value { get; private set; }

        public long NextInstructionNumber
        {
            get => _nextInstructionNumber;
            set
            {
                // The setter rejects negatives, but the field starts at -1 and CopyFromSnapshot
                // writes it directly, so -1 can still be present.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(nameof(value));

                _nextInstructionNumber = value;
            }
        }

        private long _nextInstructionNumber = -1;
        private string _name;

        /// <summary>
        /// Для десериализации
        /// </summary>
        private StackCell()
        {
            // Used by Empty; a cell made here has Guid.Empty and four zero bytes.
            _uniqueId = Guid.Empty;
            Value = new byte[4];
        }

        public StackCell(byte[] value, string name = null)
        {
            _uniqueId = Guid.NewGuid();
            _name = name;
            Value = value;
        }

        public static StackCell FromVariable(BaseVariable variable, string name = null)
        {
            // A null simulator value becomes 0; every non-Float type is converted as Long.
            var value = VariableValueConverter.Instance.ConvertFrom(variable.ValueSimulator ?? 0, variable.Template.ValueType == VariableType.Float ? VariableType.Float : VariableType.Long); //Unit_32 == 4 байт

            return new StackCell(value, name);
        }

        public static StackCell Empty { get; } = new StackCell();

        public void CopyFromSnapshot(StackCellSnapshot snapshot)
        {
            _name = snapshot.Name;
            _nextInstructionNumber = snapshot.NextInstructionNumber;
            // The value is cloned because CreateSnapshot shares the array with the source cell.
            Value = snapshot.Value.ToArray();
        }

        public StackCellSnapshot CreateSnapshot()
        {
            return new StackCellSnapshot(Value, _name, _nextInstructionNumber);
        }

        public override string ToString()
        {
            // Prints -1 when no instruction number was ever set.
            return $"[Name={_name}, ExecutedInstructionNumber={NextInstructionNumber}, Value = [{string.Join(", ", Value)}]]";
        }

        protected override Guid GetUniqueAttribute()
        {
            return _uniqueId;
        }
    }
}
