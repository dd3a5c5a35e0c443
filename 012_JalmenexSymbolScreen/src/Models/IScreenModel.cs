using Jalmenex.ExternalInterfaces;

namespace Jalmenex.SymbolScreen.Models
{
    /// <summary>
    /// Модель экрана прибора, которую хост показывает узлом дерева (DeviceFamily.DeviceScreens).
    /// </summary>
    public interface IScreenModel : IModelInfo
    {
    }
}
