/*
 * Drives the whole Form1 application through its RS-485 interface node, the child at index 18
 * under the device tree's root. ShowDevicePage selects the tree's tab and opens the page of the
 * relay's own device in slave mode or, after switching the interface to master and running its
 * first context command, the page of the polled device it adds. The tests then work the page the
 * way a user would, through its presenter, grid, toolbar and combo boxes, and check the variable
 * list, sorting, read and write functions, variable pickers, register validation and the type
 * list.
 */
using System.Drawing;
using System.Windows.Forms;
using InterfaceRs485.Views;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.InterfaceRs485.Presenters;
using Jalmenex.InterfaceRs485.Views;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammedRelay;
using static Jalmenex.Tests.ContainersVer2Variables.ParameterVariableLinkTests;

namespace Jalmenex.Tests.InterfaceRs485
{
    /// <summary>
    /// xUnit runs tests in the same collection one after another, so the Forms tests never show
    /// windows at the same time.
    /// </summary>
    [Collection("Forms")]
    public class InterfaceRs485ProgramTests
    {
        /// <summary>
        /// Yields every descendant depth-first, each before its own children; the control itself is
        /// not included.
        /// </summary>
        static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(All(child)));

        [Fact]
        public void TheRelaysInterfaceSwitchedToMasterAddsAPolledDeviceWhosePageLaysOutItsBoxes()
        {
            using (var form = new Form1())
            {
                form.Show();
                // The interface node is reached by position, so the tree layout must keep it at
                // index 18 under the root.
                var rs485 = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes[18];
                ((Interface485View)rs485.ParamsContainer.Content).Mode = Rs485Mode.Master;

                // After the interface's view is set to master, its first context command adds a
                // polled device.
                rs485.ContextCommands[0].PerformClick();

                // Single: switching to master must leave exactly one device under the interface.
                var device = (TreeNodeEx)rs485.Nodes.Cast<TreeNode>().Single();
                Assert.Equal(Rs485Mode.Master, ((BaseRs485DeviceModel)device.ParamsContainer.GetModelInfo()).Mode);
                // Selecting the node is what shows the device's page.
                form.deviceTree.SelectedNode = device;
                var boxes = All(Assert.IsType<Rs485MasterDeviceView>(device.ParamsContainer)).OfType<TextBox>().ToList();
                // No two text boxes share a location, so none is laid over another.
                Assert.Equal(boxes.Count, boxes.Select(box => box.Location).Distinct().Count());
            }
        }

        /// <summary>
        /// The form shown with its device tree's tab selected (the page shows before the variables come) and the page of
        /// the relay's own device (slave) or, in master mode, of a polled device the interface adds.
        /// </summary>
        static Rs485BaseDeviceView ShowDevicePage(Form1 form, Rs485Mode mode)
        {
            form.Show();
            // Walks up the parents to the TabPage holding the tree and selects it, so the page is
            // shown before the variables are added.
            Control tab = form.deviceTree;
            while (!(tab is TabPage)) tab = tab.Parent;
            ((TabControl)tab.Parent).SelectedTab = (TabPage)tab;
            var rs485 = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes[18];
            // Only master mode adds a device; in slave mode the relay's own device is already the
            // first child.
            if (mode == Rs485Mode.Master)
            {
                ((Interface485View)rs485.ParamsContainer.Content).Mode = mode;
                rs485.ContextCommands[0].PerformClick();
            }
            var device = (TreeNodeEx)rs485.Nodes[0];
            form.deviceTree.SelectedNode = device;
            // The page must derive from Rs485BaseDeviceView, or the cast throws.
            return (Rs485BaseDeviceView)device.ParamsContainer;
        }

