namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Группа действия (индивидуальное назначение действий). 
    /// </summary>
    public interface IActionGroupProperty
    {
        /// <summary>
        /// Подписывает на изменения группы действий.
        /// </summary>
        void SubscribeOnActionGroupChanges();

        /// <summary>
        /// Отписывает от группы действий.
        /// </summary>
        /// <param name="actionGroup">Группа действий.</param>
        void UnsubscribeFromActionGroupChanges(IActionGroup actionGroup);
    }
}
