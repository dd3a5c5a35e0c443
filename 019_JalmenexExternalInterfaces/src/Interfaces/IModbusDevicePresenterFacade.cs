using Jalmenex.ExternalInterfaces;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Interfaces;
using System;

namespace Jalmenex.ExternalInterfaces.Interfaces;
/// <summary>
/// Creates, duplicates and validates Modbus device variables for a presenter.
/// </summary>
public interface IModbusDevicePresenterFacade
{
    /// <summary>
    /// Returns a Result, so failure is reported rather than thrown.
    /// </summary>
    Result<IModbusDeviceVariable> CreateVariable(string name, VariableType type);

    Result<IModbusDeviceVariable> DuplicateVariable(IModbusDeviceVariable originalVariable);

    /// <summary>
    /// Handles a change of the read function for the variable with this id.
    /// </summary>
    void HandleReadFunctionChanged(Guid variableId, Rs485ReadFunction readFunction);

    /// <summary>
    /// Handles a change of the write function for the variable with this id.
    /// </summary>
    void HandleWriteFunctionChanged(Guid variableId, Rs485WriteFunction writeFunction);

    /// <summary>
    /// Проверяет корректность указанного параметра переменной.
    /// </summary>
    /// <param name="variable">Переменная.</param>
    /// <param name="value">Значение проверяемого параметра адреса</param>
    /// <param name="parameter">Проверяемый параметр.</param>
    ValidationResult ValidateParameter(IModbusDeviceVariable variable, object value, ModbusVariableValidatingParameter parameter);

    /// <summary>
    /// Определяет, есть ли в интерфейсе свободный паддинг, и, если есть, возвращает его.
    /// </summary>
    bool TryGetNextFreeAddress(out uint register);
}
