/*
 * Draws a thin grey frame over an element through the adorner layer, using one Border as the only
 * visual child.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.Controls.Adorners;

public class BorderAdorner : Adorner
{
  private readonly Border _border;
  private readonly VisualCollection _visualChildren;

  public BorderAdorner(UIElement adornedElement) : base(adornedElement)
  {
    // Mouse input passes through to the adorned element underneath.
    IsHitTestVisible = false;
    _visualChildren = new VisualCollection(this);
    _border = new Border
    {
      BorderThickness = new Thickness(1, 1, 1, 1),
      BorderBrush = new SolidColorBrush(Color.FromRgb(0x93, 0x93, 0x93))
    };
    _visualChildren.Add(_border);
  }

  protected override Size ArrangeOverride(Size finalSize)
  {
    // The border fills the whole arranged area, so the frame traces the adorned element's bounds.
    _border.Arrange(new Rect(finalSize));
    return finalSize;
  }

  protected override int VisualChildrenCount => _visualChildren?.Count ?? 0;

  protected override Visual GetVisualChild(int index)
  {
    return _visualChildren[index];
  }
}
