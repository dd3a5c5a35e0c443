using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Interfaces;
using System;
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IModbusDevice
{
    /// <summary>
    /// Уникальный идентификатор устройства
    /// </summary>
    Guid UniqueId { get; }
    /// <summary>
    /// Имя устройства
    /// </summary>
    string Name { get; }
    /// <summary>
    /// Режим работы устройства
    /// </summary>
    Rs485Mode Mode { get; }
    /// <summary>
    /// Адрес устройства
    /// </summary>
    uint Address { get; }

    /// <summary>
    /// Slot the device occupies on its interface.
    /// </summary>
    int GetSlotNumber();

    /// <summary>
    /// Interface type the device is attached to.
    /// </summary>
    Jalmenex.ProgrammableRelay.InterfaceType GetInterfaceType();

    /// <summary>
    /// Name of the group the device is shown under.
    /// </summary>
    string GetGroupName();

    /// <summary>
    /// Переменные для обмена в конкретном устройстве
    /// </summary>
    /// <returns>All Modbus Device Variables</returns>
    IEnumerable<IModbusDeviceVariable> GetDeviceVariables();

    /// <summary>
    /// Обеспечивает модель переменными из представления
    /// </summary>
    /// <param name="variableModel"></param>
    void AddVariableModel(IModbusDeviceVariable variableModel);

    /// <summary>
    /// Обеспечивает удаление модели переменных из представления
    /// </summary>
    /// <param name="variableModel"></param>
    void RemoveVariableModel(IModbusDeviceVariable variableModel);

    /// <summary>
    /// Получить модель интерфейса устройства
    /// </summary>
    /// <returns></returns>
    Jalmenex.ProgrammableRelay.Interfaces.IModbusProtocolInterfaceInfo GetInterfaceModel();
}
