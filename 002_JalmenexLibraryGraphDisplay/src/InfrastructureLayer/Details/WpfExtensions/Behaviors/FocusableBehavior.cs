using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors
{
    // To set narrow focus for a press button sim
    public class FocusableBehavior : BaseFocusableBehavior
    {
        /// <summary>
        /// Static, so only one FocusableBehavior across the whole application is marked focused at
        /// a time.
        /// </summary>
        private static FocusableBehavior? _currentlyFocusedElement;
        /// <summary>
        /// Set when keyboard focus leaves, cleared when this element is chosen again. The window
        /// mouse-up handler only clears IsFocused after focus was actually lost.
        /// </summary>
        private bool _isFocusLost; // To set the focus of the emulation if no other element is clicked. In this case, LostKeyboardFocus is invoked
        private Window? _window;

        protected override void OnAttached()
        {
            // Uses the value at attach time only. When it is false nothing is subscribed, and
            // Cleanup also skips unsubscribing.
            if(!CanBeSelected)
                return;

            // Service code for case when control is hidden, for example in a popupPreviewMouseLeftButtonUp
            if (AssociatedObject is FrameworkElement frameworkElement)
                frameworkElement.Unloaded += OnUnloaded;

            if (IsFocused)
            {
                _currentlyFocusedElement = this;
            }

            AssociatedObject.MouseLeftButtonDown += OnMouseLeftButtonDown;
            AssociatedObject.LostKeyboardFocus += OnLostKeyboardFocus;

            // Subscribe to mouse and keyboard events on the window
            _window = Window.GetWindow(AssociatedObject);
            // Without a window, only the element-level handlers are active, so Escape and clicks
            // elsewhere do not clear focus.
            if (_window == null)
                return;

            _window.PreviewKeyDown += OnPreviewKeyDown;
            _window.PreviewMouseLeftButtonUp += OnWindowPreviewMouseLeftButtonUp;
        }

        protected override void OnDetaching()
        {
            Cleanup();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            Cleanup();
            if (AssociatedObject is FrameworkElement frameworkElement)
                frameworkElement.Loaded += OnLoaded;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (AssociatedObject is FrameworkElement frameworkElement)
                frameworkElement.Loaded -= OnLoaded;
            OnAttached();
        }

        /// <summary>
        /// Reached from both Unloaded and OnDetaching. Repeated calls are harmless because removing
        /// a handler twice does nothing and _window is nulled.
        /// </summary>
        private void Cleanup()
        {
            if (AssociatedObject is FrameworkElement frameworkElement)
            {
                frameworkElement.Unloaded -= OnUnloaded;
                frameworkElement.Loaded -= OnLoaded;
            }
            
            // Clear subscription to events
            if (!CanBeSelected)
                return;

            if (_currentlyFocusedElement == this)
            {
                _currentlyFocusedElement = null;
            }

            AssociatedObject.MouseLeftButtonDown -= OnMouseLeftButtonDown;
            AssociatedObject.LostKeyboardFocus -= OnLostKeyboardFocus;

            if (_window == null)
                return;

            _window.PreviewKeyDown -= OnPreviewKeyDown;
            _window.PreviewMouseLeftButtonUp -= OnWindowPreviewMouseLeftButtonUp;
            _window = null;
        }

        private void OnMouseLeftButtonDown(object? sender, MouseButtonEventArgs e)
        {
            // When you click with the mouse, a bug occurs. FocusedElement becomes equal to WPFExtendedToolkit.. 
            // .. WatermarkTextBox and the OnGlobal function does not work. Therefore, the focus is removed manually
            AssociatedObject.Focus();
            // Marks the event handled so parent elements, such as a list, do not react to the same
            // click.
            e.Handled = true;

            SetFocusToAssociatedObject();
        }

        /// <summary>
        /// Clears IsFocused on the previous owner before claiming focus, which keeps at most one
        /// element marked focused.
        /// </summary>
        private void SetFocusToAssociatedObject()
        {
            // If the current focus element is not set to true
            if (_currentlyFocusedElement != null && _currentlyFocusedElement != this)
            {
                _currentlyFocusedElement.IsFocused = false;
            }
            IsFocused = true;
            _isFocusLost = false;
            _currentlyFocusedElement = this;
        }

        private void OnLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            _isFocusLost = true;
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape || !IsFocused)
                return;

            // Escape drops both keyboard focus and the highlight. It is handled so other Escape
            // handlers in the window do not run.
            Keyboard.ClearFocus();
            IsFocused = false;
            e.Handled = true;
        }

        /// <summary>
        /// Runs for every left-button release anywhere in the window, once per attached behavior.
        /// </summary>
        private void OnWindowPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            var element = Keyboard.FocusedElement;
            if (element == null)
            {
                // Nothing holds keyboard focus, so the highlight is cleared.
                IsFocused = false; // global
                return;
            }

            if (element is not DependencyObject depObj)
                return;

            // Checking if the element belongs to the element (i.e. a child)
            if (AssociatedObject is { } associatedObject && IsAncestorOf(associatedObject, depObj))
            {
                // If the click was inside the element, but the element was not highlighted, then it makes sense to set the focus to it
                if(!IsFocused)
                    SetFocusToAssociatedObject();
                // If the element was already highlighted, we do nothing
                return;
            }

            var parent = depObj != null ? depObj.FindVisualParent<ItemsControl>() : null;

            // If the user clicked on a new element to focus on, or the combo box is closed (popup window), we don't take any action because they already remove the focus. Otherwise, clicking on a new element in.. 
            // .. the content control ruins the focus and makes anything selected
            if (element is Button || element.Equals(AssociatedObject) || !_isFocusLost || (parent != null && parent.Equals(AssociatedObject)))
                return;

            if (IsFocused) // Only disable focus if it is set to true
            {
                IsFocused = false;
            }
        }
        
        /// <summary>
        /// Starts from the child's parent and falls back to the logical parent when the visual
        /// chain ends, which lets it cross into popup content.
        /// </summary>
        private static bool IsAncestorOf(DependencyObject parent, DependencyObject child)
        {
            var current = VisualTreeHelper.GetParent(child);
            while (current != null)
            {
                if (current.Equals(parent))
                    return true;
                current = VisualTreeHelper.GetParent(current) ?? LogicalTreeHelper.GetParent(current);
            }
            return false;
        }
    }
}
