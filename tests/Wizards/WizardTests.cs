/*
 * These tests drive the host form's wizards end to end. Each test shows a Form1, runs a tree
 * node's last context command through RunWizard, works the wizard pages from the drive callback
 * and then checks the device tree. RunWizard polls the open forms on a timer, so the callback runs
 * from the message loop once a WizardForm is open. Page2 is also tested alone.
 */
using System.Windows.Forms;
using Jalmenex.DeviceModules.Models;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ModusSeries;
using Jalmenex.ProgrammedRelay;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.Tests.Wizards
{
    /// <summary>
    /// Every test in the "Forms" collection runs one at a time, so no other test's forms show up in
    /// Application.OpenForms.
    /// </summary>
    [Collection("Forms")]
    public class WizardTests
    {
        /// <summary>
        /// Runs the node's context command and, once the host's wizard is open, drives it.
        /// </summary>
        internal static void RunWizard(NCommand command, Action<WizardForm> drive)
        {
            // This polls every 50 ms until a WizardForm is open.
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                var wizard = Application.OpenForms.OfType<WizardForm>().FirstOrDefault();
                if (wizard == null)
                    return;
                // The timer stops before drive runs, so a later tick cannot start drive a second
                // time while it pumps messages.
                timer.Stop();
                try
                {
                    drive(wizard);
                }
                finally
                {
                    // If drive throws or leaves the wizard open, the wizard is still closed, so it
                    // does not stay open after the test.
                    if (wizard.Visible)
                        wizard.Close();
                }
            };
            timer.Start();
            command.PerformClick();
            // The timer is disposed only after the command returns. If no wizard ever opened,
            // drive never ran and the assertions see the initial values.
            timer.Dispose();
        }

        [Fact]
        public void TheModulesPickedUpToTheDevicesMaximumReachTheHostAsModules()
        {
            using (var form = new Form1())
            {
                form.Show();
                var device = (TreeNodeEx)form.deviceTree.Nodes[0];
                int nodes = device.Nodes.Count, picked = 0;
                List<string> parametersPage = null;
                RunWizard(device.ContextCommands.Last(), wizard =>
                {
                    var page1 = (Page1)wizard.Pages[0];
                    page1.listModule.Rows[0].Selected = true;
                    // The same row is added three times, but only two are accepted.
                    for (int i = 0; i < 3; i++)
                        page1.buttonAdd.PerformClick();
                    picked = page1.listSelectedModule.Rows.Count;
                    wizard.nextButton.PerformClick();
                    var page2 = (Page2)wizard.Pages[1];
                    // Each row becomes its first two cells joined by a space, e.g. "1 М24D16".
                    parametersPage = page2.listSelectedModule.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[0].Value + " " + row.Cells[1].Value).ToList();
                    wizard.finishButton.PerformClick();
                });

                // The description allows two modules: the third add is refused.
                Assert.Equal(2, picked);
                Assert.Equal(new[] { "1 М24D16", "2 М24D16" }, parametersPage);
                // The node count taken before the wizard ran lets Skip(nodes) pick out just the
                // appended nodes.
                Assert.Equal(nodes + 2, device.Nodes.Count);
                Assert.All(device.Nodes.Cast<TreeNode>().Skip(nodes).Cast<TreeNodeEx>(), node => Assert.IsType<M24D16Model>(node.ParamsContainer.GetModelInfo()));
            }
        }

        [Fact]
        public void ASelectedRowWithoutAModuleShowsThatThereAreNoParameters()
        {
            using (var form = new Form())
            {
                // The first page hands on null for a row whose tag is no module.
                var page = new Page2 { Tag = new List<Jalmenex.General.IModuleDescription> { null } };
                form.Controls.Add(page);
                form.Show();
                // This fills the grid from Tag, one row per entry, so the single null gives one
                // row.
                page.OnSteppedFromPrevious();
                // Clearing first makes the selection of row 0 a real change.
                page.listSelectedModule.ClearSelection();
                page.listSelectedModule.Rows[0].Selected = true;

                Assert.True(page.Controls.Find("labelNotParameters", true).Single().Visible);
            }
        }

        [Fact]
        public void TheOutputElementTypeChosenOnThePageReachesTheOutputs()
        {
            using (var form = new Form1())
            {
                form.Show();
                var device = (TreeNodeEx)form.deviceTree.Nodes[0];
                var q3 = device.Nodes.OfType<TreeNodeEx>().Single(node => node.Text == "Q3");
                RunWizard(q3.ContextCommands.Last(), wizard =>
                {
                    var combos = ((Control)wizard.Pages[0]).Controls[0].Controls.OfType<NComboBox>().ToList();
                    Assert.Equal(8, combos.Count);
                    // Setting the third combo to index 2 turns Q3 into "Q3 (AnalogueCurrent)".
                    combos[2].SelectedIndex = 2;
                    wizard.finishButton.PerformClick();
                });

                Assert.Equal("Q3 (AnalogueCurrent)", q3.Text);
                // Q1 keeps Discret because its combo was not changed.
                Assert.Equal("Q1 (Discret)", device.Nodes.OfType<TreeNodeEx>().Single(node => node.Text.StartsWith("Q1")).Text);
            }
        }
    }
}
