using System;
using System.Linq;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;
using Jalmenex.ContainersVer2Module.Infrastructure.Details;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace Jalmenex.ContainersVer2Module.PresentationLayer
{
    /// <summary>
    /// Таблица параметров каталога (имя, значение, привязанная переменная); под ней атрибуты
    /// выбранного параметра.
    /// </summary>
    public sealed class ParameterListView : UserControl, INodeContainer, ICommitUserChanges
    {
        private readonly IParameterListPresenter _presenter;
        private readonly TreeNodeEx _treeNode;

        public ParameterListView(IParameterListPresenter presenter)
        {
            _presenter = presenter ?? throw new ArgumentNullException(nameof(presenter));

            var grid = new DataGridView
            {
                Dock = DockStyle.Fill,
                AutoGenerateColumns = false,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill,
            };
            grid.Columns.AddRange(presenter.GetColumns(new DataGridViewColumnFactory()).ToArray());
            grid.DataSource = presenter.ParameterViewModels;
            grid.CurrentCellChanged += (_, _) =>
                presenter.ParameterListViewModel.SelectedParameter = grid.CurrentRow?.DataBoundItem as ParameterViewModel;
            new DataGridEditingCellValidatingBehaviour(new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink }).AttachTo(grid);

            var attributesLabel = new Label { Dock = DockStyle.Bottom, Height = 80 };
            attributesLabel.DataBindings.Add(nameof(Label.Text), new BindingSource { DataSource = presenter.ParameterListViewModel },
                nameof(ParameterListViewModel.AttributesValueText));

            Controls.Add(grid);
            Controls.Add(attributesLabel);

            _treeNode = new TreeNodeEx(this, Enumerable.Empty<NCommand>()) { Text = presenter.ParameterListViewModel.CatalogName };
            Disposed += (_, _) => _treeNode.Dispose();
        }

        public Control TopControl => null;

        public Control Content => this;

        public void UpdateTreeNodeText()
        {
        }

        public void UpdateModelFromParameters(out string error)
        {
            error = null;
        }

        public NTreeNode GetTreeNode() => _treeNode;

        public IModelInfo GetModelInfo() => _presenter.GetModelInfo();

        public ValidationResult ValidateData() => ValidationResult.Success;

        /// <summary>
        /// Значения каталога записывает тот ведущий, что их хранит (например, страница Ethernet).
        /// </summary>
        public void Commit() => (_presenter as ICommitUserChanges)?.Commit();
    }
}
