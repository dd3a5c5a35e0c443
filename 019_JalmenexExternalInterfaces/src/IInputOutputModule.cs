/*
 * Module that reports its group name and creates properties for a dynamic element from the element
 * and a model.
 */
using System.Windows.Forms;
using Jalmenex.ProgrammableRelay.LowLevelStructures;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces
{
    public interface IInputOutputModule : Interfaces.IModule
    {
        string GroupName { get; }
        IDynamicElementProperties CreateElementProperties(IDynamicElement dynamicElement, IModelInfo model);
        
    }
}
