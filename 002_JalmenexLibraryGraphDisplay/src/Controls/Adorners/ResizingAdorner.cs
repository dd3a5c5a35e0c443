/*
 * Lets the user resize an on-screen element by dragging eight Thumbs at its corners and along its
 * edges. When a drag starts, the adorner's width-to-height ratio is stored in a field shared by
 * all handlers. Each DragDelta handler reads the adorned element's DataContext as IResizable and
 * computes a new size. For drags from the top or left it also computes a new position, so the
 * opposite edge stays put. Corner drags always keep the stored ratio, edge drags only with Shift
 * held, and most handlers clip against zero or the reported screen size. EnforceSize then caps the
 * element's maximum size, and DragCompleted asks the element to update its model sizes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

namespace Jalmenex.LibraryGraphDisplay.Controls.Adorners; 

public class ResizingAdorner : Adorner {
    // Resizing adorner uses Thumbs for visual elements.
    // The Thumbs have built-in mouse input handling.
    private readonly Thumb _topLeft;
    private readonly Thumb _topRight;
    private readonly Thumb _bottomLeft;
    private readonly Thumb _bottomRight;
    private readonly Thumb _left;
    private readonly Thumb _right;
    private readonly Thumb _bottom;
    private readonly Thumb _top;

    // To store and manage the adorner's visual children.
    private readonly VisualCollection _visualChildren;
    /// <summary>
    /// Width divided by height, captured once per drag in OnCornerThumbDragStarted and read by
    /// every DragDelta handler; it stays fixed for the whole drag, so repeated deltas do not drift
    /// the proportions.
    /// </summary>
    private double _currentElementRatio;

    // Initialize the ResizingAdorner.
    public ResizingAdorner(UIElement adornedElement) : base(adornedElement) {
        _visualChildren = new VisualCollection(this);

        // Call a helper method to initialize the Thumbs
        // with a customized cursors.
        BuildAdornerCorner(ref _topLeft, Cursors.SizeNWSE);
        BuildAdornerCorner(ref _topRight, Cursors.SizeNESW);
        BuildAdornerCorner(ref _bottomLeft, Cursors.SizeNESW);
        BuildAdornerCorner(ref _bottomRight, Cursors.SizeNWSE);
        BuildAdornerCorner(ref _top, Cursors.SizeNS);
        BuildAdornerCorner(ref _right, Cursors.SizeWE);
        BuildAdornerCorner(ref _left, Cursors.SizeWE);
        BuildAdornerCorner(ref _bottom, Cursors.SizeNS);

        _bottomLeft.DragDelta += HandleBottomLeft;
        _bottomRight.DragDelta += HandleBottomRight;
        _topLeft.DragDelta += HandleTopLeft;
        _topRight.DragDelta += HandleTopRight;
        _left.DragDelta += HandleLeft;
        _top.DragDelta += HandleTop;
        _right.DragDelta += HandleRight;
        _bottom.DragDelta += HandleBottom;
    }

    /// <summary>
    /// Grows or shrinks toward the lower right, so X and Y stay fixed. Example with ratio 2 and a
    /// 200x100 element: a delta of +20,+5 gives 220x105. Since 220/105 is about 2.095, which is
    /// above 2, the height becomes 110.
    /// </summary>
    private void HandleBottomRight(object sender, DragDeltaEventArgs args) {
        if (AdornedElement is not FrameworkElement adornedElement ||
            sender is not Thumb hitThumb) return;

        if (adornedElement.DataContext is not IResizable element) return;

        var newWidth =
            Math.Max(adornedElement.Width + args.HorizontalChange, hitThumb.DesiredSize.Width);

        var newHeight =
            Math.Max(args.VerticalChange + adornedElement.Height, hitThumb.DesiredSize.Height);
        if (newWidth / newHeight < _currentElementRatio) {
            newWidth = newHeight * _currentElementRatio;
        } else {
            newHeight = newWidth / _currentElementRatio;
        }

        // If the height would reach past the screen bottom, the width is recomputed from the
        // remaining space. Example: ScreenHeight 1080 and Y 1000 leave 80, so the width becomes
        // 160 at ratio 2.
        if (newHeight >= element.ScreenHeight - element.CoordinateY) {
            newWidth = (element.ScreenHeight - element.CoordinateY) * _currentElementRatio;
        }

        if (newWidth >= element.ScreenWidth - element.CoordinateX) {
            newHeight = (element.ScreenWidth - element.CoordinateX) / _currentElementRatio;
        }

        element.Width = (uint)Math.Round(newWidth);
        element.Height = (uint)Math.Round(newHeight);
        EnforceSize(adornedElement, element);
    }

    /// <summary>
    /// Keeps the bottom edge and X fixed while the top edge moves and the right edge grows. When
    /// the top would pass zero, Y is pinned at 0 and the height becomes the old bottom coordinate.
    /// </summary>
    private void HandleTopRight(object sender, DragDeltaEventArgs args) {
        if (AdornedElement is not FrameworkElement adornedElement ||
            sender is not Thumb hitThumb) return;

        if (adornedElement.DataContext is not IResizable element) return;

        var oldHeight = element.Height;

        var oldY = element.CoordinateY;
        // The bottom coordinate is the anchor: whenever the height is recomputed, Y is re-derived
        // as bottomY minus the new height.
        var bottomY = oldHeight + oldY;

        var newHeight =
            Math.Round(Math.Max(adornedElement.Height - args.VerticalChange,
                hitThumb.DesiredSize.Height));

        var newWidth =
            Math.Round(Math.Max(adornedElement.Width + args.HorizontalChange,
                hitThumb.DesiredSize.Width));

        // Dragging the top edge up (a negative VerticalChange) raises the height and lowers Y by
        // the same amount.
        var newY = Math.Round(oldY - (newHeight - oldHeight));

        if (newWidth / newHeight <= _currentElementRatio) {
            newWidth = Math.Round(newHeight * _currentElementRatio);
        } else {
            newHeight = Math.Round(newWidth / _currentElementRatio);
            newY = bottomY - Math.Round(newHeight);
        }

        if (newWidth >= element.ScreenWidth - element.CoordinateX) {
            newHeight = (element.ScreenWidth - element.CoordinateX) / _currentElementRatio;
            newY = bottomY - Math.Round(newHeight);
        }

        // A non-positive Y means the top would leave the screen, so the width is sized from the
        // full height available above the fixed bottom.
        if (newY <= 0) {
            newWidth = bottomY * _currentElementRatio;
        }

        var newCoordinateX = element.CoordinateX;
        var newCoordinateY = (uint)(newY > 0 ? newY : 0);
        var newElementWidth = (uint)newWidth;
        var newElementHeight = (uint)(newY > 0 ? newHeight : oldHeight + oldY);
        element.Resize(newCoordinateX, newCoordinateY, newElementWidth,
            newElementHeight);
        EnforceSize(adornedElement, element);
    }

    /// <summary>
    /// Keeps the bottom-right corner fixed, using rightX and bottomY as anchors. Example with ratio
    /// 1, X 10 and width 100: a leftward drag of 30 gives width 130 and X -20. The height then
    /// becomes round(110/1) = 110, and the final X is 0 with width 110.
    /// </summary>
    private void HandleTopLeft(object sender, DragDeltaEventArgs args) {
        if (AdornedElement is not FrameworkElement adornedElement ||
            sender is not Thumb hitThumb) return;

        if (adornedElement.DataContext is not IResizable element) return;

        var oldWidth = element.Width;
        var oldX = element.CoordinateX;
        var rightX = oldX + oldWidth;

        var oldHeight = element.Height;
        var oldY = element.CoordinateY;
        var bottomY = oldY + oldHeight;

        var newWidth =
            Math.Round(Math.Max(adornedElement.Width - args.HorizontalChange,
                hitThumb.DesiredSize.Width));

        var newHeight =
            Math.Round(Math.Max(adornedElement.Height - args.VerticalChange,
                hitThumb.DesiredSize.Height));

        var newY = oldY - (newHeight - oldHeight);
        var newX = oldX - (newWidth - oldWidth);

        // A result narrower than the ratio widens to match the height; otherwise the height
        // follows the width. Either way, the moved coordinate is re-derived from its anchor.
        if (newWidth / newHeight <= _currentElementRatio) {
            newWidth = Math.Round(newHeight * _currentElementRatio);
            newX = rightX - newWidth;
        } else {
            newHeight = Math.Round(newWidth / _currentElementRatio);
            newY = bottomY - newHeight;
        }

        if (newX <= 0) {
            newHeight = Math.Round(rightX / _currentElementRatio);
            newY = bottomY - newHeight;
        }

        if (newY <= 0) {
            newWidth = Math.Round(bottomY * _currentElementRatio);
            newX = rightX - newWidth;
        }

        // Negative positions are replaced by 0 before the unsigned cast. The size along that axis
        // becomes the distance from 0 to the fixed far edge.
        var newCoordinateX = (uint)(newX > 0 ? newX : 0);
        var newCoordinateY = (uint)(newY > 0 ? newY : 0);
        var newElementWidth = (uint)(newX > 0 ? newWidth : oldWidth + oldX);
        var newElementHeight = (uint)(newY > 0 ? newHeight : oldHeight + oldY);
        element.Resize(newCoordinateX, newCoordinateY, newElementWidth,
            newElementHeight);
        EnforceSize(adornedElement, element);
    }

    /// <summary>
    /// Keeps the right edge and Y fixed while the left edge moves and the bottom grows. Each
    /// recomputed width re-derives X from the right edge.
    /// </summary>
    private void HandleBottomLeft(object sender, DragDeltaEventArgs args) {
        if (AdornedElement is not FrameworkElement adornedElement ||
            sender is not Thumb hitThumb) return;

        if (adornedElement.DataContext is not IResizable element) return;

        var oldWidth = element.Width;
        var oldX = element.CoordinateX;

        var newWidth =
            Math.Max(adornedElement.Width - args.HorizontalChange, hitThumb.DesiredSize.Width);
        var newHeight =
            Math.Max(adornedElement.Height + args.VerticalChange, hitThumb.DesiredSize.Height);
        var newX = oldX - (newWidth - oldWidth);

        var rightX = oldWidth + oldX;

        if (newWidth / newHeight < _currentElementRatio) {
            newWidth = newHeight * _currentElementRatio;
            newX = rightX - newWidth;
        } else {
            newHeight = Math.Round(newWidth / _currentElementRatio);
        }

        // Once the left edge passes zero, the height is set from the full width available left of
        // the fixed right edge.
        if (newX <= 0) {
            newHeight = Math.Round((oldWidth + oldX) / _currentElementRatio);
        }

        // A height that reaches the screen bottom is replaced by a width derived from the
        // remaining height. X is recomputed so the right edge stays where it was.
        if (newHeight >= element.ScreenHeight - element.CoordinateY) {
            newWidth = Math.Round((element.ScreenHeight - element.CoordinateY) *
                                  _currentElementRatio);
            newX = oldX - (newWidth - oldWidth);
        }

        var newCoordinateX = (uint)Math.Round(newX > 0 ? newX : 0);
        var newCoordinateY = element.CoordinateY;
        var newElementWidth = (uint)Math.Round(newX > 0 ? newWidth : oldWidth + oldX);
        var newElementHeight = (uint)Math.Round(newHeight);
        element.Resize(newCoordinateX, newCoordinateY, newElementWidth,
            newElementHeight);
        EnforceSize(adornedElement, element);
    }

    /// <summary>
    /// Changes only width and X unless Shift is held. With Shift, the height follows the ratio and
    /// is clipped at zero and at the screen bottom. The width here is based on the model's Width,
    /// not the framework element's Width.
    /// </summary>
    private void HandleLeft(object sender, DragDeltaEventArgs args) {
        if (AdornedElement is not FrameworkElement adornedElement ||
            sender is not Thumb hitThumb) return;

        if (adornedElement.DataContext is not IResizable element) return;

        var oldWidth = element.Width;
        var oldX = element.CoordinateX;

        var newWidth =
            Math.Round(Math.Max(element.Width - args.HorizontalChange,
                hitThumb.DesiredSize.Width));
        var newX = oldX - (newWidth - oldWidth);

        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
            var newHeight = newWidth / _currentElementRatio;
            if (newX <= 0) {
                newHeight = Math.Round((oldWidth + oldX) / _currentElementRatio);
            }

            if (newHeight >= element.ScreenHeight - element.CoordinateY) {
                newHeight = element.ScreenHeight - element.CoordinateY;
                newWidth = Math.Round((element.ScreenHeight - element.CoordinateY) *
                                      _currentElementRatio);
                newX = oldX - (newWidth - oldWidth);
            }

            // The height is written to the element before Resize, because the following lines read
            // element.Height back as the height passed to Resize.
            element.Height = (uint)newHeight;
        }

        var newCoordinateX = (uint)(newX > 0 ? newX : 0);
        var newCoordinateY = element.CoordinateY;
        var newElementWidth = (uint)(newX > 0 ? newWidth : oldWidth + oldX);
        var newElementHeight = (uint)element.Height;
        element.Resize(newCoordinateX, newCoordinateY, newElementWidth,
            newElementHeight);
        EnforceSize(adornedElement, element);
    }

    /// <summary>
    /// Moves only the right edge. With Shift, the height follows the ratio and is clipped to the
    /// remaining screen width and height. Without Shift, the width is left for EnforceSize's
    /// MaxWidth to bound.
    /// </summary>
    private void HandleRight(object sender, DragDeltaEventArgs args) {
        if (AdornedElement is not FrameworkElement adornedElement ||
            sender is not Thumb hitThumb) return;

        if (adornedElement.DataContext is not IResizable element) return;

        var newWidth = Math.Max(adornedElement.Width + args.HorizontalChange,
            hitThumb.DesiredSize.Width);

        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
            var newHeight = newWidth / _currentElementRatio;

            if (newWidth > element.ScreenWidth - element.CoordinateX) {
                newHeight = (element.ScreenWidth - element.CoordinateX) / _currentElementRatio;
            }

            if (newHeight > element.ScreenHeight - element.CoordinateY) {
                newHeight = element.ScreenHeight - element.CoordinateY;
                newWidth = (element.ScreenHeight - element.CoordinateY) *
                           _currentElementRatio;
            }

            element.Height = (uint)Math.Round(newHeight);
        }

        element.Width = (uint)newWidth;
        EnforceSize(adornedElement, element);
    }

    /// <summary>
    /// Moves the top edge while X and the bottom stay fixed. With Shift, the width is scaled from
    /// the new height. The width is written to the element first, so the Resize call below picks it
    /// up.
    /// </summary>
    private void HandleTop(object sender, DragDeltaEventArgs args) {
        if (AdornedElement is not FrameworkElement adornedElement ||
            sender is not Thumb hitThumb) return;

        if (adornedElement.DataContext is not IResizable element) return;

        var oldHeight = element.Height;

        var oldY = element.CoordinateY;
        var newHeight =
            Math.Round(Math.Max(adornedElement.Height - args.VerticalChange,
                hitThumb.DesiredSize.Height));

        var newY = Math.Round(oldY - (newHeight - oldHeight));
        var bottomY = oldY + oldHeight;

        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
            var newWidth = newHeight * _currentElementRatio;

            if (newWidth >= element.ScreenWidth - element.CoordinateX) {
                newHeight = (element.ScreenWidth - element.CoordinateX) / _currentElementRatio;
                newY = bottomY - Math.Round(newHeight);
            }

            if (newY <= 0) {
                newWidth = bottomY * _currentElementRatio;
            }

            element.Width = (uint)Math.Round(newWidth);
        }

        var newCoordinateX = element.CoordinateX;
        var newCoordinateY = (uint)(newY > 0 ? newY : 0);
        var newElementWidth = (uint)element.Width;
        var newElementHeight = (uint)(newY > 0 ? newHeight : oldHeight + oldY);
        element.Resize(newCoordinateX, newCoordinateY, newElementWidth, newElementHeight);

        EnforceSize(adornedElement, element);
    }

    /// <summary>
    /// Moves only the bottom edge. The new height is truncated to an unsigned whole number right
    /// away, so the optional Shift width scaling works from that integer height.
    /// </summary>
    private void HandleBottom(object sender, DragDeltaEventArgs args) {
        if (AdornedElement is not FrameworkElement adornedElement ||
            sender is not Thumb hitThumb) return;

        if (adornedElement.DataContext is not IResizable element) return;

        var newHeight =
            (uint)Math.Max(args.VerticalChange + adornedElement.Height,
                hitThumb.DesiredSize.Height);

        if (Keyboard.Modifiers.HasFlag(ModifierKeys.Shift)) {
            var newWidth = newHeight * _currentElementRatio;

            // Here the width limit shrinks the height, while the following height limit shrinks
            // the width. Both results are written back to the element after this block.
            if (newWidth > element.ScreenWidth - element.CoordinateX) {
                newHeight = (uint)((element.ScreenWidth - element.CoordinateX) /
                                   _currentElementRatio);
            }

            if (newHeight > element.ScreenHeight - element.CoordinateY) {
                newWidth = (element.ScreenHeight - element.CoordinateY) *
                           _currentElementRatio;
            }

            element.Width = (uint)Math.Round(newWidth);
        }

        element.Height = newHeight;
        EnforceSize(adornedElement, element);
    }

    // Arrange the Adorners.
    protected override Size ArrangeOverride(Size finalSize) {
        // desiredWidth and desiredHeight are the width and height of the element that's being adorned.
        // These will be used to place the ResizingAdorner at the corners of the adorned element.
        var desiredWidth = AdornedElement.DesiredSize.Width;
        // Each Thumb's box takes its size from the adorner's own DesiredSize. Corner boxes are
        // centred on the adorned element's corners, shifted 0.5 inward. Example for 200x100 with
        // 10x10 boxes: top-left at (-4.5,-4.5) and bottom-right at (194.5,94.5).
        var desiredHeight = AdornedElement.DesiredSize.Height;
        // adornerWidth & adornerHeight are used for placement as well.
        var adornerWidth = DesiredSize.Width;
        var adornerHeight = DesiredSize.Height;

        var rectTopLeft = new Rect(-adornerWidth / 2 + 0.5, -adornerHeight / 2 + 0.5, adornerWidth,
            adornerHeight);
        var rectTopRight = new Rect(desiredWidth - adornerWidth / 2 - 0.5,
            -adornerHeight / 2 + 0.5, adornerWidth, adornerHeight);
        var rectBottomL = new Rect(-adornerWidth / 2 + 0.5, desiredHeight - adornerHeight / 2 - 0.5,
            adornerWidth, adornerHeight);
        var rectBottomR = new Rect(desiredWidth - adornerWidth / 2 - 0.5,
            desiredHeight - adornerHeight / 2 - 0.5, adornerWidth, adornerHeight);

        // Edge Thumbs are centred across their edge but start at 0 along it, so they sit at the
        // edge's start rather than its middle.
        var rectLeft = new Rect(
            -adornerWidth / 2 + 0.5,
            0,
            adornerWidth,
            adornerHeight);

        var rectTop = new Rect(
            0,
            -adornerHeight / 2 + 0.5,
            adornerWidth,
            adornerHeight);

        var rectRight = new Rect(
            desiredWidth - adornerWidth / 2 - 0.5,
            0,
            adornerWidth,
            adornerHeight);

        var rectBottom = new Rect(
            0,
            desiredHeight - adornerHeight / 2 - 0.5,
            adornerWidth,
            adornerHeight);

        _topLeft.Arrange(rectTopLeft);
        _topRight.Arrange(rectTopRight);
        _bottomLeft.Arrange(rectBottomL);
        _bottomRight.Arrange(rectBottomR);
        _left.Arrange(rectLeft);
        _top.Arrange(rectTop);
        _right.Arrange(rectRight);
        _bottom.Arrange(rectBottom);

        return finalSize;
    }

    /// <summary>
    /// Each Thumb is built only once, since an already-assigned field returns early. The order of
    /// Add calls sets the index order GetVisualChild serves. All Thumbs share the same start and
    /// completion handlers, which store the ratio and finish the drag.
    /// </summary>
    private void BuildAdornerCorner(ref Thumb cornerThumb, Cursor customizedCursor) {
        if (cornerThumb != null) return;

        cornerThumb = new Thumb { Cursor = customizedCursor };

        cornerThumb.DragStarted += OnCornerThumbDragStarted;

        cornerThumb.DragCompleted += OnCornerThumbDragCompleted;

        _visualChildren.Add(cornerThumb);
    }

    /// <summary>
    /// Runs once when any drag ends; during the drag only the element's size and position
    /// properties change, and the model update is deferred to here.
    /// </summary>
    private void OnCornerThumbDragCompleted(object sender, DragCompletedEventArgs e) {
        if (AdornedElement is not FrameworkElement adornedElement ||
            sender is not Thumb) return;

        if (adornedElement.DataContext is not IResizable element) return;
        element.UpdateModelSizes();
    }

    // Event handler for Thumb.DragStarted event
    private void OnCornerThumbDragStarted(object sender,
        DragStartedEventArgs dragStartedEventArgs) {
        // A zero height falls back to ratio 1.0, so the handlers' divisions by the ratio never
        // divide by zero from this source.
        _currentElementRatio = ActualHeight > 0
            ? ActualWidth / ActualHeight
            : 1.0;
    }

    /// <summary>
    /// Auto-sized dimensions (NaN) are replaced by their measured size, because the handlers add
    /// deltas to Width and Height and NaN would propagate. The Max limits then cap the element at
    /// the screen space right of and below its position.
    /// </summary>
    private void EnforceSize(FrameworkElement adornedElement, ISizable element) {
        if (adornedElement.Width.Equals(double.NaN))
            adornedElement.Width = adornedElement.DesiredSize.Width;
        if (adornedElement.Height.Equals(double.NaN))
            adornedElement.Height = adornedElement.DesiredSize.Height;
        adornedElement.MaxHeight = element.ScreenHeight - element.CoordinateY;
        adornedElement.MaxWidth = element.ScreenWidth - element.CoordinateX;
    }

    // Override the VisualChildrenCount and GetVisualChild properties to interface with 
    // the adorner's visual collection.
    protected override int VisualChildrenCount => _visualChildren?.Count ?? 0;

    /// <summary>
    /// Serves the Thumbs by index from the visual collection; WPF requests indices below
    /// VisualChildrenCount.
    /// </summary>
    protected override Visual GetVisualChild(int index) {
        return _visualChildren[index];
    }
}
