namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Описывает ассоциацию между отображающим элементом и его представлением в библиотеке элементов.
    /// </summary>
    public interface ILibraryElement
    {
        /// <summary>
        /// Имя группы до которой приадлежит этот элемент.
        /// Подробнее от библиотеке NevronDiagram: http://www.nevron.com/Diagram.ashx
        /// </summary>
        /// <see cref="">Nevron.Diagram.WinForm.NLibraryGroup</see>
        string GroupName { get; }
        /// <summary>
        /// Описание элемента.
        /// </summary>
        string Descriptor { get; set; }
    }
}
