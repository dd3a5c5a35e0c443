/*
 * Hosts the simulation screen and, once loaded, draws a border around the scalable canvas found
 * inside the element named Screen by adding an adorner to that element's adorner layer.
 */
using System.Windows;
using Jalmenex.LibraryGraphDisplay.Controls;
using Jalmenex.LibraryGraphDisplay.Controls.Adorners;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;

namespace Jalmenex.LibraryGraphDisplay.Simulation
{
    public partial class SimulationView
    {
        public SimulationView()
        {
            InitializeComponent();

            Loaded += (s, e) =>
            {
                var canvas = Screen.GetVisualChild<ScalableCanvas>();
                if (canvas == null)
                    return;
                var adorner = new BorderAdorner(canvas);
                System.Windows.Documents.AdornerLayer.GetAdornerLayer(Screen)?.Add(adorner);
            };
        }
    }
}
