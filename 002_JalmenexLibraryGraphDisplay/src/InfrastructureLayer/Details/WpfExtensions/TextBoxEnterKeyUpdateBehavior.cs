/*
 * Ends editing of a TextBox when Enter is pressed by removing both keyboard and logical focus,
 * which lets a binding that updates on lost focus write the text back.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class TextBoxEnterKeyUpdateBehavior : Behavior<TextBox>
{
	protected override void OnAttached()
	{
		if(AssociatedObject != null)
		{
			base.OnAttached();
			AssociatedObject.KeyDown += OnAssociatedObjectKeyDown;
		}
	}

	protected override void OnDetaching()
	{
		if(AssociatedObject != null)
		{
			AssociatedObject.KeyDown -= OnAssociatedObjectKeyDown;
			base.OnDetaching();
		}
	}

	private void OnAssociatedObjectKeyDown(object sender, KeyEventArgs e)
	{
		if(sender is TextBox target)
		{
			if(e.Key == Key.Enter || e.Key == Key.Return)
			{
				// Both calls are needed: the first drops keyboard focus, and the second clears the
				// focus scope's logical focus.
				Keyboard.ClearFocus();
				FocusManager.SetFocusedElement(FocusManager.GetFocusScope(target), null);
			}
		}
	}
}
