/*
 * Event data for dragging selected controls: the move offset as a Point and the modifier keys
 * passed with it.
 */
using System;
using System.Windows;
using System.Windows.Input;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class SelectedControlsDragArguments: EventArgs
{
	public Point MoveDelta { get; }
	public ModifierKeys ModifierKeys { get; }

	public SelectedControlsDragArguments(Point moveDelta, ModifierKeys modifierKeys)
	{
		MoveDelta = moveDelta;
		ModifierKeys = modifierKeys;
	}
}
