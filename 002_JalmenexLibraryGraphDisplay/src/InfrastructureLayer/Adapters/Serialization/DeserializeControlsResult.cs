using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization;

/// <summary>
/// Результат десериализации содержимого визуального элемента.
/// </summary>
public sealed class DeserializeControlsResult
{
    /// <summary>
    /// Создает <see cref="DeserializeControlsResult"/>.
    /// </summary>
    /// <param name="controls">Список элементов управления.</param>
    public DeserializeControlsResult(IEnumerable<ControlModel> controls)
    {
        // The sequence is copied once, so later changes to the source are not seen. A null
        // argument throws ArgumentNullException.
        Controls = controls.ToArray();
    }

    /// <summary>
    /// Список элементов управления.
    /// </summary>
    public IReadOnlyCollection<ControlModel> Controls { get; }
}
