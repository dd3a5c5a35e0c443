using System;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Фабрика для создания типов
    /// </summary>
    public interface IDeviceParameterFactory
    {
        /// <summary>
        /// Создание типа
        /// </summary>
        /// <param name="name">имя типа</param>
        /// <param name="type">тип</param>
        /// <param name="index">порядковый номер параметра в занимаемой области памяти</param>
        /// <param name="description">описание</param>
        IParameter Create(string name, Type type, int index = -1, string description = null, bool readOnly = false);
    }
}
