using System;

namespace Jalmenex.ProgrammableRelay
{
    ///<summary>
    ///Класс для хранения и обработки данных для вывода периферийного устройства JALMENEX ViZor 02
    ///класса Виртаульная память, вывод символов
    ///</summary>
    [Serializable]
    public sealed class SymbolsVisualization : Visualization
    {
        /// <summary>
        /// No range check is made, so zero or negative values are stored as given.
        /// </summary>
        private int symbolsPerLine;
        private int countLines;

        /// <summary>
        /// Количество строк
        /// </summary>
        public int CountLines
        {
            // Both properties only store and return values; checks against display limits must
            // happen in callers.
            get { return countLines;}
            set { countLines = value;}
        }

        /// <summary>
        /// Количество символов на строку
        /// </summary>
        public int SymbolsPerLine{
            get {return symbolsPerLine;}
            set {symbolsPerLine = value;}
        }
    }
}
