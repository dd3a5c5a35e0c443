namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.StyleSelection.ViewModels;

/// <summary>
/// Elemento de la lista de estilos disponibles.
/// </summary>
public class StyleItemViewModel
{
    /// <summary>
    /// Inicializa una nueva instancia de la clase <see cref="StyleItemViewModel"/>.
    /// </summary>
    /// <param name="styleId">El identificador único del estilo.</param>
    /// <param name="name">El nombre descriptivo del estilo.</param>
    /// <exception cref="ArgumentNullException">Se lanza si el nombre del estilo es nulo.</exception>
    public StyleItemViewModel(Guid styleId, string name)
    {
        // Compared with the group's StyleId to preselect an entry, so it must carry the identifier
        // the group stores.
        StyleId = styleId;
        // A null name fails here rather than later in the list display.
        Name = name ?? throw new ArgumentNullException(nameof(name));
    }

    /// <summary>
    /// Gets el nombre descriptivo del estilo.
    /// </summary>
    public string Name { get; }

    /// <summary>
    /// Gets el identificador único del estilo.
    /// </summary>
    public Guid StyleId { get; }
}
