/*
 * Builds the adorner drawn over the current selection on a canvas. CreateAdorner looks at the
 * selected view models: a single one is tested against view model types and control interfaces in
 * a fixed order, and a selection of zero or several gets a multi-select adorner. Local functions
 * build the panel view, view model and presenter each adorner needs, then pass in the service
 * instances the constructor created. Each call builds new panels, while the services are shared
 * across every adorner this factory makes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Jalmenex.LibraryGraphDisplay.Elements.Interfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Interfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Presenters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Decoration;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Areas;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Adorners
{
    internal class CanvasAdornerFactory
    {
        /// <summary>
        /// All six services are created once per factory and handed to the adorners it builds, so
        /// every adorner from one factory uses the same instances.
        /// </summary>
        private readonly ResizeAdornerService _resizeAdornerService;
        private readonly CalculateAngleService _calculateAngleService;
        private readonly RotatePolygonPointsService _rotatePolygonPointsService;
        private readonly ResizeRotatedAdornerService _resizeRotatedAdornerService;
        private readonly GeneratePolygonFigureService _generatePolygonFigureService;
        private readonly ResizeColumnWidthService _resizeColumnWidthService;
        internal CanvasAdornerFactory()
        {
        _resizeAdornerService = new ResizeAdornerService();
        _calculateAngleService = new CalculateAngleService();
        _rotatePolygonPointsService = new RotatePolygonPointsService();
        _resizeRotatedAdornerService = new ResizeRotatedAdornerService();
        _generatePolygonFigureService = new GeneratePolygonFigureService();
        _resizeColumnWidthService = new ResizeColumnWidthService();
        }
        /// <summary>
        /// The selection rectangle supplies the start and end corners for single-item adorners,
        /// while the full rectangle is read only when the multi-select adorner is built.
        /// </summary>
        public BaseAdorner CreateAdorner(Canvas canvas, IEnumerable<VisualControlViewModel> viewModels, Rect selectionRectangle, Rect selectionFullRectangle) {
        // Copying to a list enumerates the input once, so the count check and the index lookups
        // below do not enumerate it again.
        var points = viewModels.ToList();
        var startPoint = selectionRectangle.TopLeft;
        var endPoint = selectionRectangle.BottomRight;

        // The local functions capture canvas, startPoint and endPoint from the enclosing call, so
        // each adorner is placed at the current selection corners.
        SpeedometerAdorner CreateSpeedometerAdorner(SpeedometerViewModel speedometerViewModel) {
            var viewModel = new DimensionPanelViewModel();
            var view = new DimensionPanel {DataContext = viewModel};
            var presenter = new DimensionPanelPresenter(viewModel);

            return new SpeedometerAdorner(canvas, view, presenter, startPoint, endPoint, speedometerViewModel, _resizeAdornerService, _calculateAngleService);
        }

        CircleAdorner CreateCircleAdorner(EllipseViewModel ellipseViewModel) {
            var viewModel = new DimensionPanelViewModel();
            var view = new DimensionPanel {DataContext = viewModel};
            var presenter = new DimensionPanelPresenter(viewModel);

            return new CircleAdorner(canvas, view, presenter, startPoint, endPoint, ellipseViewModel, _resizeAdornerService, _calculateAngleService);
        }

        FlexibleResizableAdorner CreateFlexibleResizableAdorner(IFlexibleResizeControl flexibleResizeControl) {
            var viewModel = new DimensionPanelViewModel();
            var view = new DimensionPanel {DataContext = viewModel};
            var presenter = new DimensionPanelPresenter(viewModel);

            return new FlexibleResizableAdorner(canvas, view, presenter, startPoint, endPoint, flexibleResizeControl, _resizeAdornerService);
        }

        // The polygon adorner gets both a rotation angle panel and a dimension panel, plus a
        // figure area built from the polygon view model and canvas, along with the rotated-resize,
        // angle, figure and point rotation services.
        RotateAdorner CreateRotateAdorner(PolygonViewModel polygonViewModel) {
            var rotationAngleViewModel = new RotationAnglePanelViewModel();
            var rotationAngleView = new RotationAnglePanel {DataContext = rotationAngleViewModel};
            var rotationAnglePresenter = new RotationAnglePanelPresenter(rotationAngleViewModel);

            var dimensionViewModel = new DimensionPanelViewModel();
            var dimensionView = new DimensionPanel {DataContext = dimensionViewModel};
            var dimensionPresenter = new DimensionPanelPresenter(dimensionViewModel);
            
            var figureArea = new DefaultFigureArea(polygonViewModel, canvas);

            return new RotateAdorner(canvas, figureArea, rotationAngleView, rotationAnglePresenter,
                                    dimensionView, dimensionPresenter, startPoint, endPoint, polygonViewModel, _resizeRotatedAdornerService,
                                    _calculateAngleService, _generatePolygonFigureService, _rotatePolygonPointsService);
        }

        // Used for any single view model that matched none of the more specific tests.
        ResizableAdorner CreateResizableAdorner(VisualControlViewModel controlViewModel) {
            var viewModel = new DimensionPanelViewModel();
            var view = new DimensionPanel {DataContext = viewModel};
            var presenter = new DimensionPanelPresenter(viewModel);

            return new ResizableAdorner(canvas, view, presenter, startPoint, endPoint, _resizeAdornerService, controlViewModel);
        }

        // The proportional adorner gets the rotated-resize service, not the plain resize one, and
        // takes the control before the panel and the corners after the service.
        ResizeProportionalAdorner CreateResizeProportionalAdorner(IProportionalResizeControl proportionalResizeControl) {
            var viewModel = new DimensionPanelViewModel();
            var view = new DimensionPanel {DataContext = viewModel};
            var presenter = new DimensionPanelPresenter(viewModel);

            return new ResizeProportionalAdorner(canvas, proportionalResizeControl, view, presenter, _resizeRotatedAdornerService, 
                    startPoint, endPoint);
        }

        // The table adorner carries two panels, one for dimensions and one for column width, and
        // is the only adorner given the column width service.
        TableAdorner CreateTableAdorner(ITableControl tableControl) {
            var viewModel1 = new DimensionPanelViewModel();
            var view1 = new DimensionPanel {DataContext = viewModel1};
            var presenter1 = new DimensionPanelPresenter(viewModel1);

            var viewModel2 = new ColumnWidthPanelViewModel();
            var view2 = new ColumnWidthPanel {DataContext = viewModel2};
            var presenter2 = new ColumnWidthPanelPresenter(viewModel2);

            return new TableAdorner(canvas, view1, presenter1, view2, presenter2, startPoint, endPoint, _resizeAdornerService, 
                                    tableControl, _resizeColumnWidthService);
        }

        // Every branch below assigns a value, so the nullable adorner is set by the time it is
        // returned.
        BaseAdorner? adorner;
        // The tests run top to bottom and the first match wins, so a view model that fits more
        // than one test gets the earlier adorner. For example, a polygon view model that also
        // implemented IFlexibleResizeControl would get the flexible adorner, not the rotate one.
        if (points.Count == 1) {
            if (points[0] is LineViewModel lineViewModel) {
                // A line gets an adorner with no panel and only the start corner of the selection.
                adorner = new LineAdorner(canvas, lineViewModel, startPoint);
            }
            else if (points[0] is SpeedometerViewModel speedometerViewModel) {
                adorner = CreateSpeedometerAdorner(speedometerViewModel);
            }
            else if (points[0] is EllipseViewModel ellipseViewModel) {
                adorner = CreateCircleAdorner(ellipseViewModel);
            }
            else if (points[0] is IFlexibleResizeControl flexibleResizeControl) {
                adorner = CreateFlexibleResizableAdorner(flexibleResizeControl);
            }
            else if (points[0] is PolygonViewModel polygonViewModel) {
                adorner = CreateRotateAdorner(polygonViewModel);
            }
            else if (points[0] is IProportionalResizeControl proportionalResizeControl) {
                adorner = CreateResizeProportionalAdorner(proportionalResizeControl);
            }
            else if (points[0] is ITableControl tableControl) {
                adorner = CreateTableAdorner(tableControl);
            }
            else {
                // The fallback passes the view model as it is, with no cast.
                adorner = CreateResizableAdorner(points[0]);
            }
        }
        else {
            // An empty list reaches this branch as well, since its count of zero is not one. The
            // adorner spans the full selection rectangle instead of the plain one.
            adorner = new MultiSelectAdorner(canvas, selectionFullRectangle.TopLeft, selectionFullRectangle.BottomRight);
        }

        return adorner;
    }
    }
}
