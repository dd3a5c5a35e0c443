/*
 * Lets Escape cancel an edit in a TextBox. The text is remembered each time the box gets focus,
 * and Escape puts it back and then removes keyboard and logical focus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class TextBoxEscapeKeyUndoBehavior : Behavior<TextBox>
{
	/// <summary>
	/// Holds the text from the most recent GotFocus; it stays empty until the box first gets focus.
	/// </summary>
	private string _originalText = "";

	protected override void OnAttached()
	{
		if(AssociatedObject != null)
		{
			base.OnAttached();
			AssociatedObject.GotFocus += OnAssociatedObjectGotFocus;
			AssociatedObject.KeyDown += OnAssociatedObjectKeyDown;
		}
	}

	protected override void OnDetaching()
	{
		if(AssociatedObject != null)
		{
			AssociatedObject.KeyDown -= OnAssociatedObjectKeyDown;
			AssociatedObject.GotFocus -= OnAssociatedObjectGotFocus;
			base.OnDetaching();
		}
	}

	private void OnAssociatedObjectGotFocus(object sender, RoutedEventArgs e)
	{
		_originalText = AssociatedObject.Text;
	}

	private void OnAssociatedObjectKeyDown(object sender, KeyEventArgs e)
	{
		if(sender is TextBox target)
		{
			if(e.Key == Key.Escape)
			{
				// The text is restored before focus is cleared, so a lost-focus binding update
				// writes the original value and not the edited one.
				target.Text = _originalText;
				Keyboard.ClearFocus();
				FocusManager.SetFocusedElement(FocusManager.GetFocusScope(target), null);
			}
		}
	}
}
