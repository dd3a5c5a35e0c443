/*
 * Immutable input for a polling-parameter calculation: control width, padding, integer border
 * thickness and polling time, each set once by the constructor and exposed as a get-only property.
 */
namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects
{
    public sealed class CalculatePollingParametersRequest
    {
        public CalculatePollingParametersRequest(double controlWidth, double padding, int borderThickness, double pollingTime)
        {
            ControlWidth = controlWidth;
            Padding = padding;
            BorderThickness = borderThickness;
            PollingTime = pollingTime;
        }

        public double ControlWidth { get; }

        public double Padding { get; }

        public int BorderThickness { get; }

        public double PollingTime { get; }
    }
}
