using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    /// <summary>
    /// Описывает представления экранов, используемое при сериализации/десериализации
    /// </summary>
    [Serializable]
    public class PersistenceScreen
    {
        /// <summary>
        /// Название экрана
        /// </summary>
        public string? Description { get; set; }
        /// <summary>
        /// Тип экрана: НКИ, СКИ, Графика
        /// </summary>
        public PersistenceScreenType Type { get; set; }
        /// <summary>
        /// Полное имя экрана, включает в себя имя соответсвующей ему группы
        /// </summary>
        public string FullName => GroupName == null ? Name : GroupName + "." + Name;
        /// <summary>
        /// Имя группы, в которой расположен экран
        /// </summary>
        public string GroupName { get; set; } = string.Empty;
        /// <summary>
        /// Имя экрана
        /// </summary>
        public string Name { get; set; } = string.Empty;
    }
}
