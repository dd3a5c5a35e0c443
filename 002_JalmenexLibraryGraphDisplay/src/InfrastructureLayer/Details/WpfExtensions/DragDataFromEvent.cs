/*
 * Exposes drag-and-drop event data through delegates, so code can read and change the effects and
 * the handled flag without holding the WPF event args.
 */
using System;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class DragDataFromEvent(
	IDataObject data,
	Action<DragDropEffects> updateEffectsAction,
	Func<DragDropEffects> currentEffects,
	Action<bool> updateHandled)
{
	public IDataObject Data { get; } = data;

	public DragDropKeyStates KeyState { get; }

	public DragDropEffects Effects
	{
		get => currentEffects.Invoke();
		set => updateEffectsAction.Invoke(value);
	}

	public void SetHandled(bool value)
	{
		updateHandled.Invoke(value);
	}
}
