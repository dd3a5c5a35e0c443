/*
 * User control for the Ethernet settings node. It places a ParameterListView for the presenter in
 * its fill panel and binds the note label and the read and write buttons to the presenter's
 * ParameterListViewModel. It also supplies the tree node, model info and commit hook the node
 * container needs. The buttons start the presenter's asynchronous read or write, and report an
 * error on the UI thread only when that task faults. The parameterless constructor builds just the
 * designed layout; the presenter constructor calls it first and then adds the parameter list,
 * bindings and tree node.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ContainersVer2Module.ApplicationLayer.EthernetSettings;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters.EthernetSettings;
using Jalmenex.ContainersVer2Module.PresentationLayer;
using Jalmenex.ContainersVer2Module.Properties;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace Jalmenex.ContainersVer2Module.Infrastructure.Details.Views
{
    public partial class EthernetSettingsView : UserControl, INodeContainer, ICommitUserChanges
    {
        private readonly EthernetSettingsPresenter _presenter;
        private readonly ParameterListView _parameterListView;
        private readonly TreeNodeEx _treeNode;

        public EthernetSettingsView()
        {
            InitializeComponent();
        }

        public EthernetSettingsView(EthernetSettingsPresenter presenter)
            : this()
        {
            // InitializeComponent never assigns components, so this container is what the
            // designer's Dispose disposes, along with the BindingSource registered in it below.
            components = new ContainerThatFirstClearBindings(this);
            _presenter = presenter;

            _parameterListView = new ParameterListView(presenter) { Dock = DockStyle.Fill };
            panel1.Controls.Add(_parameterListView);

            var viewModelSource = new BindingSource(components);
            viewModelSource.Add(presenter.ParameterListViewModel);

            label1.DataBindings.Add(nameof(label1.Text), viewModelSource, nameof(Adapters.ParameterListViewModel.ImportantNote), false, DataSourceUpdateMode.OnPropertyChanged);
            // Both buttons bind to ReadWriteButtonEnabled, so reading and writing are enabled or
            // disabled together.
            nButton1.DataBindings.Add(nameof(nButton1.Enabled), viewModelSource, nameof(Adapters.ParameterListViewModel.ReadWriteButtonEnabled), false, DataSourceUpdateMode.OnPropertyChanged);
            nButton2.DataBindings.Add(nameof(nButton2.Enabled), viewModelSource, nameof(Adapters.ParameterListViewModel.ReadWriteButtonEnabled), false, DataSourceUpdateMode.OnPropertyChanged);

            // The tree node gets no commands, and its text is set once from CatalogName;
            // UpdateTreeNodeText leaves it unchanged.
            _treeNode = new TreeNodeEx(this, Enumerable.Empty<NCommand>()) {Text = presenter.ParameterListViewModel.CatalogName};
            // Disposing the control also disposes the tree node.
            Disposed += (sender, args) => { _treeNode.Dispose(); };
        }

        public Control TopControl { get; }

        public Control Content => this;

        public void UpdateTreeNodeText()
        {
        }

        public void UpdateModelFromParameters(out string error)
        {
            error = null;
        }

        public NTreeNode GetTreeNode()
        {
            return _treeNode;
        }

        public IModelInfo GetModelInfo()
        {
            return _parameterListView.GetModelInfo();
        }

        public ValidationResult ValidateData()
        {
            return ValidationResult.Success;
        }

        public void Commit()
        {
            _parameterListView.Commit();
        }

        private void nButton2_Click(object sender, EventArgs e)
        {
            // With OnlyOnFaulted nothing runs on success or cancellation.
            // FromCurrentSynchronizationContext captures the UI context at click time, so message
            // boxes open on the UI thread.
            _presenter.ReadParameters().ContinueWith(t =>
            {
                // GetBaseException unwraps aggregates that hold exactly one inner exception and
                // yields that exception. If several exceptions were collected, it yields the
                // aggregate itself, which falls to the default case.
                var exception = t.Exception?.Flatten().GetBaseException();
                switch (exception)
                {
                    case ParameterNotReadException mainException:
                        return MessageBoxEx.Show(mainException.Message, Resources.EthernetSettingsTreeNodeText,
                            MessageBoxButtons.OK, JalmenexSystemImages.Exclamation, this);
                    // A cancellation that surfaces as a fault is closed without a message.
                    case OperationCanceledException _:
                        return DialogResult.Cancel;
                    default:
                        {
                            // Any other failure opens the detailed error box with the whole
                            // aggregate exception.
                            return MessageBoxEx.ShowBaseErrorWithDetails(t.Exception,
                                Resources.EthernetSettingsTreeNodeText,
                                null, this);
                        }
                }
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private void nButton1_Click(object sender, EventArgs e)
        {
            // Uses the same faulted-only continuation on the UI context as the read button.
            _presenter.WriteParameters(this).ContinueWith(t =>
            {
                // InnerException is the first of the flattened inner exceptions, so unlike the
                // read handler this one classifies a multi-error failure by its first error. For
                // example, a ParametersNotWrittenException followed by an IOException still shows
                // the plain message.
                var exception = t.Exception?.Flatten().InnerException;
                switch (exception)
                {
                    case ParametersNotWrittenException mainException:
                        return MessageBoxEx.Show(mainException.Message, Resources.EthernetSettingsTreeNodeText,
                            MessageBoxButtons.OK, JalmenexSystemImages.Exclamation, this);
                    case OperationCanceledException _:
                        return DialogResult.Cancel;
                    case null:
                        throw new InvalidOperationException();
                    default:
                        {
                            return MessageBoxEx.ShowBaseErrorWithDetails(t.Exception,
                                Resources.EthernetSettingsTreeNodeText,
                                null, this);
                        }
                }
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
