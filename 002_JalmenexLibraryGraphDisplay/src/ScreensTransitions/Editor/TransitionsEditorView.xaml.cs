/*
 * Code-behind for the modal transitions dialog. Its OK handler sets DialogResult to true before
 * closing, the only result TransitionsEditor treats as accepting the edits.
 */
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor;

/// <summary>
///     Interaction logic for TransitionsEditorView
/// </summary>
public partial class TransitionsEditorView
{
    public TransitionsEditorView()
    {
        InitializeComponent();
    }

    private void OnOk(Object sender, RoutedEventArgs e)
    {
        DialogResult = true;
        Close();
    }
}
