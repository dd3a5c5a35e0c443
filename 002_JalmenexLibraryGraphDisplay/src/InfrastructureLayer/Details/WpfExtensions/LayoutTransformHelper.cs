using System.Windows;
using System.Windows.Media;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

/// <summary>
/// Attached Transform value that does nothing by itself here. Setting it only invalidates the
/// parent's arrange, so the parent lays out again.
/// </summary>
public static class LayoutTransformHelper
{
    public static readonly DependencyProperty LayoutTransformProperty;

    static LayoutTransformHelper()
    {
        LayoutTransformProperty = DependencyProperty.RegisterAttached(
            "LayoutTransform", 
            typeof(Transform), 
            typeof(LayoutTransformHelper),
            new FrameworkPropertyMetadata(null, 
                FrameworkPropertyMetadataOptions.AffectsParentArrange));
    }

    public static void SetLayoutTransform(UIElement element, Transform value)
    {
        element.SetValue(LayoutTransformProperty, value);
    }

    public static Transform GetLayoutTransform(UIElement element)
    {
        return (Transform) element.GetValue(LayoutTransformProperty);
    }
}
