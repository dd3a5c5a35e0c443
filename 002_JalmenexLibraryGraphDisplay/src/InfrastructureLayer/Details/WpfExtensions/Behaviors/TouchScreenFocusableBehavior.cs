/*
 * Sets the inherited IsFocused flag to true while the pointer is over the associated element and
 * to false when the pointer leaves.
 */
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors;

/// <summary>
/// Взаимодействие на клик и фокус 
/// </summary>
public class TouchScreenFocusableBehavior : BaseFocusableBehavior
{
    /// <inheritdoc />
    protected override void OnAttached()
    {
        // When CanBeSelected is false, neither the base attach nor the subscriptions run.
        // OnDetaching checks the same flag, so the two stay paired only if CanBeSelected does not
        // change in between.
        if (CanBeSelected is false)
        {
            return;
        }

        base.OnAttached();
        AssociatedObject.MouseEnter += OnMouseEnter;
        AssociatedObject.MouseLeave += OnMouseLeave;
    }

    /// <inheritdoc />
    protected override void OnDetaching()
    {
        if (CanBeSelected is false)
        {
            return;
        }
        base.OnDetaching();
        AssociatedObject.MouseEnter -= OnMouseEnter;
        AssociatedObject.MouseLeave -= OnMouseLeave;
    }

    private void OnMouseEnter(object sender, MouseEventArgs e)
    {
        IsFocused = true;
    }

    private void OnMouseLeave(object sender, MouseEventArgs e)
    {
        IsFocused = false;
    }
}
