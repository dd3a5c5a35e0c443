using System.ComponentModel;
using System.Drawing.Design;
using System.Text;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using InterfaceRs485.Views;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.InterfaceRs485.Views;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammedRelay;
using Jalmenex.Visualization;
using Jalmenex.Visualization.Presenters;
using Moq;
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using static Jalmenex.Tests.ContainersVer2Variables.ParameterVariableLinkTests;

namespace Jalmenex.Tests.Host
{
    /// <summary>
    /// The project's build for the shipped Series200 relay: the screens, the extension modules and the RS-485 master devices
    /// of the device tree reach the device image.
    /// </summary>
    [Collection("Forms")]
    public class ProjectBuildTests
    {
        /// <summary>
        /// Each call builds anew from the current state, so results of two calls compare two
        /// states.
        /// </summary>
        private static byte[] Build(Form1 form) => form.moduleHost.Build(form.BuildNetworks());

        /// <summary>
        /// This scans every start position. An empty part always matches, a part one byte longer
        /// than the image gives false, and a longer one makes Range's count negative, so it throws.
        /// </summary>
        private static bool Holds(byte[] image, byte[] part)
            => Enumerable.Range(0, image.Length - part.Length + 1).Any(i => image.Skip(i).Take(part.Length).SequenceEqual(part));

        /// <summary>
        /// A screen of the screens manager holding the library's element at that place (the first is a label, the fifth a
        /// number input).
        /// </summary>
        private static ControlElement AddScreenWithElement(Form1 form, int element = 0)
        {
            var module = (VisualizationAdapter)form.moduleHost.Visualization;
            Find<ScreensManagerView>(form).Toolbar.Commands[1].PerformClick();
            var screen = module.GetTreeNodeDescriptions().GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().Last();
            screen.GetDefaultCommand().Execute(() => new ITreeNodeDescription[] { screen });
            // element indexes the library's masters. A clone of the master's first node is added,
            // so the library keeps its own.
            var master = (NMaster)Find<NLibraryView>(form.moduleHost.LibraryBrowser).Document.Nodes[element];
            screen.ScreenDevice.ScreenDocument.ActiveLayer.AddChild((NModel)((NModel)master.Nodes[0]).Clone());
            return screen.ScreenDevice.ScreenDocument.GetControlElements().Last();
        }

