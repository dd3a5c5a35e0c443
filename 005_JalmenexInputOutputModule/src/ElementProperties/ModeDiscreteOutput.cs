
namespace Jalmenex.InputOutputModule.ElementProperties
{
    /// <summary>
    /// Режим работы выхода
    /// </summary>
    public enum ModeDiscreteOutput
    {
        /// <summary>
        /// Дискретный
        /// </summary>
        [MyDescription("String3")]
        Discret = 0,

        /// <summary>
        /// ШИМ
        /// </summary>
        [MyDescription("PWM")]
        PWM = 1
    }
}
