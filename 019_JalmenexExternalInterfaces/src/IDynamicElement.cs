using System;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Подробнее от библиотеке NevronDiagram: http://www.nevron.com/Diagram.ashx
    /// </summary>
    public interface IDynamicElement
    {
        /// <summary>
        /// название элемента
        /// </summary>
        string Title { get; set; }
        /// <summary>
        /// Круг как правило после выставления линий связей отображает индекс члена по мере его добавления в документ на данный момент.
        /// </summary>
        int Index { get; }
        /// <summary>
        /// Параметры элемента в отображающем документе.
        /// </summary>
        IDynamicElementProperties Properties { get; }
        /// <summary>
        /// Подробнее см. на сайте http://www.nevron.com/Diagram.ashx
        /// </summary>
        NPortCollection Ports { get; }
        /// <summary>
        /// Changes the variable type of a port; the default portId of -1 marks that no single port
        /// was named.
        /// </summary>
        void SetPortType(VariableType newType, int portId = -1);
        /// <summary>
        /// Told after a property sheet changed a property that sets the port type, with its old value.
        /// </summary>
        void OnPropertyTypeValueChanged(object sender, string propertyName, object oldValue);
    }
}
