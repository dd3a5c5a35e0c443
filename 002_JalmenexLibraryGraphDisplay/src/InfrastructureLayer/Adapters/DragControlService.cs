/*
 * Moves a group of editor controls by a pointer delta in one of three modes: a free move kept
 * inside the editor's bounds, a move that snaps to anchors taken from the controls not being
 * dragged, or a move that snaps to the screen grid. Each mode works on the bounding rectangle of
 * all dragged controls from GetFullDimensions and computes a new top-left corner for it.
 * MoveControlsToNewPosition then adds the same offset to every control, so their layout relative
 * to each other is kept. The free and anchor modes also reset editorViewModel.DragAnchors, and the
 * anchor mode refills it with the anchors it found.
 */
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

#region << Using >>
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
#endregion

#nullable enable
internal static class DragControlService
{
    #region Private Constant Fields
    /// <summary>
    /// Threshold for a delta measured on screen: the delta is multiplied by editorViewModel.Scale
    /// before the comparison, so a delta of 0.5 at scale 2 gives 1.0, which passes, while at scale
    /// 1 it gives 0.5, which does not.
    /// </summary>
    private const double DragDeltaTolerance = 0.85;
    #endregion

    #region << Internal Methods >>
    /// <summary>
    /// Each axis is handled on its own. If the scaled delta on an axis does not exceed the
    /// tolerance, that coordinate stays where it is. Otherwise it moves by the delta and is clamped
    /// to the editor. DragAnchors is left empty.
    /// </summary>
    internal static void DragControls(VisualEditorViewModel editorViewModel, IList<VisualControlViewModel> draggedControls, Point moveDelta)
    {
        var draggedDimension = draggedControls.GetFullDimensions();
        var dragXToleranceSatisfied = Math.Abs(moveDelta.X) * editorViewModel.Scale > DragDeltaTolerance;
        var dragYToleranceSatisfied = Math.Abs(moveDelta.Y) * editorViewModel.Scale > DragDeltaTolerance;
        editorViewModel.DragAnchors.Clear();
        
        var newCoordinateX = dragXToleranceSatisfied ? GetNewDraggedAreaCoordinateX(editorViewModel, draggedDimension, moveDelta) : draggedDimension.X;
        var newCoordinateY = dragYToleranceSatisfied ? GetNewDraggedAreaCoordinateY(editorViewModel, draggedDimension, moveDelta) : draggedDimension.Y;
        MoveControlsToNewPosition(draggedControls, draggedDimension, newCoordinateX, newCoordinateY);
    }
    
    /// <summary>
    /// On each axis the group snaps to the first anchor found, but only if anchors exist and the
    /// scaled delta is below the tolerance. A faster move, or an axis with no anchors, falls back
    /// to the clamped free move, so a quick drag can pull away from an anchor.
    /// </summary>
    internal static void DragControlByControlsAnchors(VisualEditorViewModel editorViewModel, IList<VisualControlViewModel> draggedControls, Point moveDelta)
    {
        var draggedDimension = draggedControls.GetFullDimensions();
        var nonDraggedControlsDimensions = editorViewModel.VisualControls
                                                          .Except(draggedControls)
                                                          .Select(c => c.Dimension)
                                                          .ToArray();

        // Turns the first anchor into the top-left coordinate the dragged rectangle needs to line
        // up with it. For example, a Right anchor at X 200 with a dragged width of 50 gives 150,
        // so the right edges meet. Center and Middle subtract half the size. Any other side throws
        // NotSupportedException. It is only reached when the list is non-empty, because an empty
        // list makes the position flag true.
        double ToAnchorCoordinate(IEnumerable<Anchor> anchors)
        {
            var anchor = anchors.First();
            return anchor.AnchorLocation switch
                   {
                       Sides.Left => anchor.Dimension.X,
                       Sides.Right => anchor.Dimension.X - draggedDimension.Width,
                       Sides.Top => anchor.Dimension.Y,
                       Sides.Bottom => anchor.Dimension.Y - draggedDimension.Height,
                       Sides.Center => anchor.Dimension.X - draggedDimension.Width / 2,
                       Sides.Middle => anchor.Dimension.Y - draggedDimension.Height / 2,
                       _ => throw new NotSupportedException(anchor.AnchorLocation.ToString())
                   };
        }

        var xAnchorsList = AnchorSelector.SelectXAxisAnchors(nonDraggedControlsDimensions, draggedDimension).ToList();
        var yAnchorsList = AnchorSelector.SelectYAxisAnchors(nonDraggedControlsDimensions, draggedDimension).ToList();
        // True means a free move on this axis. A scaled delta exactly equal to the tolerance
        // counts as free here, while DragControls needs it to be strictly greater.
        var xPosition = !xAnchorsList.Any() || !(Math.Abs(moveDelta.X) * editorViewModel.Scale < DragDeltaTolerance);
        var yPosition = !yAnchorsList.Any() || !(Math.Abs(moveDelta.Y) * editorViewModel.Scale < DragDeltaTolerance);
        editorViewModel.DragAnchors.Clear();
        // Anchors from both axes are published, including those on an axis that then moves freely.
        editorViewModel.DragAnchors.AddRange(xAnchorsList.Concat(yAnchorsList));

        var newCoordinateX = xPosition ? GetNewDraggedAreaCoordinateX(editorViewModel, draggedDimension, moveDelta) : ToAnchorCoordinate(xAnchorsList);
        var newCoordinateY = yPosition ? GetNewDraggedAreaCoordinateY(editorViewModel, draggedDimension, moveDelta) : ToAnchorCoordinate(yAnchorsList);
        MoveControlsToNewPosition(draggedControls, draggedDimension, newCoordinateX, newCoordinateY);
    }

