/*
 * Keeps a button's corner radius in line with its size and shape type while the user edits
 * properties. The width, height, corner radius, button-type and coordinate property elements are
 * looked up once at construction, and the width, height and button-type handlers then act on those
 * same instances. For a circle the corner radius is hidden and held at half a side, and width and
 * height are kept equal through the resize service. For any other type the radius is shown and
 * lowered to half the smaller side when it gets too large. Padding, minimum height and action
 * selection are passed straight to injected services and the actions editor.
 */
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ButtonsActions;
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
            _cornerRadius = model.GetProperty("CornerRadius");
            _widthProperty = model.GetProperty("Width");
            _heightProperty = model.GetProperty("Height");
            _buttonTypeProperty = model.GetProperty("ButtonType");
            _coordinateXProperty = model.GetProperty("CoordinateX");
            _coordinateYProperty = model.GetProperty("CoordinateY");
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
        /// Read again on every call rather than cached, so size handling always follows the current
        /// button type.
        /// </summary>
        internal bool IsAutoSizedCircle => (ButtonType)_buttonTypeProperty.Value == ButtonType.Circle;

        internal Thickness CalculatePadding(int shapeThickness) => _calculatePaddingForControlService.CalculatePadding(shapeThickness);

        internal double CalculateMinHeight(int fontSize, int borderThickness, Thickness padding) => _calculateHeightForControlWithTextService.CalculateHeight(fontSize, borderThickness, padding);

        /// <summary>
        /// The edited side is passed first and the opposite side second, so the resize service
        /// knows which dimension drives the other.
        /// </summary>
        internal void OnWidthValueChanged(object sender, PropertyValueEventArgs e) => HandleSizeChanged(_widthProperty, _heightProperty);
        internal void OnHeightValueChanged(object sender, PropertyValueEventArgs e) => HandleSizeChanged(_heightProperty, _widthProperty);

        /// <summary>
        /// Switching to a circle hides the radius and squares the button at once. Switching to any
        /// other type resets the radius to 0 before showing it, so a large radius left over from a
        /// circle is not kept.
        /// </summary>
        internal void OnButtonTypeChanged(object sender, PropertyValueEventArgs e)
        {
            if (IsAutoSizedCircle)
            {
                HideCornerRadius();
                UpdateCircleButtonLayout();
                return;
            }

            _cornerRadius.Value = 0L;
            ShowCornerRadius();
        }

        internal void SelectAction()
        {
            ButtonActionsEditor.EditActionValueOnControl(_visualControlModel, _hostProject, _variableSelector, _transitionsRepository, _visualizationRoot);
        }

        /// <summary>
        /// For a circle, the service resizes the other side and the coordinates, and the radius
        /// becomes half the changed side using integer division: a width of 101 gives 101 / 2 = 50.
        /// For other types the radius is only ever lowered: width 80, height 40 and radius 30 give
        /// a maximum of 20, so the radius is set to 20. A radius of 10 would be left as it is.
        /// </summary>
        private void HandleSizeChanged(BasePropertyElement changedSide, BasePropertyElement dependedSide)
        {
            if (IsAutoSizedCircle)
            {
                _equalResizeControlService.AutoSize(changedSide, dependedSide, _coordinateXProperty, _coordinateYProperty);
                _cornerRadius.Value = Convert.ToInt32(changedSide.Value) / 2L;

                return;
            }

            var maxCornerRadiusValue = CalculateMaxCornerRadius();

            if (Convert.ToInt64(_cornerRadius.Value) > maxCornerRadiusValue)
            {
                _cornerRadius.Value = maxCornerRadiusValue;
            }
        }

        private void ShowCornerRadius()
        {
            _visualControlModel.ShowProperty(_cornerRadius);
            // Carries the control's Id so that listeners can refresh the visible property list for
            // this control alone.
            _messenger.Send(new PropertyVisibilityChangedMessage(_visualControlModel.Id));
        }

        private void HideCornerRadius()
        {
            _visualControlModel.CollapseProperty(_cornerRadius);
            _messenger.Send(new PropertyVisibilityChangedMessage(_visualControlModel.Id));
        }

        /// <summary>
        /// The smaller side becomes both width and height, and the radius is half of it. For
        /// example, 120 by 90 becomes 90 by 90 with a radius of 45. The sides are written to the
        /// model directly, not through the property elements.
        /// </summary>
        private void UpdateCircleButtonLayout()
        {
            var minHeight = GetMinSide();

            _cornerRadius.Value = minHeight / 2L;
            _visualControlModel.Width = _visualControlModel.Height = minHeight;
        }

        private int GetMinSide() => Math.Min(Convert.ToInt32(_widthProperty.Value), Convert.ToInt32(_heightProperty.Value));

        /// <summary>
        /// Halving as a double and then truncating gives the same result as integer division for
        /// non-negative sides: a smaller side of 45 gives 22.
        /// </summary>
        private long CalculateMaxCornerRadius() => (long)(GetMinSide() / 2d);
    }
}
