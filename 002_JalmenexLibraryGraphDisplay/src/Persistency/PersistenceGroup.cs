using System;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    /// <summary>
    /// Описывает представления групп экранов, используемое при сериализации/десериализации
    /// </summary>
    [Serializable]
    public class PersistenceGroup
    {
        /// <summary>
        /// Название группы
        /// </summary>
        public string? Name { get; set; }
        /// <summary>
        /// Описание группы
        /// </summary>
        public string? Description { get; set; }
        /// <summary>
        /// Тип группы экранов
        /// </summary>
        public PersistenceGroupType Type { get; set; }
    }
}
