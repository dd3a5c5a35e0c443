using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views
{
    /// <summary>
    /// Interaktionslogik für VisualEditorView.xaml
    /// </summary>
    public partial class VisualEditorView : UserControl
    {
        #region constructors
        /// <summary>
        /// Loads the canvas markup. Named elements and the event setters wired to the drag handler
        /// exist only after this call.
        /// </summary>
        public VisualEditorView()
        {
            InitializeComponent();
        }
        #endregion constructors
        #region events
        /// <summary>
        /// Setting Handled stops the bubbling drag event here; parent handlers registered with
        /// handledEventsToo still receive it.
        /// </summary>
        private void EventSetter_OnHandler(object sender, DragEventArgs e)      // damit kommt das Event nicht in Parent (Backdrop)
        {
            e.Handled = true;
        }
        #endregion events
    }
}
