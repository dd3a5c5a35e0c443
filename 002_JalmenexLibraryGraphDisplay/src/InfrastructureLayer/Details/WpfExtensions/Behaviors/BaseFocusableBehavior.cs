/*
 * Abstract base for focus-tracking behaviors on a UIElement, holding the two bool dependency
 * properties that subclasses read and set. IsFocused starts false and binds two-way by default, so
 * when a subclass sets it the change goes back to its bound source. CanBeSelected also starts
 * false but keeps the default one-way binding.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors
{
    public abstract class BaseFocusableBehavior : Behavior<UIElement>
    {
        public static readonly DependencyProperty IsFocusedProperty
            = DependencyProperty.Register("IsFocused",
                typeof(bool),
                typeof(BaseFocusableBehavior),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault)
            );

        public bool IsFocused
        {
            get => (bool) GetValue(IsFocusedProperty);
            set => SetValue(IsFocusedProperty, value);
        }

        public static readonly DependencyProperty CanBeSelectedProperty
            = DependencyProperty.Register("CanBeSelected",
                typeof(bool),
                typeof(BaseFocusableBehavior),
                new FrameworkPropertyMetadata(false)
            );

        public bool CanBeSelected
        {
            get => (bool) GetValue(CanBeSelectedProperty);
            set => SetValue(CanBeSelectedProperty, value);
        }
    }
}
