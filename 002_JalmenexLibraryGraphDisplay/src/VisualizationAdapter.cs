using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay
{
    /// <summary>
    /// Адаптер модуля визуализации: текущие размеры экрана отображения, общие ресурсы и шрифт,
    /// которыми пользуются элементы управления и их проверки.
    /// </summary>
    public partial class VisualizationAdapter
    {
        public static uint ScreenWidth { get; set; }

        public static uint ScreenHeight { get; set; }

        public static CommonResources CommonResources { get; set; }

        public static FontFamily CurrentFontFamily { get; set; }
    }
}
