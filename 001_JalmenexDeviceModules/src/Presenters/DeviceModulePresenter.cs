using System;
using System.Windows.Forms;
using Jalmenex.DeviceModules.Models;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;
using Nevron.UI.WinForm.Controls;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace Jalmenex.DeviceModules.Presenters {
    /// <summary>
    /// Презентер модуля расширения: связывает модель, её представление и узел дерева.
    /// Наследник создаёт представление и вызывает UpdateView.
    /// </summary>
    public abstract class DeviceModulePresenter : INodeContainer {
        #region Поля

        /// <summary>
        /// Представление модуля.
        /// </summary>
        protected IDeviceModuleView _view;

        /// <summary>
        /// Модель модуля.
        /// </summary>
        protected readonly DeviceModuleModel _model;

        /// <summary>
        /// Рабочее место модуля.
        /// </summary>
        private readonly IDeviceModuleHost _host;

        /// <summary>
        /// Узел дерева модуля.
        /// </summary>
        private readonly TreeNodeEx _treeNode;

        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="model">Модель модуля.</param>
        /// <param name="host">Рабочее место модуля.</param>
        protected DeviceModulePresenter(DeviceModuleModel model, IDeviceModuleHost host) {
            _model = model;
            _host = host;
            _treeNode = new TreeNodeEx(this, new NCommand[0]);
            UpdateTreeNodeText();
        }

        #endregion

        #region Методы

        /// <summary>
        /// Команды панели инструментов, общие для всех модулей: удаление модуля из проекта.
        /// </summary>
        protected NCommand[] GetBaseToolBarCommands() {
            var removeCommand = new NCommand(new NCommandProperties { Text = Resources.Remove, Style = CommandStyle.ImageAndText });
            removeCommand.Properties.ImageInfo.Image = Resources.remove_device;
            removeCommand.Click += delegate { _host.RemoveDeviceModule(_model); };
            return new[] { removeCommand };
        }

        /// <summary>
        /// Переносит модель в представление; на это время события представления отключены.
        /// </summary>
        protected void UpdateView() {
            DetachFromViewEvents();
            UpdateConcreteView();
            AttachToViewEvents();
        }

        /// <summary>
        /// Обновляет конкретное представление.
        /// </summary>
        protected virtual void UpdateConcreteView() {
            _view.ModuleName = _model.ModuleName;
        }

        /// <summary>
        /// Обрабатывает события интерфейса пользователя.
        /// </summary>
        protected virtual void AttachToViewEvents() {
            _view.ModuleNameChanged += OnModuleNameChanged;
        }

        /// <summary>
        /// Отключается от событий интерфейса пользователя.
        /// </summary>
        protected virtual void DetachFromViewEvents() {
            _view.ModuleNameChanged -= OnModuleNameChanged;
        }

        /// <summary>
        /// Показывает сообщение об ошибке проверки значения.
        /// </summary>
        protected void ShowErrorMessage(string message) {
            _host.ShowMessage(message, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
        }

        private void OnModuleNameChanged(object sender, EventArgs e) {
            _model.ModuleName = _view.ModuleName;
            UpdateTreeNodeText();
        }

        #endregion

        #region INodeContainer

        public Control TopControl {
            get { return _view.TopControl; }
        }

        public Control Content {
            get { return (Control)_view; }
        }

        public void UpdateTreeNodeText() {
            _treeNode.Text = string.IsNullOrEmpty(_model.ModuleName) ? _model.Description : _model.ModuleName;
        }

        public void UpdateModelFromParameters(out string error) {
            error = string.Empty;
        }

        public NTreeNode GetTreeNode() {
            return _treeNode;
        }

        public IModelInfo GetModelInfo() {
            return _model;
        }

        public ValidationResult ValidateData() {
            return ValidationResult.Success;
        }

        public void Dispose() {
            ((Control)_view).Dispose();
            _treeNode.Dispose();
        }

        #endregion
    }
}
