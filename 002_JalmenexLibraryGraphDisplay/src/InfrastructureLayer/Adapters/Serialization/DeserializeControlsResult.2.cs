/*
 * Wraps a sequence of control models and copies it into an array on construction, so the exposed
 * collection stays fixed afterwards.
 */
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization;

public sealed class DeserializeControlsResult
{
    public DeserializeControlsResult(IEnumerable<ControlModel> controls)
    {
        Controls = controls.ToArray();
    }

    public IReadOnlyCollection<ControlModel> Controls { get; }
}
