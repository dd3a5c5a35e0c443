/*
 * Adds speedometer behaviour to the circular adorner. After the base arranges the dimension panel,
 * it writes the view model's actual width and height to the panel. It tells the view model when a
 * resize drag ends. It turns sector-thumb drags into start or end angles. Sector drags time the
 * gap between delta events: when the two sector thumbs overlap and the pointer moves slowly, the
 * dragged angle snaps onto the other thumb's angle.
 */
using System;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls;

// ReSharper disable once CheckNamespace
namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    internal class SpeedometerAdorner : CircleAdorner
    {
        /// <summary>
        /// Time of the previous sector-thumb drag event; set when a sector drag starts and after
        /// each delta, and used as the start of the interval for the speed.
        /// </summary>
        private DateTime _lastDragTime;
        private readonly SpeedometerViewModel _speedometerViewModel;

        public SpeedometerAdorner(UIElement adornedElement, DimensionPanel dimensionPanel,
            DimensionPanelPresenter dimensionPanelPresenter, Point startPosition, Point endPosition,
            SpeedometerViewModel speedometerViewModel, ResizeAdornerService resizeAdornerService,
            CalculateAngleService calculateAngleService)
            : base(adornedElement, dimensionPanel, dimensionPanelPresenter, startPosition, endPosition,
                speedometerViewModel, resizeAdornerService, calculateAngleService)
        {
            _speedometerViewModel = speedometerViewModel;
        }

        protected override void ArrangeDimensionsPanel(Rect adornerRectangle)
        {
            base.ArrangeDimensionsPanel(adornerRectangle);

            // These values are set after the base call, so they are the ones the panel is left
            // showing.
            var (actualWidth, actualHeight) = _speedometerViewModel.GetActualSize();

            _dimensionPanelPresenter.ChangeWidthValue(actualWidth);
            _dimensionPanelPresenter.ChangeHeightValue(actualHeight);
        }

        protected override void OnThumbDragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            base.OnThumbDragCompleted(sender, e);

            _speedometerViewModel.CompleteResize();
        }

        protected override void OnSectorThumbDragStarted(object sender, System.Windows.Controls.Primitives.DragStartedEventArgs e)
        {
            // Reset here so the first delta's interval is measured from the press, not from an
            // earlier drag.
            _lastDragTime = DateTime.Now;

            base.OnSectorThumbDragStarted(sender, e);
        }

        protected override void OnSectorThumbDrag(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            var currentDrawTime = DateTime.Now;

            var (newPosition, isStartThumb) = CalculateDraggedAngle(e.HorizontalChange, e.VerticalChange);
            var angleByCenter = CalclulateAngleTumbPosition(newPosition);

            if (AreSectorThumbsIntersects())
            {
                // Вычисляем скорость движения мыши
                var timeSpan = (currentDrawTime - _lastDragTime)
                    .TotalSeconds;
                var dx = e.HorizontalChange;
                var dy = e.VerticalChange;

                // Вычисляем скорость по каждой из осей
                var velocityX = dx / timeSpan;
                var velocityY = dy / timeSpan;

                // Speed is in units per second, and a zero interval yields 0, which counts as
                // slow. Example: a delta of (3, 4) over 0.01 s gives 500, which is above the 250
                // threshold, so the computed angle is kept.
                var speed = timeSpan > 0 ? Math.Sqrt(velocityX * velocityX + velocityY * velocityY) : 0;

                // Slow movement while the thumbs overlap pins the dragged thumb to the other
                // thumb's angle; fast movement lets the computed angle through.
                if (speed < 250)
                {
                    angleByCenter = isStartThumb
                        ? _speedometerViewModel.Ellipse.SectorEndAngle
                        : _speedometerViewModel.Ellipse.SectorBeginAngle;
                }
            }

            if (isStartThumb)
            {
                _speedometerViewModel.SetStartAngle(angleByCenter);
            }
            else
            {
                _speedometerViewModel.SetEndAngle(angleByCenter);
            }

            InvalidateVisual();

            // Updated only after the angle is applied, so the next delta measures just its own
            // interval.
            _lastDragTime = currentDrawTime;
        }

        /// <summary>
        /// Converts a thumb position to degrees around the ellipse center, offset by the adorner's
        /// start position, with 0 at the top and increasing clockwise on screen. Example: a point
        /// straight above the center gives atan2 of −π/2, which is normalized to 3π/2. That is 270
        /// + 90 = 360, wrapped to 0. A point to the right gives 90.
        /// </summary>
        private double CalclulateAngleTumbPosition(Point newPosition)
        {
            var ellipseCenterPoint = _speedometerViewModel.EllipseCenter;

            var angle = Math.Atan2(newPosition.Y - ellipseCenterPoint.Y - StartPosition.Y, newPosition.X - ellipseCenterPoint.X - StartPosition.X);
            if (angle < 0) angle += 2 * Math.PI; // Нормализуем угол в диапазоне от 0 до 2π
            var angleByCenter = angle * 180 / Math.PI + 90; // Смещаем угол относительно центра

            // Adding 90 can push the value into [360, 450); this step folds it back into [0, 360).
            if (angleByCenter >= 360)
            {
                angleByCenter -= 360;
            }

            return angleByCenter;
        }

        protected override void OnSectorThumbDragCompleted(object sender,
            System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            base.OnSectorThumbDragCompleted(sender, e);
        }
    }
}
