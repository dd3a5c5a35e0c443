namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Предоставляет интерфейс для копирования и вставки
    /// релейно-логических модулей
    /// </summary>
    public interface ICopyPaste
    {
        /// <summary>
        /// Copies from the current document.
        /// </summary>
        void CopyFromDocument();
        /// <summary>
        /// Pastes into the current document.
        /// </summary>
        void PasteToDocument();
    }
}
