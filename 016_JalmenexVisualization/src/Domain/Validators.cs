using Jalmenex.Visualization.Properties;

namespace Jalmenex.Visualization;

/// <summary>
/// The element's width in symbols, from its column, must fit on the display's line.
/// </summary>
[Serializable]
sealed class ValidatorElementWidth : BasePropertyValidator
{
    public ValidatorElementWidth(BasePropertyValidator next) : base(next) { }

    protected override void CheckValue(ref object newValue, ControlElement parent)
    {
        var width = Convert.ToInt32(newValue);
        var column = parent.Drawing is null ? 0 : parent.GetLocation().X;
        if (width < 1 || column + width > parent.Display.DisplayDescriptor.Width)
            throw new ArgumentException(Resources.OutOfCanvas);
    }
}