    /// <summary>
    /// The position comes from the rectangle at drag start plus the total delta, not from the
    /// current position plus a step. Rounding is therefore applied once to the true pointer offset
    /// and does not build up over many small moves.
    /// </summary>
    internal static void DragControlByGridAnchors(VisualEditorViewModel editorViewModel, IList<VisualControlViewModel> draggedControls, Rect originalDimension, Point totalMoveDelta)
    {
        var draggedDimension = draggedControls.GetFullDimensions();
        var gridStep = VisualEditorViewModel.ScreenGrid.GridStep;
        var attachedToGridCoordinateX = GetAttachedToGridCoordinateX();
        var attachedToGridCoordinateY = GetAttachedToGridCoordinateY();
        MoveControlsToNewPosition(draggedControls, draggedDimension, attachedToGridCoordinateX, attachedToGridCoordinateY);

        double GetAttachedToGridCoordinateX()
        {
            // Round the x dimension by grid step
            var nearestCoordinateToStick = Math.Round((originalDimension.X + totalMoveDelta.X) / gridStep, MidpointRounding.AwayFromZero) * gridStep;
            // A rounded position left of the editor is pinned to 0.
            if (nearestCoordinateToStick < 0)
            {
                return 0;
            }
                            
            // If the right edge would reach or pass the editor width, the largest grid multiple
            // that keeps the group inside is used. For example, width 500, dragged width 120 and
            // step 25 give floor(380 / 25) = 15, which is 375.
            if (nearestCoordinateToStick + draggedDimension.Width >= editorViewModel.Width)
            {
                return Math.Floor((editorViewModel.Width - draggedDimension.Width) / gridStep) * gridStep;
            }
                            
            return nearestCoordinateToStick;
        }
            
        double GetAttachedToGridCoordinateY()
        {
            // Round the y dimension by grid step
            var nearestCoordinateToStick = Math.Round((originalDimension.Y + totalMoveDelta.Y) / gridStep, MidpointRounding.AwayFromZero) * gridStep;
            // The same clamping as on X, checked against the editor height.
            if (nearestCoordinateToStick < 0)
            {
                return 0;
            }
                            
            if (nearestCoordinateToStick + draggedDimension.Height >= editorViewModel.Height)
            {
                return Math.Floor((editorViewModel.Height - draggedDimension.Height) / gridStep) * gridStep;
            }
                            
            return nearestCoordinateToStick;
        }
    }
    #endregion
    
    #region << Private Methods >>
    /// <summary>
    /// Adds the delta and clamps it. Below 0 becomes 0, and if the right edge would reach the
    /// editor width the group is placed flush against it. For example, X 90, delta 20, width 50 and
    /// editor width 150 give 160 ≥ 150, so the result is 100.
    /// </summary>
    private static double GetNewDraggedAreaCoordinateX(VisualEditorViewModel editorViewModel, Rect draggedDimension, Point moveDelta)
    {
        var nextStepCoordinateX = draggedDimension.X + moveDelta.X;
        if (nextStepCoordinateX < 0)
        {
            return 0;
        }

        if (nextStepCoordinateX + draggedDimension.Width >= editorViewModel.Width)
        {
            return editorViewModel.Width - draggedDimension.Width;
        }

        return nextStepCoordinateX;
    }
    
    /// <summary>
    /// The vertical counterpart of GetNewDraggedAreaCoordinateX, clamped against the editor height.
    /// </summary>
    private static double GetNewDraggedAreaCoordinateY(VisualEditorViewModel editorViewModel, Rect draggedDimension, Point moveDelta)
    {
        var nextStepCoordinateY = draggedDimension.Y + moveDelta.Y;
        if (nextStepCoordinateY < 0)
        {
            return 0;
        }

        if (nextStepCoordinateY + draggedDimension.Height >= editorViewModel.Height)
        {
            return editorViewModel.Height - draggedDimension.Height;
        }

        return nextStepCoordinateY;
    }
    
    /// <summary>
    /// The offset between the new and the old corner of the bounding rectangle is added to every
    /// control. Coordinates are written even when the offset is zero.
    /// </summary>
    private static void MoveControlsToNewPosition(IList<VisualControlViewModel> draggedControls, Rect draggedDimension, double newCoordinateX, double newCoordinateY)
    {
        var differenceByX = newCoordinateX - draggedDimension.X;
        var differenceByY = newCoordinateY - draggedDimension.Y;
        foreach (var control in draggedControls)
        {
            control.CoordinateX += differenceByX;
            control.CoordinateY += differenceByY;
        }
    }
    #endregion
}
