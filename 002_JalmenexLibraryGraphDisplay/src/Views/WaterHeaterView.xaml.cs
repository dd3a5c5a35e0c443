/*
 * Code-behind for the water heater view; its constructor only loads the XAML-defined content.
 */
namespace Jalmenex.LibraryGraphDisplay.Views {
    
    
    /// <summary>
    /// WaterHeaterView
    /// </summary>
    public partial class WaterHeaterView : System.Windows.Controls.UserControl {
        
        public WaterHeaterView() {
            InitializeComponent();
        }
    }
}
