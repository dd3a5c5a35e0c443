/*
 * Immutable result of a polling-parameter calculation, pairing an integer polling interval with an
 * integer section count, both fixed by the constructor.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
    public sealed class CalculatePollingParametersResponse
    {
        public CalculatePollingParametersResponse(int pollingInterval, int sectionsCount)
        {
            PollingInterval = pollingInterval;
            SectionsCount = sectionsCount;
        }

        public int PollingInterval { get; }

        public int SectionsCount { get; }
    }
}
