using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Orientation = System.Windows.Controls.Orientation;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls;

public class ProgressBarSimulationView : UserControl, IComponentConnector
{
    public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(nameof(Value), typeof(double), typeof(ProgressBarSimulationView), new PropertyMetadata(double.PositiveInfinity, ValueChanged));
    public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(double), typeof(ProgressBarSimulationView), new PropertyMetadata(0.0));
    public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(double), typeof(ProgressBarSimulationView), new PropertyMetadata(100.0));
    public static readonly DependencyProperty IsTextVisibleProperty = DependencyProperty.Register(nameof(IsTextVisible), typeof(bool), typeof(ProgressBarSimulationView), new PropertyMetadata(false));

    public static readonly DependencyProperty ProgressBarBrushProperty = DependencyProperty.Register(nameof(ProgressBarBrush), typeof(Brush), typeof(ProgressBarSimulationView), new PropertyMetadata(new SolidColorBrush(new Color
    {
        A = byte.MaxValue,
        R = 0,
        G = byte.MaxValue,
        B = 0
    })));

    public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(nameof(Orientation), typeof(Orientation), typeof(ProgressBarSimulationView), new PropertyMetadata(Orientation.Horizontal, OrientationChanged));
    private static readonly DependencyProperty PercentProperty = DependencyProperty.Register(nameof(Percent), typeof(double), typeof(ProgressBarSimulationView), new PropertyMetadata(0.0));
    private static readonly DependencyProperty HorizontalVisibilityProperty = DependencyProperty.Register(nameof(HorizontalVisibility), typeof(Visibility), typeof(ProgressBarSimulationView), new PropertyMetadata(Visibility.Visible));
    private static readonly DependencyProperty VerticalVisibilityProperty = DependencyProperty.Register(nameof(VerticalVisibility), typeof(Visibility), typeof(ProgressBarSimulationView), new PropertyMetadata(Visibility.Hidden));
    private static readonly DependencyProperty InnerTextVisibilityProperty = DependencyProperty.Register(nameof(InnerTextVisibility), typeof(Visibility), typeof(ProgressBarSimulationView), new PropertyMetadata(Visibility.Hidden));
    private static readonly DependencyProperty OuterTextVisibilityProperty = DependencyProperty.Register(nameof(OuterTextVisibility), typeof(Visibility), typeof(ProgressBarSimulationView), new PropertyMetadata(Visibility.Visible));

    private const int TextPadding = 10;
    internal ProgressBarSimulationView This;
    private bool _contentLoaded;

    public double Value
    {
        get => (double)GetValue(ValueProperty);
        set => SetValue(ValueProperty, value);
    }

    public double Minimum
    {
        get => (double)GetValue(MinimumProperty);
        set => SetValue(MinimumProperty, value);
    }

    public double Maximum
    {
        get => (double)GetValue(MaximumProperty);
        set => SetValue(MaximumProperty, value);
    }

    public bool IsTextVisible
    {
        get => (bool)GetValue(IsTextVisibleProperty);
        set => SetValue(IsTextVisibleProperty, value);
    }

    public Brush ProgressBarBrush
    {
        get => (Brush)GetValue(ProgressBarBrushProperty);
        set => SetValue(ProgressBarBrushProperty, value);
    }

    public Orientation Orientation
    {
        get => (Orientation)GetValue(OrientationProperty);
        set => SetValue(OrientationProperty, value);
    }

    private double Percent
    {
        get => (double)GetValue(PercentProperty);
        set
        {
            if (value < 0.0)
            {
                value = 0.0;
            }

            SetValue(PercentProperty, value <= 1.0 ? value : 1.0);
        }
    }

    private Visibility HorizontalVisibility
    {
        get => (Visibility)GetValue(HorizontalVisibilityProperty);
        set => SetValue(HorizontalVisibilityProperty, value);
    }

    private Visibility VerticalVisibility
    {
        get => (Visibility)GetValue(VerticalVisibilityProperty);
        set => SetValue(VerticalVisibilityProperty, value);
    }

    private Visibility InnerTextVisibility
    {
        get => (Visibility)GetValue(InnerTextVisibilityProperty);
        set => SetValue(InnerTextVisibilityProperty, value);
    }

    private Visibility OuterTextVisibility
    {
        get => (Visibility)GetValue(OuterTextVisibilityProperty);
        set => SetValue(OuterTextVisibilityProperty, value);
    }

    public ProgressBarSimulationView()
    {
        this.InitializeComponent();
        this.Loaded += this.OnLoaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        if (!this.IsVisible)
        {
            return;
        }

        UpdateDisplayedValue(this, this.Value);
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        base.OnRender(drawingContext);
        UpdateDisplayedValue(this, this.Value);
    }

    private static void ValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ProgressBarSimulationView progressBar)
        {
            return;
        }

        var value = Convert.ToDouble(e.NewValue);
        UpdateDisplayedValue(progressBar, value);
    }

    private static void UpdateDisplayedValue(ProgressBarSimulationView control, double value)
    {
        var percent = (value - control.Minimum) / (control.Maximum - control.Minimum);
        control.Percent = percent;

        if (control.Visibility != Visibility.Visible || !control.IsLoaded)
        {
            return;
        }

        var textWidth = PredictTextWidth(value, control.FontSize);

        control.Dispatcher.BeginInvoke(() =>
        {
            var template = control.Template;
            StackPanel panel = control.Orientation == Orientation.Horizontal ? (StackPanel)template.FindName("HorizontalProgressBar", control) : (StackPanel)template.FindName("VerticalProgressBar", control);
            if (control.IsTextVisible)
            {
                var controlLength = control.Orientation == Orientation.Horizontal ? panel.ActualWidth * percent : panel.ActualHeight * percent;
                var isNeededToHideInner = textWidth > controlLength;
                control.InnerTextVisibility = isNeededToHideInner ? Visibility.Hidden : Visibility.Visible;
                control.OuterTextVisibility = isNeededToHideInner ? Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                control.InnerTextVisibility = Visibility.Hidden;
                control.OuterTextVisibility = Visibility.Hidden;
            }
        });
    }

    private static double PredictTextWidth(double value, double fontsize)
    {
        double averageFontSymbolWidth = fontsize * 0.6;
        return averageFontSymbolWidth * value.ToString(CultureInfo.InvariantCulture).Length + TextPadding;
    }

    private static void OrientationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not ProgressBarSimulationView control)
        {
            return;
        }

        Orientation orientation = (Orientation)e.NewValue;
        control.HorizontalVisibility = orientation == Orientation.Horizontal ? Visibility.Visible : Visibility.Hidden;
        control.VerticalVisibility = orientation == Orientation.Vertical ? Visibility.Visible : Visibility.Hidden;
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "6.0.10.0")]
    public void InitializeComponent()
    {
        if (this._contentLoaded)
        {
            return;
        }

        this._contentLoaded = true;
        var resourceLocator = new Uri("/Jalmenex;component/infrastructurelayer/details/controls/progressbarsimulationview.xaml", UriKind.Relative);
        Application.LoadComponent(this, resourceLocator);
    }

    [DebuggerNonUserCode]
    [GeneratedCode("PresentationBuildTasks", "6.0.10.0")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    void IComponentConnector.Connect(int connectionId, object target)
    {
        if (connectionId == 1)
        {
            this.This = (ProgressBarSimulationView)target;
        }
        else
        {
            this._contentLoaded = true;
        }
    }
}
