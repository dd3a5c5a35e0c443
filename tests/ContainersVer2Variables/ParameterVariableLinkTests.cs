using System.Windows.Forms;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Views;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammedRelay;
using Nevron.UI.WinForm.Controls;
using ParameterViewModel = Jalmenex.ContainersVer2Module.Infrastructure.Adapters.ParameterViewModel;

namespace Jalmenex.Tests.ContainersVer2Variables
{
    /// <summary>
    /// The parameter grid of the installed ContainersVer2 relay links its parameters to the program's variables: the
    /// network variables of the RS-485 interface, offered by the host's variable list.
    /// </summary>
    [Collection("Forms")]
    public class ParameterVariableLinkTests
    {
        /// <summary>
        /// Depth-first search that checks the control itself before its children, so a matching
        /// control is returned rather than its descendants; null when nothing in the tree is a T.
        /// </summary>
        internal static T Find<T>(Control control) where T : Control =>
            control as T ?? control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(item => item != null);

        /// <summary>
        /// The grid must be bound to a sequence of ParameterViewModel, or the cast throws; the rows
        /// are copied, so later edits do not change the returned list.
        /// </summary>
        internal static List<ParameterViewModel> Rows(DataGridView grid) => ((IEnumerable<ParameterViewModel>)grid.DataSource).ToList();

        /// <summary>
        /// The "..." button of the first row's variable cell; choose picks from the offered names (null cancels).
        /// </summary>
        internal static List<string> SelectVariable(DataGridView grid, Func<List<string>, string> choose)
        {
            // Needs at least one row; the variable cell of row 0 is made current so BeginEdit
            // opens its editor.
            grid.CurrentCell = grid.Rows[0].Cells[nameof(ParameterViewModel.BindingVariable)];
            grid.BeginEdit(true);
            // The editing control holds the "..." NButton; clicking it opens the host's variable
            // list as a modal dialog.
            var offered = ChooseVariable(() => Find<NButton>(grid.EditingControl).PerformClick(), choose);
            grid.EndEdit();
            return offered;
        }

        /// <summary>
        /// Runs open, which shows the host's variable list; choose picks from the offered names (null cancels).
        /// </summary>
        internal static List<string> ChooseVariable(System.Action open, Func<List<string>, string> choose)
        {
            // Stays null if no modal form appears before open returns.
            List<string> offered = null;
            // open blocks while the dialog is modal, so the choice is made from timer ticks, which
            // the dialog's message loop keeps delivering every 50 ms.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.Modal);
                if (dialog == null)
                    return;
                // Stopped before choosing, so the dialog is handled on one tick only.
                timer.Stop();
                var list = Find<ListBox>(dialog);
                offered = list.Items.Cast<IVariableDescriptor>().Select(item => item.NameVariable).ToList();
                string name = choose(offered);
                // IndexOf gives -1 for a null or unknown name, which leaves nothing selected.
                list.SelectedIndex = offered.IndexOf(name);
                // Setting DialogResult closes the modal dialog and lets open return.
                dialog.DialogResult = name == null ? DialogResult.Cancel : DialogResult.OK;
            };
            timer.Start();
            open();
            timer.Dispose();
            return offered;
        }

        [Fact]
        public void AParameterLinkedToANetworkVariableShowsItWhenItsPageOpensAgain()
        {
            using (var form = new Form1())
            {
                form.Show();
                var rs485 = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes[18];
                var relay = ((Rs485BaseDeviceView)((TreeNodeEx)rs485.Nodes[0]).ParamsContainer).Presenter;
                var variable = relay.AddVariable();
                variable.Name = "Level";
                // A float variable is added only so the assertion below can show it is left out of
                // an unsigned parameter's list.
                relay.AddVariable().Type = VariableType.Float;
                var settings = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[1]).Nodes[0];
                form.deviceTree.SelectedNode = settings;
                form.devicePanel.Visible = true;
                var grid = Find<DataGridView>(form.devicePanel);

                // An unsigned parameter is offered the integer variables only, after the empty one.
                var offered = SelectVariable(grid, names => "Level");
                Assert.Equal(new[] { Jalmenex.ExternalInterfaces.Properties.Resources.EmptyVariable, "Level" }, offered);
                // The link is held by the variable's id, not its name.
                Assert.Equal(variable.VariableId, Rows(grid)[0].BindingVariable.UniqueId);

                // A page built again from the model info shows the stored link rather than the
                // open grid's state.
                using (var view = (Control)settings.ParamsContainer.GetModelInfo().CreateNodeContainer(form.moduleHost))
                    Assert.Equal("Level", Rows(Find<DataGridView>(view))[0].BindingVariable.NameVariable);
            }
        }

        [Fact]
        public void ACancelledSelectionKeepsTheLinkTheEmptyVariableOrTheVariablesRemovalRemovesIt()
        {
            using (var form = new Form1())
            {
                form.Show();
                var rs485 = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes[18];
                var relay = ((Rs485BaseDeviceView)((TreeNodeEx)rs485.Nodes[0]).ParamsContainer).Presenter;
                var variable = relay.AddVariable();
                variable.Name = "Level";
                var settings = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[1]).Nodes[0];
                form.deviceTree.SelectedNode = settings;
                form.devicePanel.Visible = true;
                var grid = Find<DataGridView>(form.devicePanel);
                SelectVariable(grid, names => "Level");

                // A cancelled dialog leaves the existing link unchanged.
                SelectVariable(grid, names => null);
                Assert.Equal("Level", Rows(grid)[0].BindingVariable.NameVariable);

                // The first offered name is the empty variable, and choosing it clears the link.
                SelectVariable(grid, names => names[0]);
                Assert.True(Rows(grid)[0].BindingVariable.IsEmpty);
                using (var view = (Control)settings.ParamsContainer.GetModelInfo().CreateNodeContainer(form.moduleHost))
                    Assert.True(Rows(Find<DataGridView>(view))[0].BindingVariable.IsEmpty);

                SelectVariable(grid, names => "Level");
                // Removing a linked variable clears the link, and the variable is no longer
                // offered.
                relay.RemoveVariable(variable);
                using (var view = (Control)settings.ParamsContainer.GetModelInfo().CreateNodeContainer(form.moduleHost))
                    Assert.True(Rows(Find<DataGridView>(view))[0].BindingVariable.IsEmpty);
                Assert.Equal(new[] { Jalmenex.ExternalInterfaces.Properties.Resources.EmptyVariable }, SelectVariable(grid, names => null));
            }
        }
    }
}
