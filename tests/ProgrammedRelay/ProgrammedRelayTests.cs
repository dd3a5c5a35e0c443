/*
 * Drives the relay editor's main form through its chain editor, its file save and open, and its
 * serial port dialog. The tests check that edited condition rows become a network and an input
 * list. They check that saved chains and input names come back from a file, and that a file the
 * chain reader refuses leaves the chains and names as they were. Each form test creates, shows and
 * disposes its own Form1 in a using block, and the temporary files are deleted after the form is
 * gone.
 */
using System.ComponentModel;
using System.IO;
using System.IO.Ports;
using System.Windows.Forms;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammedRelay;

namespace Jalmenex.Tests.ProgrammedRelay
{
    // Program.MainForm is Application.OpenForms[0]: forms of these tests must not open side by side.
    [Collection("Forms")]
    public class ProgrammedRelayTests
    {
        /// <summary>
        /// Flattens a network into one string so that two networks compare with a single
        /// Assert.Equal. The string holds the name, then each condition's inverse flag, source
        /// storage type, index and connection, then each action's type, destination and
        /// comma-joined parameters. The network in SavedChainsOpenBackUnchanged gives "B: True
        /// Temporal 3 Or; False Output 1 None =&gt; Pulse Output 4 500,1500; Reset Temporal 2 0,0".
        /// </summary>
        private static string Text(Network network)
        {
            return network.Name + ": " + string.Join("; ", network.Conditions.Select(c => $"{c.Inverse} {c.Source.StorageType} {c.Source.Index} {c.ConnectionType}"))
                + " => " + string.Join("; ", network.Actions.Select(a => $"{a.ActionType} {a.Destination.StorageType} {a.Destination.Index} {string.Join(",", a.Parameters)}"));
        }

        [Fact]
        public void RowsEditedInTheChainBuildTheNetworkAndTheListOfInputs()
        {
            using (var form = new Form1())
            {
                // Showing the form creates its controls and puts it in Application.OpenForms
                // before the chain is edited.
                form.Show();
                LogicForm chain = form.AddLogic("A");
                // Controls[1] of the common panel is cast to LogicPanelIF, so this test depends on
                // the order in which the chain form adds its panels.
                var panel = (LogicPanelIF)chain.flowCommonPanel.Controls[1];
                // AddRow gives a second row, and Find(..., true)[1] picks that row's boxes, index
                // 0 being the first row. Type index 1 and Contact index 2 make the second
                // condition Output 2, while the first row keeps Input 0.
                panel.AddRow();
                ((ComboBox)panel.flowPanel.Controls.Find("Type", true)[1]).SelectedIndex = 1;
                ((ComboBox)panel.flowPanel.Controls.Find("Contact", true)[1]).SelectedIndex = 2;

                // Conditions come out in row order. Every row except the last is joined to the
                // next with And, and the last row gets None because nothing follows it.
                Network network = chain.BuildNetwork(true);
                Assert.Equal(new[] { StorageType.Input, StorageType.Output }, network.Conditions.Select(c => c.Source.StorageType).ToArray());
                Assert.Equal(new[] { 0, 2 }, network.Conditions.Select(c => c.Source.Index).ToArray());
                Assert.Equal(new[] { ConnectionType.And, ConnectionType.None }, network.Conditions.Select(c => c.ConnectionType).ToArray());
                // The input text joins one name per condition with ", ": F1 for the first row and
                // r3 for the second.
                Assert.Equal("F1, r3", chain.PtrLogic.Input);

                // The minus button of the first row deletes it.
                panel.OnDeleteRow(panel.flowPanel.Controls.Find("-", true)[0], EventArgs.Empty);
                // Deleting the first row drops its name from the input text. The remaining row is
                // now last, so its connection becomes None.
                Assert.Equal("r3", chain.PtrLogic.Input);
                Assert.Equal(ConnectionType.None, chain.BuildNetwork(true).Conditions.Single().ConnectionType);
            }
        }

        [Fact]
        public void SavedChainsOpenBackUnchanged()
        {
            // Every condition and action differs in storage type, index, flag or parameters, so
            // any field that is lost or swapped on the round trip changes the Text string.
            var network = new Network { Name = "B", IsVisible = true };
            network.AddCondition(StorageType.Temporal, 3, true, ConnectionType.Or);
            network.AddCondition(StorageType.Output, 1, false, ConnectionType.None);
            network.AddAction(StorageType.Output, 4, ActionType.Pulse, new[] { 500, 1500 });
            network.AddAction(StorageType.Temporal, 2, ActionType.Reset, new[] { 0, 0 });
            string file = Path.GetTempFileName();
            using (var form = new Form1())
            {
                form.Show();
                // LoadNetwork fills the new chain's editor, and BuildNetworks later rebuilds the
                // network from that editor.
                form.AddLogic("B").LoadNetwork(network);
                form.bindingInput[0].Name = "Pump";
                form.Save(file);
                // Clearing the name after the save shows that Open, and not the earlier
                // assignment, puts "Pump" back.
                form.bindingInput[0].Name = null;
                form.Open(file);

                // Single also checks that Open replaced the chain already on the form rather than
                // adding a second one.
                Assert.Equal(Text(network), Text(form.BuildNetworks().Single()));
                Assert.Equal("Pump", form.bindingInput[0].Name);
            }
            File.Delete(file);
        }

        /// <summary>
        /// The file name box of the open file dialog (the editable combo box), or null in another dialog.
        /// </summary>
        static ComboBox FileNameBox(Control control) =>
            control as ComboBox is { DropDownStyle: ComboBoxStyle.DropDown } box ? box : control.Controls.Cast<Control>().Select(FileNameBox).FirstOrDefault(item => item != null);

