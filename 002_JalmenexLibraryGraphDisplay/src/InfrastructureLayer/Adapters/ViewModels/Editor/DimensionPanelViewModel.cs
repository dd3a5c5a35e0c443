using System.Windows;
using System.Windows.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

public class DimensionPanelViewModel : ObservableRecipient
{
    /// <summary>
    /// Changes smaller than this are ignored, so tiny float jitter raises no notifications.
    /// </summary>
    private const double Precision = 0.00001;
    private double _x;
    private double _y;
    private double _width;
    private double _height;
    private bool _isVisible;
    private bool _shouldArrange;
    private Size _canvasSize;
    private Point _startPosition;
    private Point _endPosition;
    private Transform _transform;

    /// <summary>
    /// Координата X
    /// </summary>
    public double X
    {
        get => _x;
        set
        {
            // Each coordinate setter also notifies its formatted text, which is rounded to whole
            // units (12.6 gives "X: 13").
            if (System.Math.Abs(_x - value) < Precision) return;
            _x = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(FormattedXValue));
        }
    }

    /// <summary>
    /// Форматированное, для отображения, значение 
    /// </summary>
    public string FormattedXValue => $"X: {_x:F0}";

    /// <summary>
    /// Координата Y
    /// </summary>
    public double Y
    {
        get => _y;
        set
        {
            if (System.Math.Abs(_y - value) < Precision) return;
            _y = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(FormattedYValue));
        }
    }

    /// <summary>
    /// Форматированное, для отображения, значение 
    /// </summary>
    public string FormattedYValue => $"Y: {_y:F0}";

    /// <summary>
    /// Ширина
    /// </summary>
    public double Width
    {
        get => _width;
        set
        {
            if (System.Math.Abs(_width - value) < Precision) return;
            _width = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(FormattedWidthValue));
        }
    }

    /// <summary>
    /// Форматированное, для отображения, значение 
    /// </summary>
    public string FormattedWidthValue => $"{Resources.Width}: {_width:F0}";

    /// <summary>
    /// Высота
    /// </summary>
    public double Height
    {
        get => _height;
        set
        {
            if (System.Math.Abs(_height - value) < Precision) return;
            _height = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(FormattedHeightValue));
        }
    }

    /// <summary>
    /// Форматированное, для отображения, значение 
    /// </summary>
    public string FormattedHeightValue => $"{Resources.Height}: {_height:F0}";

    /// <summary>
    /// Видимость рамки
    /// </summary>
    public bool IsVisible
    {
        get => _isVisible;
        set
        {
            if (_isVisible == value) return;
            _isVisible = value;
            OnPropertyChanged();
        }
    }
    
    /// <summary>
    /// Требуется ли обновить положение
    /// </summary>
    public bool ShouldArrange
    {
        get => _shouldArrange;
        set
        {
            if (_shouldArrange == value) return;
            _shouldArrange = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Размер графического представления (холста)
    /// </summary>
    public Size CanvasSize
    {
        get => _canvasSize;
        set
        {
            // These setters notify on every assignment, even when the value is the same.
            _canvasSize = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Точка с координатами X и Y выбранного элемента
    /// </summary>
    public Point StartPosition
    {
        get => _startPosition;
        set
        {
            _startPosition = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Координаты X и Y выбранного элемента со смеженной суммой ширины и высоты 
    /// </summary>
    public Point EndPosition
    {
        get => _endPosition;
        set
        {
            _endPosition = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Трансформация для элемента и сдвигом его в нулевую точку
    /// </summary>
    public Transform Transform
    {
        get => _transform;
        set
        {
            _transform = value;
            OnPropertyChanged();
        }
    }
}
