/*
 * Creates a model from an input/output description.
 */
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    public interface IInOutModelFactory
    {
        IModelInfo CreateModel(IInputOutputDescription inOutDescription);
    }
}
