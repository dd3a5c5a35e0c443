using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

namespace Jalmenex.LibraryGraphDisplay.Controls
{
    /// <summary>
    /// A screen's canvas drawn at the zoom given by <see cref="Scale"/>, inside the scroll viewer that holds it.
    /// </summary>
    public class ScalableCanvas : Canvas
    {
        public static readonly DependencyProperty ScaleProperty = DependencyProperty.Register(nameof(Scale),
            typeof(double), typeof(ScalableCanvas), new PropertyMetadata(1.0, OnScaleChanged));

        public double Scale
        {
            get => (double)GetValue(ScaleProperty);
            set => SetValue(ScaleProperty, value);
        }

        public ScrollViewer ScrollViewer => this.FindVisualParent<ScrollViewer>();

        private static void OnScaleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ScalableCanvas)d).LayoutTransform = new ScaleTransform((double)e.NewValue, (double)e.NewValue);
        }
    }
}
