using System;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces.Interfaces
{
    /// <summary>
    /// Содержит информацию о параметрах модуля установки связи. Отображает параметры модели.
    /// </summary>
    public interface INodeContainer : IDisposable
    {
        //may be null
        Control TopControl { get; }

        /// <summary>
        /// The main control; unlike TopControl it is not marked as possibly null.
        /// </summary>
        Control Content { get; }

        void UpdateTreeNodeText();
        /// <summary>
        /// Writes the edited parameters to the model; error receives the message on failure.
        /// </summary>
        void UpdateModelFromParameters(out string error);
        NTreeNode GetTreeNode();
        IModelInfo GetModelInfo();
        System.ComponentModel.DataAnnotations.ValidationResult ValidateData();
    }
}
