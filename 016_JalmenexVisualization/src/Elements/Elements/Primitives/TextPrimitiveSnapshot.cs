/*
 * Immutable record of a text primitive: its string plus a bounding box of X, Y, Width and Height,
 * all set once by the constructor.
 */
namespace Jalmenex.Visualization.Elements.Elements.Primitives
{
  public sealed class TextPrimitiveSnapshot : BasePrimitiveSnapshot
  {
    public string Text { get; }

    public float X { get; }

    public float Y { get; }

    public float Width { get; }

    public float Height { get; }

    public TextPrimitiveSnapshot(string text, float x, float y, float width, float height)
    {
      Text = text;

      X = x;
      Y = y;
      Width = width;
      Height = height;
    }
  }
}