        [Fact]
        public void AFileThatIsNotAChainFileLeavesTheChainsAsTheyWere()
        {
            string file = Path.GetTempFileName();
            // Plain text that the chain reader cannot take as a saved chain file.
            File.WriteAllText(file, "not a chain file");
            using (var form = new Form1())
            {
                form.Show();
                form.AddLogic("A");
                form.bindingInput[0].Name = "Pump";

                // «Открыть»: the file dialog takes the file, and the error comes in a message box, as «Программировать» shows its own.
                string message = null, typed = null;
                // The file dialog and the message box are modal and keep PerformClick below from
                // returning. A WinForms timer is used because its Tick runs on the UI thread
                // inside their modal loops, so it can drive them from outside.
                var timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    // The last modal form in OpenForms is taken as the one in front. While none is
                    // open yet, the tick simply waits for the next one.
                    var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(open => open.Modal);
                    if (dialog == null)
                        return;
                    // Only the open file dialog has an editable file name box, so any other modal
                    // form is either a note or the error box.
                    var name = FileNameBox(dialog);
                    if (name != null)
                    {
                        // The file's folder first: Mono's dialog goes there, while a file in a start folder that is missing
                        // (its last one, gone since) brings a note on every click. Clicked after this tick, so that a note
                        // the click brings up is closed by the next tick.
                        name.Text = typed = typed == null ? Path.GetDirectoryName(file) : file;
                        // typed is null on the first pass, so the folder is entered first and the
                        // file itself on the next pass the dialog is seen.
                        dialog.BeginInvoke(new MethodInvoker(dialog.AcceptButton.PerformClick));
                        return;
                    }
                    // A modal form titled with the TitleFrame resource is taken as the error box.
                    // A form with any other title is dismissed and the timer keeps running.
                    if (dialog.Text != Jalmenex.ProgrammedRelay.Properties.Resources.TitleFrame)
                    {
                        // Mono's file dialog notes that a folder it starts in (its last one, or the desktop on a new machine) is missing.
                        dialog.Close();
                        return;
                    }
                    // Stopping the timer first keeps later ticks from closing other forms. The
                    // title is kept so the assert can show that the error box appeared.
                    timer.Stop();
                    message = dialog.Text;
                    dialog.Close();
                };
                timer.Start();
                // The toolbar item is found by its text, and PerformClick returns only after the
                // timer has ended both modal loops.
                form.Controls.OfType<ToolStrip>().Single().Items.Cast<ToolStripItem>().Single(item => item.Text == "Открыть").PerformClick();
                timer.Dispose();

                Assert.Equal(Jalmenex.ProgrammedRelay.Properties.Resources.TitleFrame, message);
                // The chain "A" and the name "Pump" are untouched, so a refused file changes no
                // state.
                Assert.Equal("A", form.BuildNetworks().Single().Name);
                Assert.Equal("Pump", form.bindingInput[0].Name);
            }
            File.Delete(file);
        }

        [Fact]
        public void AFileSavedBeforeTheModuleDataOpensItsChains()
        {
            string file = Path.GetTempFileName();
            using (var form = new Form1())
            {
                form.Show();
                // The file as Save wrote it before the device tree's module data followed the screens.
                using (Stream stream = File.Create(file))
                    foreach (object part in new object[] { new List<Network> { new Network { Name = "Old", IsVisible = true } }, form.bindingInput, form.bindingOutput, form.bindingVariable, new byte[0] })
                        new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, part);
                // The file holds five BinaryFormatter objects written back to back: the network
                // list, the three binding lists and an empty byte array. Open still reads the one
                // chain from this layout.
                form.Open(file);
                Assert.Equal("Old", form.BuildNetworks().Single().Name);
            }
            File.Delete(file);
        }

        [Fact]
        public void AFileNamingATypeThatNoChainFileHoldsIsRefusedAndLeavesTheChains()
        {
            string file = Path.GetTempFileName();
            using (var form = new Form1())
            {
                form.Show();
                form.AddLogic("A");
                // The file holds a single serialized System.Version, a type that no chain file
                // holds.
                using (Stream stream = File.Create(file))
                    new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new Version(1, 0));

                // Open lets the SerializationException through, with the refused type's name at
                // the start of its message, and chain "A" stays.
                var refused = Assert.Throws<System.Runtime.Serialization.SerializationException>(() => form.Open(file));
                Assert.StartsWith("System.Version", refused.Message);
                Assert.Equal("A", form.BuildNetworks().Single().Name);
            }
            File.Delete(file);
        }

        [Fact]
        public void PortDialogPutsItsSettingsOntoTheDevice()
        {
            // Each setting is given a distinct value so the assert can tell whether the dialog
            // kept or overwrote it.
            var device = new Device { PortName = "COM3", BaudRate = 19200, DataBits = 7, Parity = Parity.Even, StopBits = StopBits.Two, AddressDevice = 5 };
            using (var dialog = new SettingSerialPort(device))
            {
                dialog.Show();
                // The grid's selected object is the settings object the dialog edits. Only Port is
                // changed, through its property descriptor, as a grid edit would do it.
                object settings = dialog.Controls.OfType<PropertyGrid>().Single().SelectedObject;
                TypeDescriptor.GetProperties(settings)["Port"].SetValue(settings, "COM7");
                // Accepting writes the new port onto the device and leaves the other five values
                // as they were.
                dialog.AcceptButton.PerformClick();
            }
            Assert.Equal(new object[] { "COM7", 19200, 7, Parity.Even, StopBits.Two, 5 },
                new object[] { device.PortName, device.BaudRate, device.DataBits, device.Parity, device.StopBits, device.AddressDevice });
        }

    }
}
