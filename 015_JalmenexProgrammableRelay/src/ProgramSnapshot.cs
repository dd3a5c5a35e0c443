using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Equality compares StackCells element by element, so two snapshots match when they hold
    /// equal cells in the same order.
    /// </summary>
    public sealed class ProgramSnapshot : ValueObject<ProgramSnapshot>
    {
        public List<StackCell> StackCells { get; }
        public long InstructionCounterValue { get; }

        public ProgramSnapshot(IEnumerable<StackCell> stackCells, long instructionNumber)
        {
            // ToList copies the sequence so later pushes and pops do not change the snapshot.
            StackCells = stackCells.ToList();
            InstructionCounterValue = instructionNumber;
        }

        protected override IEnumerable<object> GetEqualityAttributes()
        {
            foreach (var cell in StackCells)
                yield return cell;
            yield return InstructionCounterValue;
        }
    }
}
