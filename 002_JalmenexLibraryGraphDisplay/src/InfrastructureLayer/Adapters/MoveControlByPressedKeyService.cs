/*
 * Nudges the selected controls with the arrow keys, keeping their shared bounding rectangle inside
 * the canvas area. Move picks the step. Alt gives a fixed step of 1 and reads the key from
 * systemKey. Shift gives a fixed step of 10. Otherwise the group snaps by one grid step when the
 * grid is visible, or moves by an accelerating step held in the caller's movementMultiplier. Every
 * path returns true only when coordinates actually changed.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels.Editor;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

internal static class MoveControlByPressedKeyService
{
    /// <summary>
    /// Alt is checked first, so Alt+Shift uses the step of 1. The caller owns movementMultiplier
    /// and keeps it between presses. Only the plain path with the grid hidden updates it, because
    /// the Alt and Shift paths pass local copies.
    /// </summary>
    public static bool Move(
        Key pressedKey,
        Key systemKey,
        ModifierKeys modifiers,
        IList<VisualControlViewModel> selectedControls,
        Size canvasArea,
        ref double movementMultiplier)
    {
        // While Alt is held, WPF reports the pressed key in SystemKey instead of Key, so systemKey
        // is passed on here.
        if ((modifiers & ModifierKeys.Alt) == ModifierKeys.Alt)
        {
            var stepWithPressedAlt = 1.0d;
            return MoveWithNoAnchors(systemKey, selectedControls, canvasArea, ref stepWithPressedAlt); 
        }

        if ((modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
        {
            var stepWithPressedShift = 10.0d;
            return MoveWithNoAnchors(pressedKey, selectedControls, canvasArea, ref stepWithPressedShift);
        }

        // Move by the grid coordinates is necessary.
        return VisualEditorViewModel.ScreenGrid.IsGridVisible 
                   ? MoveByGridAnchors(pressedKey, selectedControls, canvasArea) 
                   : MoveWithNoAnchors(pressedKey, selectedControls, canvasArea, ref movementMultiplier);
    }

    /// <summary>
    /// Moves one grid step in the arrow's direction and rounds the result to the nearest grid
    /// multiple, so a group that is off the grid snaps onto it. For example, step 10, X 23 and
    /// Right give (23 + 10) / 10 = 3.3, which rounds to 30.
    /// </summary>
    private static bool MoveByGridAnchors(Key pressedKey, IList<VisualControlViewModel> selectedControls, Size canvasArea)
    {
        var gridStep = VisualEditorViewModel.ScreenGrid.GridStep;
        var nullMovement = new Point(0, 0);
        var moveDelta = pressedKey switch
                        {
                            Key.Left => new Point(-gridStep, 0),
                            Key.Up => new Point(0, -gridStep),
                            Key.Right => new Point(gridStep, 0),
                            Key.Down => new Point(0, gridStep),
                            _ => nullMovement
                        };

        // Keys other than arrows leave the controls untouched and report false.
        if (moveDelta == nullMovement)
        {
            return false;
        }
        
        var selectedDimension = selectedControls.GetFullDimensions();
        var attachedToGridCoordinateX = GetAttachedToGridCoordinateX();
        var attachedToGridCoordinateY = GetAttachedToGridCoordinateY();
        var differenceByX = attachedToGridCoordinateX - selectedDimension.X;
        var differenceByY = attachedToGridCoordinateY - selectedDimension.Y;
        // This is hit when clamping keeps the group where it is, for example when it already
        // touches an edge.
        if (ControlCoordinatesNotChanged(differenceByX, differenceByY))
        {
            return false;
        }
        
        UpdateControlCoordinates(selectedControls, differenceByX, differenceByY);
        return true;

        double GetAttachedToGridCoordinateX()
        {
            // Round the x dimension by grid step
            var nearestCoordinateToStick = Math.Round((selectedDimension.X + moveDelta.X) / gridStep, MidpointRounding.AwayFromZero) * gridStep;
            if (nearestCoordinateToStick < 0)
            {
                return 0;
            }
                            
            // Clamps to the last grid multiple that fits, using the same rule as the grid drag in
            // DragControlService.
            if (nearestCoordinateToStick + selectedDimension.Width >= canvasArea.Width)
            {
                return Math.Floor((canvasArea.Width - selectedDimension.Width) / gridStep) * gridStep;
            }
                            
            return nearestCoordinateToStick;
        }
            
        double GetAttachedToGridCoordinateY()
        {
            // Round the y dimension by grid step
            var nearestCoordinateToStick = Math.Round((selectedDimension.Y + moveDelta.Y) / gridStep, MidpointRounding.AwayFromZero) * gridStep;
            if (nearestCoordinateToStick < 0)
            {
                return 0;
            }
                            
            if (nearestCoordinateToStick + selectedDimension.Height >= canvasArea.Height)
            {
                return Math.Floor((canvasArea.Height - selectedDimension.Height) / gridStep) * gridStep;
            }
                            
            return nearestCoordinateToStick;
        }
    }

    /// <summary>
    /// The delta uses the multiplier value from before the update. After it, the multiplier grows
    /// by 5%, with a floor of 1.5 and a cap of 20. Starting from 1, the first press moves 1 and
    /// sets 1.5, and the next press moves 1.5 and sets 1.575.
    /// </summary>
    private static bool MoveWithNoAnchors(Key pressedKey, IList<VisualControlViewModel> selectedControls, Size canvasArea, ref double movementMultiplier)
    {
        var nullMovement = new Point(0, 0);
        var moveDelta = pressedKey switch
                        {
                            Key.Left => new Point(-1 * movementMultiplier, 0),
                            Key.Up => new Point(0, -1 * movementMultiplier),
                            Key.Right => new Point(1 * movementMultiplier, 0),
                            Key.Down => new Point(0, 1 * movementMultiplier),
                            _ => nullMovement
                        };
        
        // This runs before the arrow-key check, so any key that reaches this path grows the
        // multiplier, even one that moves nothing.
        movementMultiplier = Math.Max(1.5d, movementMultiplier * 1.05d);
        movementMultiplier = Math.Min(20, movementMultiplier);
        
        if (moveDelta == nullMovement)
        {
            return false;
        }
        
        // Get the full dimension of the selected controls areas.
        var selectedDimension = selectedControls.GetFullDimensions();
        var newCoordinateX = GetNewDraggedAreaCoordinateX();
        var newCoordinateY = GetNewDraggedAreaCoordinateY();
        var differenceByX = newCoordinateX - selectedDimension.X;
        var differenceByY = newCoordinateY - selectedDimension.Y;
        if (ControlCoordinatesNotChanged(differenceByX, differenceByY))
        {
            return false;
        }
        
        UpdateControlCoordinates(selectedControls, differenceByX, differenceByY);
        return true;
        
        double GetNewDraggedAreaCoordinateX()
        {
            var nextStepCoordinateX = selectedDimension.X + moveDelta.X;
            if (nextStepCoordinateX < 0)
            {
                return 0;
            }

            // A right edge reaching the canvas width puts the group flush against it.
            if (nextStepCoordinateX + selectedDimension.Width >= canvasArea.Width)
            {
                return canvasArea.Width - selectedDimension.Width;
            }

            return nextStepCoordinateX;
        }
        
        double GetNewDraggedAreaCoordinateY()
        {
            var nextStepCoordinateY = selectedDimension.Y + moveDelta.Y;
            if (nextStepCoordinateY < 0)
            {
                return 0;
            }

            if (nextStepCoordinateY + selectedDimension.Height >= canvasArea.Height)
            {
                return canvasArea.Height - selectedDimension.Height;
            }

            return nextStepCoordinateY;
        }
    }

    /// <summary>
    /// An exact comparison is enough, because a clamped coordinate that equals the current one
    /// gives a difference of exactly 0.
    /// </summary>
    private static bool ControlCoordinatesNotChanged(double differenceByX, double differenceByY)
    {
        return differenceByX == 0 && differenceByY == 0;
    }

    /// <summary>
    /// Every selected control gets the same offset, so the group keeps its shape.
    /// </summary>
    private static void UpdateControlCoordinates(IList<VisualControlViewModel> selectedControls, double differenceByX, double differenceByY)
    {
        foreach (var control in selectedControls)
        {
            control.CoordinateX += differenceByX;
            control.CoordinateY += differenceByY;
        }
    }
}
