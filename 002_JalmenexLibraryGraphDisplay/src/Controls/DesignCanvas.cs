namespace Jalmenex.LibraryGraphDisplay.Controls
{
    /// <summary>
    /// The screen editor's canvas; adorners and label editors read its zoom and size.
    /// </summary>
    public class DesignCanvas : ScalableCanvas
    {
    }
}
