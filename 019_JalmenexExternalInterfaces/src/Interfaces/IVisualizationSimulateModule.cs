/*
 * Simulation module: initialized with a display document and host, started with an owner window,
 * stopped, and given output values by index.
 */
using System.Windows.Forms;
using Nevron.Diagram;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IVisualizationSimulateModule
    {
        void Initialize(NDrawingDocument displayDocument, IVisualizationSimulateHost host);
        void StartSimulate(IWin32Window owner);
        void StopSimulate ();
        void SetOutputValue(int indexOutput, object valueSimulator);
    }
}
