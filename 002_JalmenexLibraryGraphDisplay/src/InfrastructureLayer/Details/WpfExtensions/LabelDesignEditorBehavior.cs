/*
 * Turns a TextBox into an in-place label editor on a design canvas. On each text change it
 * measures the text in the box's own font and grows the box so the content fits, capped by the
 * enclosing DesignCanvas size. Gaining focus records the text as a fallback. Enter or focus loss
 * restores that fallback when the Text binding reports a validation error, and both clear the
 * attached IsInEditMode flag. Moving the mouse over the box pulls focus into it, which starts that
 * cycle.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using System.Windows.Media;
using System.Globalization;
using Jalmenex.LibraryGraphDisplay.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class LabelDesignEditorBehavior : Behavior<TextBox>
{
    /// <summary>
    /// The behavior only ever writes false here, and it uses SetCurrentValue so any binding on the
    /// flag stays in place.
    /// </summary>
    public static readonly DependencyProperty IsInEditModeProperty =
        DependencyProperty.RegisterAttached("IsInEditMode", typeof(bool), typeof(LabelDesignEditorBehavior),
            new PropertyMetadata(false));

    /// <summary>
    /// Device pixel scale, which FormattedText requires; it is read once on attach and reused by
    /// every measurement.
    /// </summary>
    private double _pixelsPerDip;
    /// <summary>
    /// Text as it stood when focus arrived; it is written back when the Text binding has a
    /// validation error.
    /// </summary>
    private string _originalText = "";

    public static bool GetIsInEditMode(DependencyObject obj)
    {
        return (bool) obj.GetValue(IsInEditModeProperty);
    }

    public static void SetIsInEditMode(DependencyObject obj, bool value)
    {
        obj.SetValue(IsInEditModeProperty, value);
    }

    protected override void OnAttached()
    {
        base.OnAttached();
        AssociatedObject.MouseMove += OnTextBoxMouseMove;
        AssociatedObject.LostFocus += OnTextBoxLostFocus;
        AssociatedObject.KeyDown += OnTextBoxKeyDown;
        AssociatedObject.GotFocus += OnTextBoxGotFocus;
        AssociatedObject.TextChanged += OnTextChanged;

        _pixelsPerDip = VisualTreeHelper.GetDpi(AssociatedObject).PixelsPerDip;
    }

    private void OnTextChanged(object sender, TextChangedEventArgs e)
    {

        // A placeholder character is added after a trailing newline so that the empty last line
        // counts in the measured height.
        Size MeasureString(string candidate)
        {
            if (candidate.EndsWith(Environment.NewLine))
                candidate += "_";
            var formattedText = new FormattedText(
                candidate,
                CultureInfo.CurrentCulture,
                AssociatedObject.FlowDirection,
                new Typeface(AssociatedObject.FontFamily, AssociatedObject.FontStyle, AssociatedObject.FontWeight,
                    AssociatedObject.FontStretch),
                AssociatedObject.FontSize,
                Brushes.Black,
                new NumberSubstitution(),
                TextFormattingMode.Ideal,
                _pixelsPerDip);

            return new Size(formattedText.Width, formattedText.Height);
        }

        var textSize = MeasureString(AssociatedObject.Text);
        var canvas = AssociatedObject.FindVisualParent<DesignCanvas>();
        // Width target is the scrollable content width plus horizontal padding, margin and border,
        // plus a fixed 15; for example, extent 100, padding 2+2 and border 1+1 give 121.
        var maxWidth = AssociatedObject.ExtentWidth
                       + AssociatedObject.Padding.Left + AssociatedObject.Padding.Right
                       + AssociatedObject.Margin.Left + AssociatedObject.Margin.Right
                       + AssociatedObject.BorderThickness.Left + AssociatedObject.BorderThickness.Right + 15;

        // Height target is the measured text height plus vertical padding, margin and border.
        var maxHeight = textSize.Height
                        + AssociatedObject.Padding.Top + AssociatedObject.Padding.Bottom
                        + AssociatedObject.Margin.Top + AssociatedObject.Margin.Bottom
                        + AssociatedObject.BorderThickness.Top + AssociatedObject.BorderThickness.Bottom;
        // Outside a DesignCanvas no cap applies; inside one, neither target may exceed the canvas
        // size.
        if (canvas != null)
        {
            maxWidth = Math.Min(maxWidth, canvas.Width);
            maxHeight = Math.Min(maxHeight, canvas.Height);
        }

        // The box only grows and never shrinks when text is deleted; with Width unset (NaN) the
        // comparison is false and nothing is written.
        if (AssociatedObject.Width < maxWidth)
            AssociatedObject.SetCurrentValue(FrameworkElement.WidthProperty, maxWidth);

        // The test uses the bare text height, but the value written is the padded and capped
        // maxHeight.
        if (AssociatedObject.Height < textSize.Height)
            AssociatedObject.SetCurrentValue(FrameworkElement.HeightProperty, maxHeight);
    }

    private void OnTextBoxGotFocus(object sender, RoutedEventArgs e)
    {
        // Taken on every focus gain, so the fallback is the text from the start of the current
        // edit session.
        _originalText = AssociatedObject.Text;
        AssociatedObject.CaretIndex = AssociatedObject.Text.Length;
    }

    void OnTextBoxKeyDown(object sender, KeyEventArgs e)
    {
        // Enter ends editing without calling UpdateSource, unlike focus loss.
        if (e.Key == Key.Enter)
        {
            var bindingExpression = AssociatedObject.GetBindingExpression(TextBox.TextProperty);
            // Requires Text to be bound, because GetBindingExpression returns null otherwise.
            if (bindingExpression.HasError)
                AssociatedObject.SetCurrentValue(TextBox.TextProperty, _originalText);

            AssociatedObject.SetCurrentValue(IsInEditModeProperty, false);
            // Handling the key stops the Enter event from routing further up the tree.
            e.Handled = true;
        }
    }

    private void OnTextBoxLostFocus(object sender, RoutedEventArgs e)
    {
        var bindingExpression = AssociatedObject.GetBindingExpression(TextBox.TextProperty);
        if (bindingExpression.HasError)
            AssociatedObject.SetCurrentValue(TextBox.TextProperty, _originalText);
        // After a validation error, this pushes the restored original text to the source.
        bindingExpression.UpdateSource();
        AssociatedObject.SetCurrentValue(IsInEditModeProperty, false);
    }

    void OnTextBoxMouseMove(object sender, MouseEventArgs e)
    {
        // Hovering is enough to start editing: taking focus here triggers the snapshot in
        // OnTextBoxGotFocus.
        if (!AssociatedObject.IsFocused)
            AssociatedObject.Focus();
        e.Handled = true;
    }

    protected override void OnDetaching()
    {
        base.OnDetaching();
        // Removes each of the five handlers that OnAttached added.
        AssociatedObject.MouseMove -= OnTextBoxMouseMove;
        AssociatedObject.LostFocus -= OnTextBoxLostFocus;
        AssociatedObject.KeyDown -= OnTextBoxKeyDown;
        AssociatedObject.GotFocus -= OnTextBoxGotFocus;
        AssociatedObject.TextChanged -= OnTextChanged;
    }
}
