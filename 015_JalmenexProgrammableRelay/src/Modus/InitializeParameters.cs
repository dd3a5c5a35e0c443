namespace Jalmenex.ProgrammableRelay.Modus
{
    /// <summary>
    /// Объект-контейнер для инициализации в начале работы программы.
    /// </summary>
    class InitializeParameters
    {
        public InitializeParameters()
        {
        }

        /// <summary>
        /// Представляет параметры для инициализации.
        /// </summary>
        [BingoArray(LengthSizeOf = 2)]
        public ParameterIni[] parameters;
    }
}
