using System.IO;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    /// Класс записывающего источника данных
    /// </summary>
    internal sealed class DataWriter : MemoryStream, IDataWriter
    {
        /// <summary>
        /// Смещение на заданную позицию в потоке.
        /// Для МВ210 недоступно.
        /// </summary>
        public void SeekPositionFromBegin(int position) => throw new System.InvalidOperationException();

        /// <summary>
        /// Записывает массив данных
        /// </summary>
        public void Write(byte[] data) => Write(data, 0, data.Length);
    }
}
