using System;
using System.Collections.Generic;

using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;

using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces
{
    /// <summary>
    /// Расширенный TreeNode для отображения параметров.
    /// </summary>
    [Serializable]
    public sealed class TreeNodeEx : NTreeNode
    {
        #region fields
        /// <summary>
        /// Owned by the node: disposing the node disposes the container.
        /// </summary>
        private readonly INodeContainer _paramsContainer;
        [NonSerialized]
        private Boolean _disposed;
        [NonSerialized]
        private readonly List<NCommand> _contextCommands;
        #endregion

        #region properties
        /// <summary>
        /// Контейнер параметров.
        /// </summary>
        public INodeContainer ParamsContainer
        {
            get { return _paramsContainer; }
        }

        /// <summary>
        /// Контекстное меню.
        /// </summary>
        public List<NCommand> ContextCommands
        {
            get { return _contextCommands; }
        }
        #endregion

        #region c'tor
        /// <summary>
        /// Создаёт новый объект.
        /// </summary>
        /// <param name="paramsContainer">Контейнер параметров.</param>
        /// <param name="commands">Контекстное меню.</param>
        public TreeNodeEx(INodeContainer paramsContainer, IEnumerable<NCommand> commands)
        {
            _paramsContainer = paramsContainer;
            // The commands are copied, so later changes to the source sequence do not affect the
            // menu.
            _contextCommands = new List<NCommand>(commands);
        }
        #endregion

        #region public funcs
        /// <summary>
        /// Освобождает неуправляемые ресурсы используемые объектом и опционально освобождает управляемые ресурсы.
        /// </summary>
        /// <param name="disposing">
        /// true для освобождения управляемых и неуправляемых ресурсов;
        ///  false для освобождения только неуправляемых ресурсов.
        /// </param>
        protected override void Dispose(Boolean disposing)
        {
            // Guards against a second Dispose call disposing the container twice.
            if (_disposed) return;
            _disposed = true;

            if (_paramsContainer != null)
            {
                _paramsContainer.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
