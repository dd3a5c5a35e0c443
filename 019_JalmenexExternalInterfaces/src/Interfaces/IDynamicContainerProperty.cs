using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.ExternalInterfaces.Interfaces;

/// <summary>
/// Свойство контейнера динамической конфигурации
/// </summary>
public interface IDynamicContainerProperty 
{
    /// <summary>
    /// Проверяет, содержит ли контейнер параметр с Id
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    bool ContainsParameter(int id);
    /// <summary>
    /// Записывает параметр с id, с новым value,тем самым обновляя его в модели.
    /// </summary>
    /// <param name="parameterId"></param>
    /// <param name="value"></param>
    ValidationResult SetModeParameterValue(int parameterId, object value, DeviceDescription deviceDescription);
    /// <summary>
    /// Обновить представление режима работы контейнера (обновить свойства параметров);\
    /// вызовом метода SetModeParameterValue представление обновляет только модель, хранящуюся в контейнере, тут же обновляется представление.
    /// </summary>
    void UpdateModeParameterByPinType(IUpdateStoreModelService updater, DeviceDescription deviceDescription);

    /// <summary>
    /// Identifies which input or output this container property describes.
    /// </summary>
    InputOutputIdentificator GetInputOutputIdentificator();
}
