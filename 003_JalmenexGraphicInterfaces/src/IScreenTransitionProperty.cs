using System;

namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Свойство перехода на другие экраны.
    /// </summary>
    public interface IScreenTransitionProperty
    {

        /// <summary>
        /// Удаляет переход по идентификатору экрана.
        /// Все переходы на экран удаляются из свойств.
        /// </summary>
        /// <param name="screenId">Идентификатор экрана.</param>
        void RemoveTransitionByScreenId(Guid screenId);
    }
}
