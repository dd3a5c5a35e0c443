namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Дискретные входы
    /// </summary>
    public interface IDiscreteInputProperties
    {
        /// <summary>
        /// Возможна ли фильтрация
        /// </summary>
        bool CanFilter { get; set; }

        /// <summary>
        /// Фильтрация входа
        /// </summary>
        int Filter { get; set; }
    }
}
