/*
 * Opens a string group editor window beside the toggle buttons view when its StringGroupInEdit
 * flag turns true, and clears the flag when that window closes. The constructor binds the flag
 * two-way to the data context's StringGroupInEdit. It also binds the editor's data context to the
 * data context's EditorPresenter, so a view model that sets the flag opens the window, and closing
 * the window writes false back.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views.Editor;

public partial class ToggleButtonsView : UserControl
{
    public static readonly DependencyProperty StringGroupInEditProperty =
        DependencyProperty.Register(nameof(StringGroupInEdit), typeof(bool), typeof(ToggleButtonsView),
            new PropertyMetadata(false, StringGroupInEditChanged));
    
    public static readonly DependencyProperty StringEditorDataContextProperty =
        DependencyProperty.Register(nameof(StringEditorDataContext), typeof(object), typeof(ToggleButtonsView)
            , new PropertyMetadata(null));

    public bool StringGroupInEdit
    {
        get => (bool)GetValue(StringGroupInEditProperty);
        set => SetValue(StringGroupInEditProperty, value);
    }

    public object? StringEditorDataContext
    {
        get => GetValue(StringEditorDataContextProperty);
        set => SetValue(StringEditorDataContextProperty, value);
    }

    public ToggleButtonsView()
    {
        InitializeComponent();
        
        // The binding must be two-way so that the reset in OnStringsEditorWindowClosing reaches
        // the data context.
        var stringGroupInEditBinding = new Binding(nameof(StringGroupInEdit)) { Mode = BindingMode.TwoWay };
        
        SetBinding(StringGroupInEditProperty, stringGroupInEditBinding);

        var stringEditorDataContextBinding = new Binding("EditorPresenter");
        
        SetBinding(StringEditorDataContextProperty, stringEditorDataContextBinding);
    }

    private static void StringGroupInEditChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        // Only a change to true opens a window. Because the callback runs only when the value
        // actually changes, setting true again while a window is open does not open a second one.
        if (e.NewValue is not true || d is not ToggleButtonsView view)
            return;

        var stringGroupEditorWindow = new StringGroupEditorWindow(view.StringEditorDataContext);
        
        // Lets the WPF window receive keyboard input when it runs under a Windows Forms message
        // loop.
        ElementHost.EnableModelessKeyboardInterop(stringGroupEditorWindow);
        
        stringGroupEditorWindow.ShowInTaskbar = false;
        stringGroupEditorWindow.Closing += view.OnStringsEditorWindowClosing;
        // The window is shown before it is positioned, because PresentationSource.FromVisual
        // returns a source only once the window is displayed.
        stringGroupEditorWindow.Show();
        
        var coordinates = view.PointToScreen(new Point(0, 0));
        var source = PresentationSource.FromVisual(stringGroupEditorWindow);

        if (source?.CompositionTarget == null)
            return;
        
        var m11 = source.CompositionTarget.TransformToDevice.M11;
        var m22 = source.CompositionTarget.TransformToDevice.M22;
            
        // PointToScreen returns device pixels, and dividing by the DPI scale gives WPF units.
        // Example: at 150% a screen X of 300 becomes 200, then the view's width is subtracted; the
        // top edge is placed just below the view.
        stringGroupEditorWindow.Left = (coordinates.X / m11) - view.ActualWidth;
        stringGroupEditorWindow.Top = (coordinates.Y / m22) + view.ActualHeight;
    }

    private void OnStringsEditorWindowClosing(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        // Unsubscribes so that the closed window does not keep this view reachable.
        if (sender is StringGroupEditorWindow stringGroupEditorWindow)
            stringGroupEditorWindow.Closing -= OnStringsEditorWindowClosing;

        StringGroupInEdit = false;
    }
}
