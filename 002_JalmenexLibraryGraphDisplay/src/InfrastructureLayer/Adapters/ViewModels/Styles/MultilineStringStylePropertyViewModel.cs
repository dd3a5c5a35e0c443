/*
 * Shows a multiline string property on one line by replacing each Environment.NewLine with a space
 * in its display text.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Styles;

internal sealed class MultilineStringStylePropertyViewModel : StringStylePropertyViewModel
{
	public override string DisplayValue => base.Value.Replace(Environment.NewLine, " ");

	public MultilineStringStylePropertyViewModel(string name, string displayName, string value, bool isApplied)
		: base(name, displayName, value, isApplied)
	{
	}
}
