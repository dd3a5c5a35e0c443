/*
 * Keeps a control square. The side that changed is first clamped so the control, placed at
 * coordinateX and coordinateY, stays inside the screen size fixed at construction. It is then
 * copied onto the other side if the two differ.
 */
using System;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    internal class EqualResizeControlService : IEqualResizeControlService
    {
        private const double ControlSizeDelta = 0.001;
        
        private readonly uint _screenHeight;
        private readonly uint _screenWidth;

        public EqualResizeControlService (uint screenHeight, uint screenWidth)
        {
            _screenHeight = screenHeight;
            _screenWidth = screenWidth;
        }

        public void AutoSize(BasePropertyElement changedSide, BasePropertyElement dependedSide, BasePropertyElement coordinateX,
            BasePropertyElement coordinateY)
        {
            ushort CalculateMaxSize()
            {
                // This is the largest side that fits from the control's position; e.g. on an
                // 800x480 screen at X=700, Y=100 it is min(100, 380) = 100.
                return (ushort)Math.Min(_screenWidth - GetUshortValue(coordinateX), _screenHeight - GetUshortValue(coordinateY));
            }

            bool IsValueNew()
            {
                return Math.Abs(GetUshortValue(changedSide) - GetUshortValue(dependedSide)) > ControlSizeDelta;
            }

            var maxControlSize = CalculateMaxSize();
            if (GetUshortValue(changedSide) > maxControlSize)
            {
                changedSide.Value = maxControlSize;
            }
            
            if (IsValueNew())
            {
                dependedSide.Value = changedSide.Value;
            }
        }

        private static ushort GetUshortValue(BasePropertyElement property)
        {
            // Boxed long and int are unboxed, then truncated to ushort; any other value is unboxed
            // straight to ushort, so it must be a boxed ushort or the cast throws.
            return property.Value switch
            {
                long val => (ushort)val,
                int val => (ushort)val,
                _ => (ushort)property.Value
            };
        }
    }
}
