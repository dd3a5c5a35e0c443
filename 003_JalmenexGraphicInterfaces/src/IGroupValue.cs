namespace Jalmenex.GraphicInterfaces
{
    /// <summary>
    /// Значение группы свойств, которая может быть не задана (null) или содержать сколько-то параметров...
    /// </summary>
    public interface IGroupValue
    {

        /// <summary>
        /// Определяет, задана ли группа и связаны ли какие-то перменные с группой.
        /// </summary>
        /// <returns>Связаны ли переменные.</returns>
        bool IsNotEmpty();
    }
}
