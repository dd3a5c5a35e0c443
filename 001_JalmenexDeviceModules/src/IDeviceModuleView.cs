#region

using System;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

#endregion

namespace Jalmenex.DeviceModules
{
    /// <summary>
    /// Представление узла устройства.
    /// </summary>
    public interface IDeviceModuleView
    {
        #region События

        /// <summary>
        /// Изменилось имя модуля.
        /// </summary>
        event EventHandler<EventArgs> ModuleNameChanged;

        #endregion

        #region Свойства

        /// <summary>
        /// Непрозрачное для презентера представление для встраивания во внешнее дерево элементов графического интерфейса.
        /// </summary>
        Control TopControl { get; }

        /// <summary>
        /// Команды панели инструментов модуля.
        /// </summary>
        NCommandCollection ToolBarCommands { get; }

        /// <summary>
        /// Name shown for the module; ModuleNameChanged is the view's signal that this value was
        /// edited.
        /// </summary>
        string ModuleName
        {
            get;
            set;
        }

        #endregion
    }
}