        [Fact]
        public void TheRelaysOrAPolledDevicesVariableSelectedInTheTableIsRemovedByTheToolbarsRemoveCommand()
        {
            // The relay's own device (slave), then a polled device, whose page also shows the register count; the table
            // then moves onto a Logic variable, whose count the model refuses to change, and the settings below show it.
            // Then the table gets one row more than it shows (laid out first) and its last row goes: all the rows left show.
            foreach (var mode in new[] { Rs485Mode.Slave, Rs485Mode.Master })
            using (var form = new Form1())
            {
                var page = ShowDevicePage(form, mode);
                var grid = All(page.Content).OfType<DataGridView>().Single();
                var first = page.Presenter.AddVariable();
                var logic = page.Presenter.AddVariable();
                logic.Type = VariableType.Logic;
                var remove = All(page.Content).OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>())
                    .Single(item => item.Text == Jalmenex.ExternalInterfaces.Properties.Resources.Remove);

                // Row 0 holds the first variable; selecting it enables Remove.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                Assert.True(remove.Enabled);
                remove.PerformClick();

                Assert.DoesNotContain(first, ((BaseRs485DeviceModel)page.GetModelInfo()).GetDeviceVariables());
                // One of the two rows is left, and the settings below now show the Logic variable.
                Assert.Equal(1, grid.Rows.Count);
                Assert.Equal(logic.Name, All(page.Content).OfType<Rs485BaseVariableView>().Single().Presenter.NameVariable);

                // Lets layout finish so that DisplayedRowCount reflects the grid's real height.
                Application.DoEvents();
                // DisplayedRowCount(false) counts only fully shown rows, so adding stops once one
                // row does not fit.
                do page.Presenter.AddVariable(); while (grid.DisplayedRowCount(false) == grid.Rows.Count);
                grid.CurrentCell = grid.Rows[grid.Rows.Count - 1].Cells[0];
                remove.PerformClick();
                // After the last row is removed, every remaining row is shown, with none left
                // scrolled out of view.
                Assert.Equal(grid.Rows.Count, grid.DisplayedRowCount(false));
            }
        }

        [Fact]
        public void AfterTheTableIsSortedByAColumnItsHighlightedVariableIsTheOneShownAndRemoved()
        {
            using (var form = new Form1())
            {
                var page = ShowDevicePage(form, Rs485Mode.Slave);
                var grid = All(page.Content).OfType<DataGridView>().Single();
                var variables = ((BaseRs485DeviceModel)page.GetModelInfo()).GetDeviceVariables();
                // Three variables, each with its own register, give the sort something to order.
                for (var count = 0; count < 3; count++) page.Presenter.AddVariable();
                var remove = All(page.Content).OfType<ToolStrip>().SelectMany(strip => strip.Items.Cast<ToolStripItem>())
                    .Single(item => item.Text == Jalmenex.ExternalInterfaces.Properties.Resources.Remove);
                // A cell is selected before sorting, so the current row must follow the sort.
                grid.CurrentCell = grid.Rows[0].Cells[0];

                // As a header's click does: the rows come highest register first.
                grid.Sort(grid.Columns[nameof(VariableViewModelOfTable.Register)], System.ComponentModel.ListSortDirection.Descending);
                var shown = grid.Rows.Cast<DataGridViewRow>().Select(row => ((VariableViewModelOfTable)row.DataBoundItem).Register).ToList();
                Assert.Equal(shown.OrderByDescending(register => register), shown);

                // The variable under the current row after sorting is the one the settings panel
                // and Remove must act on.
                var highlighted = ((VariableViewModelOfTable)grid.CurrentRow.DataBoundItem).VariableModel;
                Assert.Equal(highlighted.Name, All(page.Content).OfType<Rs485BaseVariableView>().Single().Presenter.NameVariable);
                remove.PerformClick();
                Assert.DoesNotContain(highlighted, variables);
                // Three added, one removed, leaves 2.
                Assert.Equal(2, variables.Count());
            }
        }

        [Fact]
        public void APolledDevicesVariableShowsItsTypesFunctionsAndKeepsThosePickedWhileOtherRowsAreSelected()
        {
            using (var form = new Form1())
            {
                var page = ShowDevicePage(form, Rs485Mode.Master);
                var grid = All(page.Content).OfType<DataGridView>().Single();
                page.Presenter.AddVariable();
                var second = page.Presenter.AddVariable();
                page.Presenter.AddVariable().Type = VariableType.Logic;
                // Boxes are keyed by name; a duplicate name would make ToDictionary throw.
                var boxes = All(page.Content).OfType<ComboBox>().ToDictionary(box => box.Name);
                string Shown() => boxes["readFuncCombobox"].Text + " / " + boxes["writeFuncCombobox"].Text;
                string Functions(Rs485ReadFunction read, Rs485WriteFunction write) => read.GetDescription() + " / " + write.GetDescription();
                var holding = Functions(Rs485ReadFunction.ReadHoldingRegisters, Rs485WriteFunction.WriteMultipleRegisters);

                // A new analog output reads holding and writes multiple registers, as a change to its type gives.
                Application.DoEvents();
                // Moving from row 0 to row 1 makes row 1's selection a change the page reacts to.
                grid.CurrentCell = grid.Rows[0].Cells[0];
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Assert.Equal(holding, Shown());

                // The function picked is the variable's, also after the Logic row is shown.
                boxes["readFuncCombobox"].SelectedIndex = 2;
                // The Logic row is shown in between, so the settings panel must reload row 1's own
                // functions when it comes back.
                grid.CurrentCell = grid.Rows[2].Cells[0];
                grid.CurrentCell = grid.Rows[1].Cells[0];
                Assert.Equal(Rs485ReadFunction.ReadInputRegisters, second.ReadFunction);
                Assert.Equal(Functions(Rs485ReadFunction.ReadInputRegisters, Rs485WriteFunction.WriteMultipleRegisters), Shown());

                // A variable may not do neither: the other function follows.
                boxes["readFuncCombobox"].SelectedIndex = 0;
                boxes["writeFuncCombobox"].SelectedIndex = 0;
                Assert.Equal(Functions(Rs485ReadFunction.ReadHoldingRegisters, Rs485WriteFunction.WriteNone), Shown());
                boxes["readFuncCombobox"].SelectedIndex = 0;
                Assert.Equal(Functions(Rs485ReadFunction.ReadNone, Rs485WriteFunction.WriteMultipleRegisters), Shown());

                // Another type resets them.
                boxes["typeCombobox"].SelectedIndex = 0;
                Assert.Equal(holding, Shown());
            }
        }

        [Fact]
        public void APolledDevicesVariableSettingsOpenedOnAVariableShowItsFunctionsAndKeepThem()
        {
            using (var form = new Form1())
            {
                var page = ShowDevicePage(form, Rs485Mode.Master);
                var variable = page.Presenter.AddVariable();
                variable.ReadFunction = Rs485ReadFunction.ReadInputRegisters;
                // The presenter is built after ReadFunction is set, so the view must show the
                // function already stored.
                var presenter = page.Presenter.CreateVariablePresenter(new VariableViewModel(variable, page.Presenter));

                using (var view = new Rs485MasterVariableView(presenter))
                {
                    // Parenting the view to the form lets its combo boxes bind before they are
                    // read.
                    form.Controls.Add(view);
                    var boxes = All(view).OfType<ComboBox>().ToDictionary(box => box.Name);

                    // Opening the view must not overwrite the variable's read function.
                    Assert.Equal(Rs485ReadFunction.ReadInputRegisters, variable.ReadFunction);
                    Assert.Equal(presenter.ReadFunctionsSelectedIndex, boxes["readFuncCombobox"].SelectedIndex);
                    Assert.Equal(presenter.WriteFunctionsSelectedIndex, boxes["writeFuncCombobox"].SelectedIndex);
                }
            }
        }

        [Fact]
        public void AVariablePickedForAPolledDevicesStatusOrForAVariablesStartOfReadingShowsByNameInItsBox()
        {
            using (var form = new Form1())
            {
                var page = ShowDevicePage(form, Rs485Mode.Master);
                var grid = All(page.Content).OfType<DataGridView>().Single();
                page.Presenter.AddVariable();
                var logic = page.Presenter.AddVariable();
                logic.Type = VariableType.Logic;
                grid.CurrentCell = grid.Rows[0].Cells[0];
                // The placeholder text shown in a box while no variable is chosen.
                var empty = Jalmenex.ExternalInterfaces.Properties.Resources.EmptyVariable;
                var deviceBoxes = All(page).OfType<TextBox>().Where(box => box.Text == empty).ToList();
                var variableBoxes = All(page.Content).OfType<TextBox>().Where(box => box.Text == empty).ToList();
                string status = null;

                ChooseVariable(page.Presenter.SelectStatusVariable, names => status = names.Single());
                ChooseVariable(All(page.Content).OfType<Rs485BaseVariableView>().Single().Presenter.SelectStartReadingVariable, names => names.Single());

                // Exactly one of the boxes that showed the placeholder now shows the chosen status
                // name.
                Assert.Single(deviceBoxes, box => box.Text == status);
                // The start-of-reading box shows the Logic variable's name.
                Assert.Single(variableBoxes, box => box.Text == logic.Name);
            }
        }

        [Fact]
        public void VariablesPastRegister15ShowAsValidWhileOneMovedOntoAnothersRegisterShowsAnError()
        {
            // The relay's own device (slave, registers from 512), then a polled device (master, from 0).
            foreach (var mode in new[] { Rs485Mode.Slave, Rs485Mode.Master })
                using (var form = new Form1())
                {
                    var page = ShowDevicePage(form, mode);
                    var grid = All(page.Content).OfType<DataGridView>().Single();
                    var settings = All(page.Content).OfType<Rs485BaseVariableView>().Single().Presenter;
                    var first = page.Presenter.AddVariable();
                    page.Presenter.AddVariable();
                    // Row 1, the second variable, is selected so the settings edit it.
                    grid.CurrentCell = grid.Rows[1].Cells[0];

                    // In master mode 16 is past register 15; in slave mode first + 2 leaves a gap
                    // after the second variable's default register.
                    settings.Register = mode == Rs485Mode.Master ? 16u : first.Register + 2;
                    Assert.Empty(settings["Register"]);
                    Assert.All(grid.Rows.Cast<DataGridViewRow>(), row => Assert.NotEqual(Color.Red, row.DefaultCellStyle.ForeColor));

                    // Moving onto the first variable's register gives an error.
                    settings.Register = first.Register;
                    Assert.NotEmpty(settings["Register"]);
                }
        }

        [Fact]
        public void TheRelaysLongVariableTakesTwoRegistersSoTheNextVariableAndOneMovedOntoItsSecondDontOverlapIt()
        {
            using (var form = new Form1())
            {
                var page = ShowDevicePage(form, Rs485Mode.Slave);
                var grid = All(page.Content).OfType<DataGridView>().Single();
                var settings = All(page.Content).OfType<Rs485BaseVariableView>().Single().Presenter;
                var first = page.Presenter.AddVariable();
                // A Lng32 variable takes two registers.
                first.Type = VariableType.Lng32;

                var second = page.Presenter.AddVariable();
                // The next variable starts after both of them, at first + 2.
                Assert.Equal(first.Register + 2, second.Register);

                grid.CurrentCell = grid.Rows[1].Cells[0];
                // first + 1 is the long variable's second register, so moving there overlaps it.
                settings.Register = first.Register + 1;
                Assert.NotEmpty(settings["Register"]);
            }
        }

        [Fact]
        public void TheVariablesTypeListOffersTheInterfacesTypesEachOfWhichTheRegisterCheckTakes()
        {
            using (var form = new Form1())
            {
                form.Show();
                var rs485 = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes[18];
                // The relay's own device presenter is used directly, without selecting its node.
                var relay = ((Rs485BaseDeviceView)((TreeNodeEx)rs485.Nodes[0]).ParamsContainer).Presenter;
                var variable = relay.AddVariable();
                var presenter = relay.CreateVariablePresenter(new VariableViewModel(variable, relay));

                // The relay (a slave: no analog outputs) has no float; each type once.
                var types = presenter.GetTypeVariableValues().Keys.ToArray();
                // In exactly this order and each once: Logic and AnalogInput.
                Assert.Equal(new[] { VariableType.Logic, VariableType.AnalogInput }, types);
                for (var index = 0; index < types.Length; index++)
                {
                    // Picking index i in the list sets the variable's type to the i-th key.
                    presenter.TypeVariableSelectedIndex = index;
                    Assert.Equal(types[index], variable.Type);
                    // The register check gives no error for any type offered in the list.
                    Assert.Empty(presenter["Register"]);
                }
            }
        }
    }
}
