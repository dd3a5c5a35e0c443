/*
 * Base for factories that add inputs and outputs to a drawing document.
 */
using Nevron.Diagram;

namespace Jalmenex.ExternalInterfaces
{
    public abstract class InputsOutputsBaseFactory
    {
        public abstract void CreateInputsOutputs(NDrawingDocument document);
    }
}
