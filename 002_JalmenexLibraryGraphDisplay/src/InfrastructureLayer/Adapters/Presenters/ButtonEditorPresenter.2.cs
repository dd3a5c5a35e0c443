/*
 * Keeps a button control's width, height, corner radius and button type consistent as those
 * property values change. Width and height handlers funnel into HandleSizeChanged, and a type
 * change goes to the circle layout. A circle button is kept square through the equal-resize
 * service, with its radius fixed at half a side. Other shapes only have the radius clamped to half
 * the shorter side. Showing or hiding the corner-radius property is followed by a
 * PropertyVisibilityChangedMessage carrying the model's Id, while padding, minimum height and
 * action editing go straight to the injected services and the static ButtonActionsEditor.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions;
using System;
using System.Windows;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters
{
    public sealed class ButtonEditorPresenter
    {
        private readonly IMessenger _messenger;

        private readonly IHostProject _hostProject;
        private readonly IVariableSelector _variableSelector;
        private readonly IVisualizationRoot _visualizationRoot;
        private readonly ITransitionsRepository _transitionsRepository;
        private readonly IEqualResizeControlService _equalResizeControlService;
        private readonly VisualControlModel _visualControlModel;
        /// <summary>
        /// Property elements are looked up once by name in the constructor, and every later read
        /// and write goes through these references rather than through the model.
        /// </summary>
        private readonly BasePropertyElement _cornerRadius;
        private readonly BasePropertyElement _widthProperty;
        private readonly BasePropertyElement _heightProperty;
        private readonly BasePropertyElement _buttonTypeProperty;
        private readonly BasePropertyElement _coordinateXProperty;
        private readonly BasePropertyElement _coordinateYProperty;

        private readonly CalculateHeightForControlWithTextService _calculateHeightForControlWithTextService;
        private readonly CalculatePaddingForControlService _calculatePaddingForControlService;

        internal ButtonEditorPresenter(
            VisualControlModel model,
            IEqualResizeControlService equalResizeControlService,
            IMessenger messenger,
            CalculateHeightForControlWithTextService calculateHeightForControlWithTextService,
            IHostProject hostProject,
            IVariableSelector variableSelector,
            ITransitionsRepository transitionsRepository,
            IVisualizationRoot visualizationRoot,
            CalculatePaddingForControlService calculatePaddingForControlService)
        {
            // Each lookup is null-forgiven, so the model must contain all six named properties. A
            // missing one is not caught here and fails only when its field is first used.
            _cornerRadius = model.GetProperty("CornerRadius")!;
            _widthProperty = model.GetProperty("Width")!;
            _heightProperty = model.GetProperty("Height")!;
            _buttonTypeProperty = model.GetProperty("ButtonType")!;
            _coordinateXProperty = model.GetProperty("CoordinateX")!;
            _coordinateYProperty = model.GetProperty("CoordinateY")!;
            _messenger = messenger;
            _hostProject = hostProject;
            _visualControlModel = model;
            _variableSelector = variableSelector;
            _visualizationRoot = visualizationRoot;
            _transitionsRepository = transitionsRepository;

            _equalResizeControlService = equalResizeControlService;
            _calculateHeightForControlWithTextService = calculateHeightForControlWithTextService;
            _calculatePaddingForControlService = calculatePaddingForControlService;
        }

        /// <summary>
        /// The stored value is unboxed directly, so ButtonType's Value must hold a boxed
        /// ButtonType. Any other boxed type throws InvalidCastException.
        /// </summary>
        internal bool IsAutoSizedCircle => (ButtonType)_buttonTypeProperty.Value! == ButtonType.Circle;

        internal Thickness CalculatePadding(int shapeThickness)
        {
            return _calculatePaddingForControlService.CalculatePadding(shapeThickness);
        }

        /// <summary>
        /// Delegates to the height service with the caller's font size, border thickness and
        /// padding, adding nothing from this button's own properties.
        /// </summary>
        internal double CalculateMinHeight(int fontSize, int borderThickness, Thickness padding)
        {
            return _calculateHeightForControlWithTextService.CalculateHeight(fontSize, borderThickness, padding);
        }

        /// <summary>
        /// Sender and event arguments are ignored and current values are read from the cached
        /// properties. Width is passed as the changed side, so for a circle the height follows it.
        /// </summary>
        internal void OnWidthValueChanged(object? sender, PropertyValueEventArgs e)
        {
            HandleSizeChanged(_widthProperty, _heightProperty);
        }


        /// <summary>
        /// Mirror of OnWidthValueChanged with the sides swapped, so the width follows the height.
        /// </summary>
        internal void OnHeightValueChanged(object? sender, PropertyValueEventArgs e)
        {
            HandleSizeChanged(_heightProperty, _widthProperty);
        }

        /// <summary>
        /// Switching to Circle hides the radius and snaps the button to a square. Switching to any
        /// other type first resets the radius to 0 and then shows it, so the circle's half-side
        /// radius is not carried over.
        /// </summary>
        internal void OnButtonTypeChanged(object? sender, PropertyValueEventArgs e)
        {
            if (IsAutoSizedCircle)
            {
                HideCornerRadius();
                UpdateCircleButtonLayout();
                return;
            }

            // Stored as a long, the same type every other radius assignment in this presenter
            // uses.
            _cornerRadius.Value = 0L;

            ShowCornerRadius();
        }

        /// <summary>
        /// Hands the model together with the project, variable selector, transitions repository and
        /// visualization root to the static action editor.
        /// </summary>
        internal void SelectAction()
        {
            ButtonActionsEditor.EditActionValueOnControl(_visualControlModel, _hostProject, _variableSelector, _transitionsRepository, _visualizationRoot);
        }

        /// <summary>
        /// For a circle, the equal-resize service handles both sides and the coordinates, and the
        /// radius becomes half the changed side: width 101 gives 50 by integer division. For other
        /// shapes only the radius is clamped. Width 120 and height 50 give a maximum of 25, so a
        /// radius of 30 drops to 25 while 20 is kept.
        /// </summary>
        private void HandleSizeChanged(BasePropertyElement changedSide, BasePropertyElement dependedSide)
        {
            if (IsAutoSizedCircle)
            {
                _equalResizeControlService.AutoSize(changedSide, dependedSide, _coordinateXProperty, _coordinateYProperty);

                _cornerRadius.Value = Convert.ToInt32(changedSide.Value) / 2L;

                return;
            }

            long maxCornerRadius = CalculateMaxCornerRadius();

            if (Convert.ToInt64(_cornerRadius.Value) > maxCornerRadius)
            {
                _cornerRadius.Value = maxCornerRadius;
            }
        }

        private void ShowCornerRadius()
        {
            _visualControlModel.ShowProperty(_cornerRadius);
            // Sent after the visibility change, so recipients see the updated state. The message
            // carries only the model's Id.
            _messenger.Send(new PropertyVisibilityChangedMessage(_visualControlModel.Id));
        }

        private void HideCornerRadius()
        {
            _visualControlModel.CollapseProperty(_cornerRadius);
            _messenger.Send(new PropertyVisibilityChangedMessage(_visualControlModel.Id));
        }

        /// <summary>
        /// Snaps to a square on the shorter side: 120 by 80 becomes 80 by 80 with a radius of 40,
        /// and the radius is written before the sides are set through the model.
        /// </summary>
        private void UpdateCircleButtonLayout()
        {
            int minSide = GetMinSide();

            _cornerRadius.Value = (minSide) / 2L;
            _visualControlModel.Width = _visualControlModel.Height = minSide;
        }

        // Diameter
        private int GetMinSide()
        {
            return Math.Min(Convert.ToInt32(_widthProperty.Value), Convert.ToInt32(_heightProperty.Value));
        }

        /// <summary>
        /// Uses integer division of the shorter side, so odd sides round down (51 gives 25), and
        /// the int result widens to long.
        /// </summary>
        private long CalculateMaxCornerRadius()
        {
            return GetMinSide() / 2;
        }
    }
}
