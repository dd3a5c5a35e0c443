namespace Jalmenex.LibraryGraphDisplay.Factories;

/// <summary>
/// Builds a screen's special controls from the element factories for one display type; handed to
/// the screen models that the screen editor model factory creates.
/// </summary>
public interface ISpecialViusalControlsBuilder
{
}

public class SpecialControlsBuilder : ISpecialViusalControlsBuilder
{
    public SpecialControlsBuilder(IEnumerable<VisualElementFactory> elementFactories, IDisplayDescriptor descriptor, DisplayTypes displayType)
    {
        _elementFactories = elementFactories ?? throw new ArgumentNullException(nameof(elementFactories));
        _descriptor = descriptor ?? throw new ArgumentNullException(nameof(descriptor));
        _displayType = displayType;
    }

    private readonly IEnumerable<VisualElementFactory> _elementFactories;
    private readonly IDisplayDescriptor _descriptor;
    private readonly DisplayTypes _displayType;
}
