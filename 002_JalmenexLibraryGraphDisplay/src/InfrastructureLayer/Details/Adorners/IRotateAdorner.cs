/*
 * Raises RotationChanged with RotateOperationArguments, accepts an angle through
 * RotateAdornerByAngle, and can clear its additional areas.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Events;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    internal interface IRotateAdorner
    {
        event EventHandler<RotateOperationArguments> RotationChanged;

        void RotateAdornerByAngle(double angle);

        void ClearAdditionalAreas();
    }
}
