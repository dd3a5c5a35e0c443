/*
 * Computes a uniform inner padding: a base of 2 plus however much the current theme's
 * selected-border width exceeds the given border thickness, with the theme read again on each
 * call.
 */
using System.Windows;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters
{
    public class CalculatePaddingForControlService
    {
        private const int DefaultBasePadding = 2;

        private readonly IReadOnlyThemeManager _themeManager;

        internal CalculatePaddingForControlService(IReadOnlyThemeManager themeManager)
        {
            _themeManager = themeManager;
        }

        /// <summary>
        /// Возвращает толщину внутреннего отступа для блоков, образующих границу.
        /// </summary>
        public Thickness CalculatePadding(int borderThickness)
        {
            var selectedBorderWidth = _themeManager.CurrentTheme.ControlSelectedBorderWidth;

            if (selectedBorderWidth <= borderThickness)
                return new Thickness(DefaultBasePadding);

            // Example: a selected width of 5 and a border of 1 give 2 + 4 = 6 on every side; a
            // border of 5 or more takes the early return and gives 2.
            return new Thickness(DefaultBasePadding + (selectedBorderWidth - borderThickness));
        }
    }
}
