using System;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Класс массивов сообщений и область переменной для виртуализации 
    /// </summary>
    [Serializable]
    public abstract class Visualization
    {
        /// <summary>
        /// Независимый конструктор
        /// </summary>
        protected Visualization() : base() {}
    }
}
