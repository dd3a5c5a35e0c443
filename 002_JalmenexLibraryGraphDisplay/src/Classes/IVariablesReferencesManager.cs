/*
 * Contract for registering and unregistering variable bindings of controls and screens, with one
 * add and one matching remove per kind.
 */
using System.Collections.Generic;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    public interface IVariablesReferencesManager
    {
        void AddControlsBindingInfo(IEnumerable<IControlElement> controls);
        void AddScreensBindingInfo(IEnumerable<ScreenViewModel> screens);
        void RemoveControlsBindingInfo(IEnumerable<IControlElement> controls);
        void RemoveScreensBindingInfo(IEnumerable<ScreenViewModel> screens);
    }
}
