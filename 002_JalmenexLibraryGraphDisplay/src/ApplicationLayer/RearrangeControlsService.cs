/*
 * Resizes each editor screen to the target dimensions, scaling control geometry down first unless
 * the target is strictly larger in both directions. Screens already at the target size keep their
 * controls and dimensions untouched.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer
{
    public class RearrangeControlsService : IRearrangeControlsService
    {
        public void RearrangeByScreenDimensions(IEnumerable<IGraphicScreen> screens, uint screenWidth, uint screenHeight)
        {
            foreach (var screen in screens)
            {
                // A screen of any other type throws immediately, after earlier screens in the
                // sequence have already been changed.
                if (screen is not BaseScreenEditorModel graphicScreen)
                {
                    throw new InvalidOperationException("Invalid screen type");
                }

                // When a screen already matches the target size, it is skipped and the screens
                // after it are still processed.
                if (IsTargetScreenOfEqualSize(graphicScreen, screenWidth, screenHeight))
                {
                    continue;
                }

                // Both target dimensions must be strictly larger for controls to be left as they
                // are; a target that is larger in only one direction goes through scaling.
                if (IsTargetScreenOfBiggerSize(graphicScreen, screenWidth, screenHeight))
                {
                    UpdateScreenDimensions(graphicScreen, (int)screenWidth, (int)screenHeight);
                    continue;
                }

                ScaleControlsAndUpdateScreenDimensions(graphicScreen, screenWidth, screenHeight);
            }
        }

        private static bool IsTargetScreenOfBiggerSize(BaseScreenEditorModel screen, uint targetWidth, uint targetHeight)
            => targetWidth > screen.Width && targetHeight > screen.Height;

        private static bool IsTargetScreenOfEqualSize(BaseScreenEditorModel screen, uint targetWidth, uint targetHeight)
            => targetWidth == screen.Width && targetHeight == screen.Height;

        private static void ScaleControlsAndUpdateScreenDimensions(BaseScreenEditorModel screen, uint screenWidth, uint screenHeight)
        {
            double scalingFactor = GetScalingFactor(screen, screenWidth, screenHeight);
            ScaleControls((IGraphicScreen)screen, scalingFactor);
            UpdateScreenDimensions(screen, (int)screenWidth, (int)screenHeight);
        }

        /// <summary>
        /// The larger old-to-new ratio shrinks controls enough for the tighter axis: 800 by 600 to
        /// 400 by 400 gives Max(2, 1.5) = 2. Going from 800 by 600 to 1024 by 600 gives Max(0.78,
        /// 1) = 1, which leaves controls unchanged.
        /// </summary>
        private static double GetScalingFactor(BaseScreenEditorModel screen, uint width, uint height)
        {
            double widthScalingFactor = screen.Width / (double)width;
            double heightScalingFactor = screen.Height / (double)height;
            return Math.Max(widthScalingFactor, heightScalingFactor);
        }

        private static void ScaleControls(IGraphicScreen screen, double scalingFactor)
        {
            // Elements that are not VisualControlModel are skipped and keep their geometry.
            foreach (var controlElement in screen.ControlElements)
            {
                if (controlElement is not VisualControlModel control)
                {
                    continue;
                }

                ScaleControlByScalingFactor(control, scalingFactor);
            }
        }

        /// <summary>
        /// Position and size are divided by the same factor, so with factor 2 a control at X 100
        /// with width 200 moves to X 50 with width 100.
        /// </summary>
        private static void ScaleControlByScalingFactor(VisualControlModel control,
            double scalingFactor)
        {
            control.CoordinateX /= scalingFactor;
            control.Width /= scalingFactor;
            control.CoordinateY /= scalingFactor;
            control.Height /= scalingFactor;
        }

        private static void UpdateScreenDimensions(BaseScreenEditorModel screen, int width, int height)
        {
            screen.Width = width;
            screen.Height = height;
        }
    }
}
