/*
 * Attached Source property for SharpVectors' SvgViewbox that takes a file path as a string and
 * sets the viewbox's Source Uri from it.
 */
using System;
using System.IO;
using System.Windows;
using SharpVectors.Converters;
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

public class SvgViewboxAttachedProperties : DependencyObject
{
	public static readonly DependencyProperty SourceProperty =
		DependencyProperty.RegisterAttached("Source", typeof(string), typeof(SvgViewboxAttachedProperties), 
			new PropertyMetadata(null, OnSourceChanged));
	public static string GetSource(DependencyObject obj) => (string)obj.GetValue(SourceProperty);
	public static void SetSource(DependencyObject obj, string? value) => obj.SetValue(SourceProperty, value);

	private static void OnSourceChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
	{
		if(obj is SvgViewbox svgViewbox)
		{
			// A null path, or one naming no existing file, clears Source instead of setting a Uri;
			// on other element types the value is stored but does nothing.
			var source = (string)e.NewValue;
			svgViewbox.Source = !File.Exists(source) 
				? null 
				: new Uri(source, UriKind.RelativeOrAbsolute);
		}
	}
}
