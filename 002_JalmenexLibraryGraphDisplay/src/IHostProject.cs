/*
 * Project-side contract for visualization change notices (affectsProgram defaults to true) and
 * error notices, and for the device package location.
 */
namespace Jalmenex.LibraryGraphDisplay
{
    public interface IHostProject
    {
        void NotifyOnVisualizationChanges(bool affectsProgram = true);

        void NotifyOnVisualizationError(string errorMessage);

        string DevicePackageLocation { get; }
    }
}
