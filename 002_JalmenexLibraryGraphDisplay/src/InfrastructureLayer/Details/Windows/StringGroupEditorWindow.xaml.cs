/*
 * Editor window that shows the given data context in its ValueEditor and closes itself once it
 * loses keyboard focus and is no longer the active window. The focus-loss handler is attached only
 * after the first render, once the window has taken focus.
 */
#nullable enable

using System;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.DynamicStrings;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Windows;

/// <summary>
/// Логика взаимодействия для StringGroupEditorWindow.xaml
/// </summary>
public partial class StringGroupEditorWindow
{
    /// <summary>
    /// Конструктор
    /// </summary>
    public StringGroupEditorWindow(object dataContext)
    {
        InitializeComponent();
        ValueEditor.DataContext = dataContext;
        ContentRendered += OnContentRendered;
    }

    private void OnContentRendered(object sender, EventArgs e)
    {
        Focus();
        LostKeyboardFocus += OnLostFocus;
    }

    private void OnLostFocus(object sender, RoutedEventArgs e)
    {
        // Focus that moves between elements inside the still-active window keeps it open.
        if (IsActive)
        {
            return;
        }

        LostKeyboardFocus -= OnLostFocus;
        ContentRendered -= OnContentRendered;
        Close();
    }
}
