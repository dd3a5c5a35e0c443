/*
 * Pastes clipboard controls onto a target screen and fits them to that screen's fixed width and
 * height. Paste lets messenger recipients cancel first. It then builds pasted control data,
 * positions it, drops controls the out-of-screen specification still rejects, stores the pasted
 * resources and hands the remaining controls to the host. Positioning either fits a group that
 * came from a larger screen (or that already lies off-screen) by shifting, scaling and nudging it,
 * or offsets it diagonally by a step that grows with the paste number.
 */
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.BoundaryObjects.Clipboard;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;
using System.Windows;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal sealed class PasteControlOnScreenService : IPasteControlOnScreenService
    {
        /// <summary>
        /// Offset step per paste operation: GetAxisShift multiplies it by the paste number, so a
        /// third paste moves 15 on each axis unless less room remains.
        /// </summary>
        private const double CoordinatesShiftValue = 5;
        private readonly ISpecification<VisualControlModel> _controlOutOfScreenSpecification;
        private readonly IDialogMessageService _dialogMessageService;
        private readonly IMessenger _messenger;
        private readonly IPastedControlsFactory _pastedControlsFactory;
        private readonly IVisualControlLayoutService _visualControlLayoutService;
        private readonly ICalculateControlMinimumSizeService _calculateControlMinimumSizeService;
        private readonly IPastedControlResourcesService _pastedControlResourcesService;
        private readonly double _screenWidth;
        private readonly double _screenHeight;

        public PasteControlOnScreenService(ISpecification<VisualControlModel> controlOutOfScreenSpecification,
            IDialogMessageService dialogMessageService, IMessenger messenger,
            IPastedControlsFactory pastedControlsFactory,
            IVisualControlLayoutService visualControlLayoutService,
            ICalculateControlMinimumSizeService calculateControlMinimumSizeService,
            IPastedControlResourcesService pastedControlResourcesService, double screenWidth, double screenHeight)
        {
            _controlOutOfScreenSpecification = controlOutOfScreenSpecification ??
                                               throw new ArgumentNullException(
                                                   nameof(controlOutOfScreenSpecification));
            _dialogMessageService = dialogMessageService ??
                                    throw new ArgumentNullException(nameof(dialogMessageService));
            _messenger = messenger ?? throw new ArgumentNullException(nameof(messenger));
            _pastedControlsFactory = pastedControlsFactory ??
                                     throw new ArgumentNullException(nameof(pastedControlsFactory));
            _visualControlLayoutService = visualControlLayoutService ??
                                          throw new ArgumentNullException(nameof(visualControlLayoutService));
            _calculateControlMinimumSizeService = calculateControlMinimumSizeService ??
                                                  throw new ArgumentNullException(
                                                      nameof(calculateControlMinimumSizeService));
            _pastedControlResourcesService = pastedControlResourcesService ??
                                             throw new ArgumentNullException(nameof(pastedControlResourcesService));
            _screenWidth = screenWidth;
            _screenHeight = screenHeight;
        }

        public void Paste(PasteControlsRequest request, IControlHost controlHost)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }

            if (controlHost == null)
            {
                throw new ArgumentNullException(nameof(controlHost));
            }

            IReadOnlyCollection<ControlModel> controls = request.Controls;
            // Send returns the message after recipients have handled it, so any recipient can set
            // Cancel and abort the paste before anything is created or stored.
            if (_messenger.Send(new ControlsPastingMessage(controls, request.TargetScreenId)).Cancel)
            {
                return;
            }

            IReadOnlyCollection<IPastedControlData> pastedControls = _pastedControlsFactory.Create(controls);
            // Positions are adjusted before filtering so the out-of-screen specification judges
            // where the controls will actually land.
            PositionControlsOnPaste(pastedControls, request);

            IPastedControlData[] filteredPastedControls = pastedControls
                .Where(control => !_controlOutOfScreenSpecification.IsSatisfied(control.VisualControl)).ToArray();

            // Resources are stored before the controls reach the host, even when every control has
            // been filtered out.
            _pastedControlResourcesService.AddResources(request.Resources);
            controlHost.AddControls(filteredPastedControls.Select(control => control.VisualControl));
            // Compares the request's control count with the count that survived filtering, so the
            // warning appears whenever at least one control was dropped.
            ComparePastedControlsCount(controls.Count, filteredPastedControls.Length);
        }

        /// <summary>
        /// Runs either the fit-to-smaller-screen path or the diagonal offset, never both. An empty
        /// collection returns at once, which also keeps GetGroupBounds from calling Min on an empty
        /// sequence.
        /// </summary>
        private void PositionControlsOnPaste(
            IReadOnlyCollection<IPastedControlData> controls,
            PasteControlsRequest request)
        {
            if (controls.Count == 0)
            {
                return;
            }

            if (ShouldAdaptControlsToTargetScreen(controls, request))
            {
                PositionControlsOnSmallerScreen(controls);
                return;
            }

            // Reached only when no adaptation was needed; in that case the only way to skip the
            // offset is a missing SourceMetadata.
            if (ShouldSkipSequentialShift(request))
            {
                return;
            }

            ControlBoundsData[] bounds = controls
                .Select(control => _visualControlLayoutService.GetBounds(control.VisualControl))
                .ToArray();

            // Each axis gets one offset, and the same pair is applied to every control, so the
            // group keeps its internal layout.
            double rightShift = GetAxisShift(
                bounds,
                request.PasteOperationNumber,
                bounds => bounds.Right,
                _screenWidth);

            double bottomShift = GetAxisShift(
                bounds,
                request.PasteOperationNumber,
                bounds => bounds.Bottom,
                _screenHeight);

            foreach (IPastedControlData control in controls)
            {
                _visualControlLayoutService.Align(control.VisualControl, rightShift, bottomShift);
            }
        }

        /// <summary>
        /// Escalates in three steps and stops as soon as the whole group fits: shift the group,
        /// scale it with the group's left and top as reference, then move each control back inside
        /// on its own.
        /// </summary>
        private void PositionControlsOnSmallerScreen(IReadOnlyCollection<IPastedControlData> controls)
        {
            ControlBoundsData groupBounds = GetGroupBounds(controls);
            if (IsInsideScreen(groupBounds))
            {
                return;
            }

            AlignControlsOnScreen(controls, groupBounds);

            // Bounds are recomputed because the align step above moved every control.
            groupBounds = GetGroupBounds(controls);
            if (IsInsideScreen(groupBounds))
            {
                return;
            }

            ScaleControlsToScreen(controls, groupBounds);
            EnsureControlsAreInsideScreen(controls);
        }

        private void AlignControlsOnScreen(IReadOnlyCollection<IPastedControlData> controls, ControlBoundsData bounds)
        {
            double rightShift = GetPlacementShift(bounds.Left, bounds.Right, _screenWidth);
            double bottomShift = GetPlacementShift(bounds.Top, bounds.Bottom, _screenHeight);

            foreach (IPastedControlData control in controls)
            {
                _visualControlLayoutService.Align(control.VisualControl, rightShift, bottomShift);
            }
        }

        /// <summary>
        /// The smaller axis ratio makes the group fit in both directions: a 2000 by 1000 group on a
        /// 1000 by 800 screen gives Min(0.5, 0.8) = 0.5. A group with zero or negative width or
        /// height is left unscaled, which also avoids dividing by zero.
        /// </summary>
        private void ScaleControlsToScreen(IReadOnlyCollection<IPastedControlData> controls,
            ControlBoundsData bounds)
        {
            double groupWidth = bounds.Right - bounds.Left;
            double groupHeight = bounds.Bottom - bounds.Top;

            if (groupWidth <= 0 || groupHeight <= 0)
            {
                return;
            }

            double scale = Math.Min(_screenWidth / groupWidth, _screenHeight / groupHeight);
            foreach (IPastedControlData control in controls)
            {
                ScaleControl(control, bounds.Left, bounds.Top, scale);
            }
        }

        /// <summary>
        /// The layout service receives both the shared group factor and a per-control factor raised
        /// to the scale that keeps this control at its minimum size. For example, a group scale of
        /// 0.5 and a minimum scale of 0.6 give 0.6.
        /// </summary>
        private void ScaleControl(IPastedControlData pastedControl, double groupLeft, double groupTop, double scale)
        {
            VisualControlModel control = pastedControl.VisualControl;
            double oldWidth = control.Width;
            double oldHeight = control.Height;
            ControlMinimumSizeData minimumSize = _calculateControlMinimumSizeService.GetMinimumSize(pastedControl);
            double minimumScale = GetMinimumScale(oldWidth, oldHeight, minimumSize);
            double adjustedScale = Math.Max(scale, minimumScale);

            _visualControlLayoutService.Scale(control, groupLeft, groupTop, scale, adjustedScale);
        }

        /// <summary>
        /// Takes the tighter axis: width 100 with minimum 40 gives 0.4, height 50 with minimum 30
        /// gives 0.6, so the result is 0.6. A zero or negative dimension contributes 1 instead of
        /// being divided by.
        /// </summary>
        private static double GetMinimumScale(double width, double height, ControlMinimumSizeData minimumSize)
        {
            double horizontalScale = width > 0 ? minimumSize.MinimumWidth / width : 1;
            double verticalScale = height > 0 ? minimumSize.MinimumHeight / height : 1;
            return Math.Max(horizontalScale, verticalScale);
        }

        /// <summary>
        /// Controls may have been scaled by more than the group factor, so the scaled group is not
        /// guaranteed to fit, and each control is shifted by its own bounds.
        /// </summary>
        private void EnsureControlsAreInsideScreen(IReadOnlyCollection<IPastedControlData> controls)
        {
            foreach (IPastedControlData control in controls)
            {
                ControlBoundsData bounds = _visualControlLayoutService.GetBounds(control.VisualControl);

                double rightShift = GetPlacementShift(bounds.Left, bounds.Right, _screenWidth);
                double bottomShift = GetPlacementShift(bounds.Top, bounds.Bottom, _screenHeight);

                _visualControlLayoutService.Align(control.VisualControl, rightShift, bottomShift);
            }
        }

        /// <summary>
        /// Union of all control bounds. Enumerable.Min throws on an empty sequence, but every
        /// caller runs after PositionControlsOnPaste has rejected an empty collection.
        /// </summary>
        private ControlBoundsData GetGroupBounds(IEnumerable<IPastedControlData> controls)
        {
            ControlBoundsData[] controlsBounds = controls
                .Select(control => _visualControlLayoutService.GetBounds(control.VisualControl))
                .ToArray();

            return new ControlBoundsData(
                controlsBounds.Min(item => item.Left),
                controlsBounds.Min(item => item.Top),
                controlsBounds.Max(item => item.Right),
                controlsBounds.Max(item => item.Bottom));
        }

        private bool IsInsideScreen(ControlBoundsData bounds) =>
            bounds.Left >= 0
            && bounds.Top >= 0
            && bounds.Right <= _screenWidth
            && bounds.Bottom <= _screenHeight;

        /// <summary>
        /// Offset that brings the span onto the range 0 to screenSize. It is zero when the span is
        /// already inside. A span longer than the screen has its start moved to 0. A span past the
        /// far edge is pulled back, e.g. 900 to 1100 on 1024 gives -76. Otherwise a negative start
        /// is lifted, e.g. -20 gives 20.
        /// </summary>
        private static double GetPlacementShift(double start, double end, double screenSize)
        {
            if (start >= 0 && end <= screenSize)
            {
                return 0;
            }

            if (end - start > screenSize)
            {
                return -start;
            }

            if (end > screenSize)
            {
                return screenSize - end;
            }

            return -start;
        }

        /// <summary>
        /// The offset is skipped without metadata and applied on the same screen. On another screen
        /// it is applied only when the source fits the target in both dimensions.
        /// </summary>
        private bool ShouldSkipSequentialShift(PasteControlsRequest request)
        {
            GraphicControlsSourceMetadata sourceMetadata = request.SourceMetadata;
            if (sourceMetadata == null)
            {
                return true;
            }

            if (sourceMetadata.SourceScreenId == request.TargetScreenId)
            {
                return false;
            }

            return !(sourceMetadata.SourceScreenWidth <= _screenWidth
                   && sourceMetadata.SourceScreenHeight <= _screenHeight);
        }

        /// <summary>
        /// Adaptation is needed when the controls come from another screen that is wider or taller
        /// than the target. Without metadata the decision falls back to whether the group's current
        /// bounds leave the screen.
        /// </summary>
        private bool ShouldAdaptControlsToTargetScreen(
            IReadOnlyCollection<IPastedControlData> controls,
            PasteControlsRequest request)
        {
            GraphicControlsSourceMetadata sourceMetadata = request.SourceMetadata;
            if (sourceMetadata == null)
            {
                return !IsInsideScreen(GetGroupBounds(controls));
            }

            return sourceMetadata.SourceScreenId != request.TargetScreenId
                   && (sourceMetadata.SourceScreenWidth > _screenWidth
                       || sourceMetadata.SourceScreenHeight > _screenHeight);
        }

        /// <summary>
        /// Paste number times the step, capped at the space beyond the farthest edge. Paste 3 with
        /// a right edge of 790 on an 800-wide screen gives Min(15, 10) = 10. An edge at or past the
        /// screen size, or paste number 0, gives no offset.
        /// </summary>
        private static double GetAxisShift(
            IEnumerable<ControlBoundsData> bounds,
            int pasteOperationNumber,
            Func<ControlBoundsData, double> getEdgeCoordinate,
            double screenSize)
        {
            double defaultShift = CoordinatesShiftValue * pasteOperationNumber;
            double controlsEdge = bounds.Max(getEdgeCoordinate);
            double availableSpace = screenSize - controlsEdge;

            if (availableSpace <= 0)
            {
                return 0;
            }

            return Math.Min(defaultShift, availableSpace);
        }

        private void ComparePastedControlsCount(int expectedPastedControlsCount, int actualPastedControlsCount)
        {
            if (expectedPastedControlsCount != actualPastedControlsCount)
            {
                _dialogMessageService.Show(Resources.CantPasteControlBecauseOfScreenSize,
                    Resources.JalmenexLogicTitle,
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }
    }
}
