using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Factories;

/// <summary>
/// Builds a screen's special controls from the element factories for one display type; handed to
/// the screen models that the screen editor model factory creates.
/// </summary>
public interface ISpecialViusalControlsBuilder
{
    /// <summary>
    /// A label that shows a device button's help text on the screen.
    /// </summary>
    VisualControlModel CreateHelpLabel(string text, string? buttonTitle);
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

    public VisualControlModel CreateHelpLabel(string text, string? buttonTitle)
    {
        var factory = _elementFactories.FirstOrDefault(f => f.TypeNameElement == "LabelModel")
                      ?? throw new InvalidOperationException(Resources.LabelModelMissingError);
        var label = (VisualControlModel)factory.CreateElement(_displayType);
        label.GetProperty("Text").Value = text;
        label.GetProperty(ControlModel.UserNameProperty).Value = string.Format(Resources.PressButtonHelpLabelName, buttonTitle);
        return label;
    }
}
