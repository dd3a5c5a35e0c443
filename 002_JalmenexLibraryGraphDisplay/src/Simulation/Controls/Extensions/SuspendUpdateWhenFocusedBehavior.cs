/*
 * Mirrors whether the text box has focus into the IsFocused dependency property, which a binding
 * can write back to its source. When the box gains focus, the caret is also moved to the character
 * under the mouse pointer.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Controls.Extensions {
    public class SuspendUpdateWhenFocusedBehavior : Behavior<TextBox> {
        /// <summary>
        /// Binds two-way by default, so a plain binding on IsFocused pushes every focus change to
        /// its source without setting Mode.
        /// </summary>
        public static readonly DependencyProperty IsFocusedProperty =
            DependencyProperty.Register(
                nameof( IsFocused ), typeof( bool ), typeof( SuspendUpdateWhenFocusedBehavior ),
                new FrameworkPropertyMetadata(
                    false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault
                )
            );

        public bool IsFocused {
            get => (bool)GetValue( IsFocusedProperty );
            set => SetValue( IsFocusedProperty, value );
        }


        protected override void OnAttached() {
            base.OnAttached();

            AssociatedObject.GotFocus += OnTextBoxGotFocus;
            AssociatedObject.LostFocus += OnTextBoxLostFocus;
        }

        protected override void OnDetaching() {
            base.OnDetaching();

            AssociatedObject.GotFocus -= OnTextBoxGotFocus;
            AssociatedObject.LostFocus -= OnTextBoxLostFocus;
        }

        private void OnTextBoxLostFocus( object sender, RoutedEventArgs e )
            => IsFocused = false;

        private void OnTextBoxGotFocus( object sender, RoutedEventArgs e ) {
            // IsFocused is set before the caret is moved, so the source learns of the focus first.
            IsFocused = true;
            SetCursorPosition();
        }

        private void SetCursorPosition() {
            // With snapToText false, GetCharacterIndexFromPoint returns -1 when the pointer is not
            // over a character, for example when focus comes from the keyboard or the click lands
            // past the end of the text, and the caret then goes to the start.
            var position = Mouse.GetPosition( AssociatedObject );
            var posIndex = AssociatedObject.GetCharacterIndexFromPoint( position, false );

            if ( posIndex < 0 ) {
                posIndex = 0;
            }

            AssociatedObject.CaretIndex = posIndex;
        }
    }
}
