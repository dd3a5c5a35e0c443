using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Класс фабрики для создания объектов <see cref="WaitCursor"/>.
    /// </summary>
    public sealed class WaitingCursorFactory
    {
        #region fields
        private readonly Control _owner;
        #endregion

        #region c'tor
        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="owner">Компонент родитель.</param>
        public WaitingCursorFactory(Control owner)
        {
            _owner = owner;
        }
        #endregion

        #region funcs
        /// <summary>
        /// Создать объект.
        /// </summary>
        /// <returns>Объект курсора ожидания.</returns>
        public WaitCursor Create()
        {
            // A new cursor is created on each call for the same owner control.
            return new WaitCursor(_owner);
        }
        #endregion
    }
}
