using System;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.Persistency
{
    ///<summary>
    ///<see cref ="PersistenceModel"/>Necessary for serialization/deserialization.
    ///</summary>
    [Serializable]
    public class PersistenceControl
    {
        /// <summary>
        /// A control is tied to its screen only by this name string.
        /// </summary>
        public string? ScreenName { get; set; }
        public string? Type { get; set; }
        /// <summary>
        /// Older files find image properties here by value type (ImageData, ImageControlData), not
        /// by Name.
        /// </summary>
        public IEnumerable<PersistanceProperty>? Properties { get; set; }
    }

    /// <summary>
    /// <see cref="PersistenceModel"/>Необходим для сериализации/десериализации
    /// </summary>
    [Serializable]
    public class PersistenceDeviceButton
    {
        /// <summary>
        /// Name of the screen this button binding belongs to.
        /// </summary>
        public string? ScreenName { get; set; }
        /// <summary>
        /// Текст на кнопке
        /// </summary>
        public string? Title { get; set; }
        /// <summary>
        /// Идентификатор кнопки, который прошелся через big endian
        /// </summary>        
        public int Id { get; set; }
        public IEnumerable<PersistanceProperty>? Properties { get; set; }
    }

    /// <summary>
    /// Свойства элементов управления
    /// </summary>
    [Serializable]
    public class PersistanceProperty
    {
        public string Name { get; set; }
        /// <summary>
        /// Значения свойств
        /// </summary>
        public object Value { get; set; }
        /// <summary>
        /// Kept as object, so its actual type depends on what the writer put in.
        /// </summary>
        public object PropertyType { get; set; }
    }
}
