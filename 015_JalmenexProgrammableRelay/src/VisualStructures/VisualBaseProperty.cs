using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Визуальная базовая структура визуализатора.
    /// </summary>
    public abstract class VisualBaseProperty : IVisualObject
    {
        /// <summary>
        /// Максимальное значение смещения для сокращенного доступа.
        /// </summary>
        public const uint MaxShortAddress = 0x7FFFu;

        /// <summary>
        /// Идентификатор визуального объекта.
        /// </summary>
        protected int _id;

        /// <summary>
        /// Свойство пустого визуального объекта (суррогат пустой ссылки).
        /// </summary>
        public static VisualBaseProperty Empty => _empty;

        /// <summary>
        /// Конструктор визуального объекта.
        /// </summary>
        protected VisualBaseProperty()
        {
        }

        /// <summary>
        /// Конструктор визуального объекта.
        /// </summary>
        /// <param name="id">Информация об объекте(код).</param>
        protected VisualBaseProperty(int id)
        {
            // The parameterless constructor leaves the id at zero.
            _id = id;
        }

        /// <summary>
        /// Функция записи данных визуального объекта в память.
        /// </summary>
        /// <param name="stream">Поток для записи данных.</param>
        /// <param name="address">Смешение в массиве.</param>
        protected internal abstract void Build(IDataWriter stream, ref int address);

        /// <summary>
        /// Функция записи данных визуального объекта в память.
        /// </summary>
        /// <param name="stream">Поток для записи данных.</param>
        /// <param name="address">Смещение в байтах.</param>
        public int BuildToMemory(IDataWriter stream, int address)
        {
            // Build moves address forward by the number of bytes written; the new value is
            // returned to the caller.
            this.Build(stream, ref address);

            return address;
        }

        /// <inheritdoc />
        public int Id
        {
            get { return _id; }

            set { _id = value; }
        }

        /// <summary>
        /// One shared instance is used everywhere, and it writes nothing.
        /// </summary>
        private static readonly VisualBaseProperty _empty = new EmptyVisualProperty();
    }
}
