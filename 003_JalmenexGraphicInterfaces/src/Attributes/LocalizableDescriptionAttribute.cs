using System.ComponentModel;

namespace Jalmenex.GraphicInterfaces.Attributes
{
    /// <summary>
    /// Класс, который локализует заголовок.
    /// </summary>
    internal sealed class LocalizableDescriptionAttribute : DescriptionAttribute
    {

        /// <summary>
        /// Инстанцирует объект с заданными параметрами.
        /// </summary>
        /// <param name="key"></param>
        public LocalizableDescriptionAttribute(string key) : base(rm.GetString(key))
        {
        }

        /// <summary>
        /// Поле, которое хранит ресурсы.
        /// </summary>
        private static readonly System.Resources.ResourceManager rm =
            new System.Resources.ResourceManager(typeof(Jalmenex.GraphicInterfaces.Properties.Resources));
    }

}
