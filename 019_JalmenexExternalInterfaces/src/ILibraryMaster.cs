using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Описывает класс производивший процесс заполнения библотеки элементами.
    /// </summary>
    public interface ILibraryMaster
    {
        /// <summary>
        /// Указатель, назначаемый контролу, хранящему элементы библиотеки
        /// </summary>
        Cursor Cursor {
            // Read-only, so the library master decides the cursor and the control only displays
            // it.
            get;
        }
        /// <summary>
        /// вызывается при совершении двойного клика на управляющем элементе библиотеки, для возможной обработки предоставляемой пользователем.
        /// </summary>
        /// <see cref="Nevron.Diagram.WinForm.NLibraryControl.ItemDoubleClick">В качестве управляющего закладывается управляющий, представлемый библиотекой Nevron и вызваемый событием <c>ItemDoubleClick</c>;</see>
        void ProcessDoubleClick ();
    }
    /// <summary>
    /// Supplies macro content for a given element type.
    /// </summary>
    public interface IMacroes
    {
        /// <summary>
        /// Returns the macro as a stream for the element type; the caller reads from it.
        /// </summary>
        System.IO.Stream GetMacro(ElementType typeElement);
    }
}
