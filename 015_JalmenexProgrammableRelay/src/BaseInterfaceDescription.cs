namespace Jalmenex.ProgrammableRelay
{
    using System;
    using System.Xml.Serialization;

    using Jalmenex.ProgrammableRelay.LowLevelStructures;

    /// <summary>
    /// Описание интерфейса.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(InterfaceType))]
    public abstract class BaseInterfaceDescription
    {
        /// <summary>
        /// Получает или устанавливает класс фабрики.
        /// </summary>
        /// <value>
        /// Класс фабрики.
        /// </value>
        public string ModelFactory { get; set; }

        /// <summary>
        /// Получает или устанавливает библиотеку.
        /// </summary>
        /// <value>
        /// Библиотека.
        /// </value>
        public string Library { get; set; }

        /// <summary>
        /// Получает или устанавливает имя класса.
        /// </summary>
        /// <value>
        /// Имя класса.
        /// </value>
        public string ClassName { get; set; } 

        /// <summary>
        /// Получает или устанавливает трибут, показывающий что интерфейс может быть добавлен пользователем.
        /// </summary>
        /// <value>
        /// Трибут, показывающий что интерфейс может быть добавлен пользователем.
        /// </value>
        public bool CanAdd { get; set; } 

        /// <summary>
        /// Получает или устанавливает трибут, показывающий что интерфейс по умолчанию добавляется.
        /// </summary>
        /// <value>
        /// Трибут, показывающий что интерфейс может быть добавлен по умолчанию.
        /// </value>
        public bool ShouldAddByDefault { get; set; } = true;

        /// <summary>
        /// Получает или устанавливает трибут, показывающий что интерфейс может быть удален пользователем.
        /// </summary>
        /// <value>
        /// Трибут, показывающий что интерфейс может быть удален пользователем.
        /// </value>
        public bool CanRemove { get; set; } 

        /// <summary>
        /// Получает или устанавливает трибут, показывающий что номер интерфейса фиксированный, то есть если номер интерфейса 3. На этом слоте не может стоять интерфейс другого типа.
        /// </summary>
        /// <value>
        /// Трибут, показывающий что номер интерфейса фиксированный.
        /// </value>
        public bool HasFixedSlotNumber { get; set; } 

        /// <summary>
        /// Получает или устанавливает фиксированный номер интерфейса.
        /// </summary>
        /// <value>
        /// Фиксированный номер интерфейса.
        /// </value>
        public int FixedSlotNumber { get; set; }

        /// <summary>
        /// Получает или устанавливает тип интерфейса.
        /// </summary>
        /// <value>
        /// Тип интерфейса.
        /// </value>
        public InterfaceType InterfaceType { get; set; } 
    }
}
