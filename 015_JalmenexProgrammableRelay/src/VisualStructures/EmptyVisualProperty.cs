using Jalmenex.General.Interfaces;

namespace Jalmenex.ProgrammableRelay.VisualStructures
{
    /// <summary>
    /// Пустой визуальный объект.
    /// </summary>
    public sealed class EmptyVisualProperty : VisualBaseProperty
    {
        /// <inheritdoc />
        protected internal override void Build(IDataWriter stream, ref int address)
        {
            // в пустой прпоперти ничего не записываем в поток.
        }
    }
}
