/*
 * Declares drop-down list and value editors, each taking its controller and a service provider.
 */
using System;

namespace Jalmenex.General.Interfaces
{
    public interface IPropertyEditors
    {
        void DropDownListStringEditor(IPropertyListEditorController controller, IServiceProvider provider);
        void DropDownValueEditor(IPropertyValueEditorController controller, IServiceProvider provider);
    }
}
