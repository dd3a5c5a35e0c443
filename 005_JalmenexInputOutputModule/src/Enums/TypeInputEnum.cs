
namespace Jalmenex.InputOutputModule.Enums
{
    /// <summary>
    /// Тип входа
    /// </summary>
    public enum TypeInputEnum
    {
        /// <summary>
        /// Аналоговый
        /// </summary>
        [MyDescription("String4")]
        Analogue = 0x00,

        /// <summary>
        /// Дискретный
        /// </summary>
        [MyDescription("String3")]
        Discret = 0x01
    }
}
