using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    /// <summary>
    /// Описывает тему оформления
    /// </summary>
    [Serializable]
    public class PersistenceTheme
    {
        /// <summary>
        /// Цвет подсвечиваемой границы элементов
        /// </summary>
        public System.Windows.Media.Color ControlSelectedBorderColor { get; set; }
        /// <summary>
        /// Толщина подсвечиваемой границы
        /// </summary>
        public int ControlSelectedBorderWidth { get; set; }
    }
}
