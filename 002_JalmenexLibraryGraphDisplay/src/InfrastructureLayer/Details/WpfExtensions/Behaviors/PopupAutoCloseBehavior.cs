/*
 * Closes a Popup when the user presses a mouse button in its window away from the popup's content.
 * On open it finds the window of PlacementTarget, falling back to the application's main window,
 * and listens to that window's PreviewMouseDown. On close or detach the handler is removed and the
 * stored window cleared, so a closed popup leaves no handler behind.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using Application = System.Windows.Application;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors
{
    public class PopupAutoCloseBehavior : Behavior<Popup>
    {
        private Window? _window;

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Opened += OnPopupOpened;
            AssociatedObject.Closed += OnPopupClosed;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Opened -= OnPopupOpened;
            AssociatedObject.Closed -= OnPopupClosed;
            DetachWindowHandler();
            base.OnDetaching();
        }

        private void OnPopupOpened(object? sender, EventArgs e)
        {
            _window = (AssociatedObject.PlacementTarget != null
                          ? Window.GetWindow(AssociatedObject.PlacementTarget)
                          : null)
                      ?? Application.Current?.MainWindow;

            if (_window != null)
            {
                _window.PreviewMouseDown += OnWindowPreviewMouseDown;
            }
        }

        private void OnPopupClosed(object? sender, EventArgs e)
        {
            DetachWindowHandler();
        }

        private void DetachWindowHandler()
        {
            if (_window != null)
            {
                _window.PreviewMouseDown -= OnWindowPreviewMouseDown;
            }
            _window = null;
        }

        private void OnWindowPreviewMouseDown(object? sender, MouseButtonEventArgs e)
        {
            // The pattern also matches a null Child, so a popup without content closes on any
            // press in the window.
            if(AssociatedObject.IsOpen && AssociatedObject.Child is not { IsMouseOver: true })
                AssociatedObject.IsOpen = false;
        }
    }
}
