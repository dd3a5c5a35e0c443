/*
 * Keeps an attached Border shaped as a pill or circle by setting its corner radius to half its
 * shorter side on every size change.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class RoundedBorderBehavior : Behavior<Border>
{
	protected override void OnAttached()
	{
		base.OnAttached();
		AssociatedObject.SizeChanged += OnAssociatedObjectSizeChanged;
	}

	protected override void OnDetaching()
	{
		base.OnDetaching();
		AssociatedObject.SizeChanged -= OnAssociatedObjectSizeChanged;
	}

	private void OnAssociatedObjectSizeChanged(object sender, SizeChangedEventArgs e)
	{
		var card = AssociatedObject;
		// Example: a 120 by 40 border gets radius 20, so its short ends are fully rounded.
		card.CornerRadius = new CornerRadius(Math.Min(card.ActualHeight, card.ActualWidth) / 2);
	}
}
