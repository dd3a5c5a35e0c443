/*
 * Runs the SimulationClicksBehavior attach and detach logic only when SimulationDisplayType is
 * TouchScreenDisplay, and leaves it out for the default PushButtonDisplay. On a Canvas, it also
 * captures the mouse for the canvas subtree when a button press starts and releases the capture
 * when the press ends. While captured, mouse events keep reaching the canvas even if the pointer
 * leaves it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Jalmenex.LibraryGraphDisplay.Enums;
using Jalmenex.LibraryGraphDisplay.Simulation.Buttons;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions.Behaviors
{
    // If used for touch screens - send coordinates to view model (only canvases are supported)
    internal class CanvasSimulationClickBehavior : SimulationClicksBehavior
    {
        public static readonly DependencyProperty SimulationDisplayTypeProperty = DependencyProperty.Register("SimulationDisplayType", typeof(SimulationDisplayType), typeof(CanvasSimulationClickBehavior), new PropertyMetadata(SimulationDisplayType.PushButtonDisplay));
        public SimulationDisplayType SimulationDisplayType
        {
            get => (SimulationDisplayType)GetValue(SimulationDisplayTypeProperty);
            set => SetValue(SimulationDisplayTypeProperty, value);
        }

        private bool IsEnabled => SimulationDisplayType == SimulationDisplayType.TouchScreenDisplay;

        protected override void OnAttached()
        {
            // IsEnabled is read when attaching, so the display type has to be set by then; a later
            // change does not attach or detach the base logic.
            if(IsEnabled)
                base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (IsEnabled)
                base.OnDetaching();
        }

        protected override void InitialClickOnButton()
        {
            base.InitialClickOnButton();

            if(AssociatedObject is not Canvas canvas)
                return;

            Mouse.Capture(canvas, CaptureMode.SubTree);
        }

        protected override void ClickOnButtonEnded()
        {
            base.ClickOnButtonEnded();

            if (AssociatedObject is not Canvas)
                return;

            Mouse.Capture(null);
        }
    }
}
