/*
 * Document container view that zooms in, out or to a value, reports its scale and selected
 * elements, and raises events on scale or selection change.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IVisualizationItemView : IDocumentContainer
{
	event EventHandler ScaleChanged;

	event EventHandler SelectionChanged;

	float ScaleValue { get; }

	bool Zoom(float value);

	bool ZoomOut();

	bool ZoomIn();

	IEnumerable<ISelectableElement> GetSelectedElements();
}
