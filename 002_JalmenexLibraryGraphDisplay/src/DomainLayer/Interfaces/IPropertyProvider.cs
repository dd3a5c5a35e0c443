namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Interfaces
{
    /// <summary>
    /// Доступ к свойствам элемента управления по имени.
    /// </summary>
    public interface IPropertyProvider
    {
        BasePropertyElement GetProperty(string name);

        /// <summary>
        /// null, если у элемента нет такого свойства.
        /// </summary>
        BasePropertyElement TryGetProperty(string name);
    }
}
