/*
 * Host side of visualization simulation, with start and stop calls.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IVisualizationSimulateHost
    {
        void StopSimulate();
        void StartSimulate();
    }
}