        /// <summary>
        /// The RS-485 interface switched to master with one polled device, its node selected.
        /// </summary>
        private static TreeNodeEx AddPolledDevice(Form1 form, out TreeNodeEx rs485)
        {
            // The interface is found by its view type, not by position.
            rs485 = ((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes.OfType<TreeNodeEx>().Single(node => node.ParamsContainer?.Content is Interface485View);
            ((Interface485View)rs485.ParamsContainer.Content).Mode = Rs485Mode.Master;
            // In master mode the first context command adds one polled device, and Single asserts
            // exactly one.
            rs485.ContextCommands[0].PerformClick();
            var device = rs485.Nodes.OfType<TreeNodeEx>().Single();
            form.deviceTree.SelectedNode = device;
            return device;
        }

        [Fact]
        public void ScreensWithElementsChangeTheImage()
        {
            using (var form = new Form1())
            {
                form.Show();
                var empty = Build(form);
                AddScreenWithElement(form).GetProperty("Text").Value = "Pump";

                var image = Build(form);
                Assert.True(image.Length > empty.Length);
                Assert.True(Holds(image, Encoding.GetEncoding(1251).GetBytes("Pump")));
            }
        }

        [Fact]
        public void AnExtensionModuleChangesTheImage()
        {
            using (var form = new Form1())
            {
                form.Show();
                var without = Build(form);
                ((TreeNodeEx)form.deviceTree.Nodes[0]).ContextCommands[0].PerformClick();

                // The module's record carries its hardware code (M24D16: 100500).
                var image = Build(form);
                // Checking the baseline first shows the code comes from the added module.
                Assert.False(Holds(without, Encoding.ASCII.GetBytes("100500")));
                Assert.True(Holds(image, Encoding.ASCII.GetBytes("100500")));
            }
        }

        [Fact]
        public void AMasterDeviceAndTheRequestOfItsUsedVariableChangeTheImage()
        {
            using (var form = new Form1())
            {
                form.Show();
                var label = AddScreenWithElement(form);
                var rs485 = ((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes.OfType<TreeNodeEx>().Single(node => node.ParamsContainer?.Content is Interface485View);
                ((Interface485View)rs485.ParamsContainer.Content).Mode = Rs485Mode.Master;
                var master = Build(form);

                rs485.ContextCommands[0].PerformClick();
                var device = rs485.Nodes.OfType<TreeNodeEx>().Single();
                form.deviceTree.SelectedNode = device;
                var withDevice = Build(form);
                var name = ((Jalmenex.ProgrammableRelay.IModbusDeviceInfo)device.ParamsContainer.GetModelInfo()).Name;
                // The image holds the name padded or cut to 16 characters: "Dev" is stored as
                // "Dev" followed by 13 spaces.
                Assert.True(Holds(withDevice, Encoding.GetEncoding(1251).GetBytes(name.PadRight(16).Substring(0, 16))));
                Assert.NotEqual(master, withDevice);

                // A variable no screen or chain uses gets no request; the one the label shows does.
                var variable = ((Rs485BaseDeviceView)device.ParamsContainer).Presenter.AddVariable();
                variable.Type = VariableType.Boolean;
                // An unused variable leaves the image byte for byte equal.
                Assert.Equal(withDevice, Build(form));
                label.GetProperty("IsVisible").Value = form.moduleHost.GetVariableDescriptor(variable.VariableId);
                Assert.True(Build(form).Length > withDevice.Length);

                // A label's visibility bound to a real variable is a build error.
                variable.Type = VariableType.Float;
                // Once the bound variable is Float, Build throws instead of producing an image.
                Assert.Throws<Jalmenex.ProgrammableRelay.Exceptions.InvalidReferenceException>(() => Build(form));
            }
        }

        [Fact]
        public void APolledDevicesStatusAndEnablePollingVariablesPickedThroughTheirPickersBuildIntoTheImage()
        {
            using (var form = new Form1())
            {
                form.Show();
                var presenter = ((Rs485BaseDeviceView)AddPolledDevice(form, out _).ParamsContainer).Presenter;
                presenter.AddVariable();
                var logic = presenter.AddVariable();
                logic.Type = VariableType.Logic;
                var unpicked = Build(form);

                // Each «...» offers the type its build checks (the connection state and the switch are Logic).
                var offered = new System.Action[] { presenter.SelectStatusVariable, presenter.SelectPollingVariable }
                    .Select(pick => ChooseVariable(pick, names => names.First())).ToList();
                Assert.NotEqual(unpicked, Build(form));
                Assert.All(offered, names => Assert.Equal(new[] { logic.Name }, names));
            }
        }

        [Fact]
        public void AVariableThatAScreenElementUsesStaysWhenDeletedAndTheHostSaysWhereItIsUsed()
        {
            using (var form = new Form1())
            {
                form.Show();
                var label = AddScreenWithElement(form);
                var device = AddPolledDevice(form, out var rs485);
                var presenter = ((Rs485BaseDeviceView)device.ParamsContainer).Presenter;
                var variable = presenter.AddVariable();
                variable.Type = VariableType.Boolean;
                var descriptor = form.moduleHost.GetVariableDescriptor(variable.VariableId);
                var visible = label.GetProperty("IsVisible");
                visible.Value = descriptor;
                var bound = Build(form);

                // The element's reference prevents deletion: the device's page shows the host's answer, and nothing is lost.
                string message = null;
                // The timer is not stopped on the first box, so it closes every modal box raised
                // in this block. message is reset before each step so a stale text cannot pass an
                // assert.
                using (var timer = new Timer { Interval = 50 })
                {
                    timer.Tick += delegate
                    {
                        var box = Application.OpenForms.Cast<Form>().FirstOrDefault(open => open.Modal);
                        if (box == null)
                            return;
                        message = Find<Label>(box).Text;
                        box.Close();
                    };
                    timer.Start();
                    Assert.False(presenter.RemoveVariable(variable));
                    Assert.Contains(variable.Name, message);
                    Assert.Contains(variable, ((Jalmenex.InterfaceRs485.Models.BaseRs485DeviceModel)device.ParamsContainer.GetModelInfo()).GetDeviceVariables());
                    Assert.Same(descriptor, visible.Value);
                    // A refused removal leaves the image unchanged.
                    Assert.Equal(bound, Build(form));

                    // So does the removal of its device from the device's context menu.
                    message = null;
                    device.ContextCommands[1].PerformClick();
                    Assert.Contains(variable.Name, message);
                    Assert.Same(device, rs485.Nodes.OfType<TreeNodeEx>().Single());

                    // Unbound, the element holds it no more.
                    visible.Value = visible.DefaultValue;
                    message = null;
                    Assert.True(presenter.RemoveVariable(variable));
                    Assert.Null(message);

                    // A device removed takes its variables out of the program.
                    var other = presenter.AddVariable();
                    device.ContextCommands[1].PerformClick();
                    Assert.Null(message);
                    Assert.Empty(rs485.Nodes);
                    // A removed device's variables lose their descriptors.
                    Assert.Null(form.moduleHost.GetVariableDescriptor(other.VariableId));
                }
                Assert.Null(form.moduleHost.GetVariableDescriptor(variable.VariableId));
            }
        }

        [Fact]
        public void ANumberInputBoundThroughItsRowToAPolledDevicesVariableChangesTheImageByTheVariablesRequest()
        {
            using (var form = new Form1())
            {
                form.Show();
                var input = AddScreenWithElement(form, 4);
                var device = AddPolledDevice(form, out var rs485);
                var variable = ((Rs485BaseDeviceView)device.ParamsContainer).Presenter.AddVariable();
                variable.Type = VariableType.AnalogOutput;
                var unused = Build(form);

                // The Variable row's drop-down, as the grid opens it: «variable», then «...» offers the host's integer
                // variables.
                List<string> offered = null;
                // DropDownControl receives the editor's control. The callback hosts it in a shown
                // form so its radio button and button work, then takes the single variable
                // offered.
                var dropDown = new Mock<IWindowsFormsEditorService>();
                dropDown.Setup(service => service.DropDownControl(It.IsAny<Control>())).Callback<Control>(control =>
                {
                    using (var holder = new Form())
                    {
                        holder.Controls.Add(control);
                        holder.Show();
                        ((RadioButton)control.Controls["radioButton_Variable"]).Checked = true;
                        offered = ChooseVariable(((Button)control.Controls["button_Variable"]).PerformClick, names => names.Single());
                    }
                });
                var row = TypeDescriptor.GetProperties(input)["Variable"];
                var context = Mock.Of<ITypeDescriptorContext>(item => item.Instance == input && item.PropertyDescriptor == row);
                var provider = Mock.Of<IServiceProvider>(item => item.GetService(typeof(IWindowsFormsEditorService)) == dropDown.Object);
                // EditValue returns the chosen value, and setting it through the descriptor binds
                // the input as the grid would.
                row.SetValue(input, ((UITypeEditor)row.GetEditor(typeof(UITypeEditor))).EditValue(context, provider, row.GetValue(input)));

                Assert.Equal(new[] { variable.Name }, offered);
                // The binding registers the variable as used, which is what gives it a request in
                // the build.
                Assert.True(form.moduleHost.IsUsed(variable.VariableId));
                Assert.True(Build(form).Length > unused.Length);
            }
        }

        [Fact]
        public void TheSlaveRelaysVariableThatAScreenUsesBuildsInItsNetworkArea()
        {
            using (var form = new Form1())
            {
                form.Show();
                var label = AddScreenWithElement(form);
                var rs485 = ((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes.OfType<TreeNodeEx>().Single(node => node.ParamsContainer?.Content is Interface485View);
                // In slave mode the interface's only device is the relay itself.
                var device = rs485.Nodes.OfType<TreeNodeEx>().Single();
                form.deviceTree.SelectedNode = device;
                var variable = ((Rs485BaseDeviceView)device.ParamsContainer).Presenter.AddVariable();
                variable.Type = VariableType.Boolean;
                var unused = Build(form);

                label.GetProperty("IsVisible").Value = form.moduleHost.GetVariableDescriptor(variable.VariableId);
                Assert.NotEqual(unused, Build(form));
            }
        }
    }
}
