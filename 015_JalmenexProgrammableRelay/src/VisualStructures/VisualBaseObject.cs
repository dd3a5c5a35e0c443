using System.Collections.Generic;
using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Visual base element for visualizer progam part.
    /// </summary>
    public abstract class VisualBaseObject : VisualBaseProperty
    {
        internal const int LongOffsetSize = 4;
        internal const int ShortOffsetSize = 2;
            
        /// <summary>
        /// Перечень свойств, которые относятся к объекту.
        /// </summary>
        protected List<VisualBaseProperty> _properties;

        /// <summary>
        /// Конструктор визуального объекта.
        /// </summary>
        /// <param name="id">Информация об объекте(код).</param>
        protected VisualBaseObject(int id)
            : base(id)
        {
            _properties = new List<VisualBaseProperty>();
        }

        /// <summary>
        /// The header byte is written as a constant with id 0 and mask 0, so each object starts
        /// with 00 followed by its code.
        /// </summary>
        private static void WriteHeader(object header, IDataWriter stream, ref int address)
        {
            // The header must fit in a byte; Convert.ToByte throws above 255.
            var headerPropertyRef = new ConstantProperty(0, header, VariableType.Byte);
            address = headerPropertyRef.BuildToMemory(stream, address);
        }
        
        private static void WriteEnding(object header, IDataWriter stream, ref int address)
        {
            // The end marker repeats the header code behind id 255 with mask 0; the id is shifted,
            // so its written byte is 0xFC.
            var endingHeaderPropertyRef = new ConstantProperty(255, header, VariableType.Byte);
            address = endingHeaderPropertyRef.BuildToMemory(stream, address);
        }

        /// <summary>
        /// Gets header id.
        /// </summary>
        protected virtual object GetHeader()
        {
            return _id;
        }

        #region Overrides

        /// <summary>
        /// Функция записи данных визуального объекта в память.
        /// </summary>
        /// <param name="stream">Поток для записи данных.</param>
        /// <param name="address">Смешение в массиве.</param>
        protected internal sealed override void Build(IDataWriter stream, ref int address)
        {
            // The header is read once, so the start and end markers always match.
            var header = GetHeader();        

            WriteHeader(header, stream, ref address);

            foreach (var item in _properties)
            {
                address = item.BuildToMemory(stream, address); 
            }

            WriteEnding(header, stream, ref address);
        }

        #endregion
    }
}
