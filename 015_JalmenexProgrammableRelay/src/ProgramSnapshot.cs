using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Equality compares StackCells by list reference, so two snapshots match only if they share
    /// the same list instance.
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
            yield return StackCells;
            yield return InstructionCounterValue;
        }
    }
}
