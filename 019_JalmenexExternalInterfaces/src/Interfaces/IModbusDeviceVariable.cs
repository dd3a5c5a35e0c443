using System;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces.Interfaces;
/// <summary>
/// Variable exchanged with a Modbus device, mapped to registers and an optional bit.
/// </summary>
public interface IModbusDeviceVariable
{
    /// <summary>
    /// Уникальный идентификатор
    /// </summary>
    Guid VariableId { get; set; }

    /// <summary>
    /// Display name of the variable.
    /// </summary>
    string Name { get; set; }

    /// <summary>
    /// Modbus function used to read this variable.
    /// </summary>
    Rs485ReadFunction ReadFunction { get; set; }

    /// <summary>
    /// Modbus function used to write this variable.
    /// </summary>
    Rs485WriteFunction WriteFunction { get; set; }

    /// <summary>
    /// Получает или устанавливает тип переменной,
    /// т.е. размер и знаковость.
    /// </summary>
    /// <value>
    /// Значение типа перечисления VariableType.
    /// </value>
    VariableType Type { get; set; }

    /// <summary>
    /// Номер регистра, соответствующего переменной.
    /// </summary>
    uint Register { get; set; }

    /// <summary>
    /// Бит в регистре, соответствующий переменной.
    /// </summary>
    /// <remarks>
    /// Имеет смысл только для переменной с типом Boolean.
    /// </remarks>
    uint Bit { get; set; }

    /// <summary>
    /// Получает количество занимаемых регистров.
    /// </summary>
    int GetRegisterCount();

    /// <summary>
    /// Free-text comment shown with the variable.
    /// </summary>
    string Comment { get; set; }

    /// <summary>
    /// Copies the variable, for example when it is duplicated.
    /// </summary>
    IModbusDeviceVariable Clone();

    /// <summary>
    /// Actual variable type, which may differ from Type.
    /// </summary>
    VariableType GetRealVariableType();

    /// <summary>
    /// Device that owns this variable.
    /// </summary>
    IModbusDevice DeviceModelInfo { get; set; }
}
