/*
 * A message carrying one immutable AffectsProgram flag set at construction.
 */
namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal class NestedPropertyChanged
    {
        public bool AffectsProgram { get; }

        public NestedPropertyChanged(bool affectsProgram)
        {
            AffectsProgram = affectsProgram;
        }
    }
}
