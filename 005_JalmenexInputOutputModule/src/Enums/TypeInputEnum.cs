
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
        Discret = 0x01,

        /// <summary>
        /// Name of the analogue mode in the newer presenter (its filter range 0.01..60)
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        Frequency = Analogue
    }
}
