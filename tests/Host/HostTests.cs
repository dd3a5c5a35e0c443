using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using ParameterViewModel = Jalmenex.ContainersVer2Module.Infrastructure.Adapters.ParameterViewModel;
using Jalmenex.ContainersVer2Module.Infrastructure.Details.Views;
using Jalmenex.DeviceModules;
using Jalmenex.DeviceModules.Models;
using Jalmenex.DeviceModules.Views;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InputOutputModule.Models;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.InterfaceRs485.Views;
using Jalmenex.ProgrammedRelay;
using Jalmenex.SymbolScreen.Enums;
using Jalmenex.SymbolScreen.Models;
using Jalmenex.SymbolScreen.Views;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.Tests.Host
{
    [Collection("Forms")]
    public class HostTests
    {
        [Fact]
        public void StartShowsTheDeviceWithTheScreenAndTheModulesItsDescriptionNames()
        {
            using (var form = new Form1())
            {
                form.Show();
                var device = (TreeNodeEx)form.deviceTree.Nodes[0];
                Assert.Equal("Relay-8", device.Text);
                Assert.Equal(new[] { "М24D16", "М220-16Р", "Модули расширения..." }, device.ContextCommands.Select(command => command.Properties.Text));
                var screen = (TreeNodeEx)device.Nodes[0];
                Assert.IsType<SymbolScreenModel>(screen.ParamsContainer.GetModelInfo());
                var input = (TreeNodeEx)device.Nodes[1];
                Assert.Equal("I1", input.Text);
                Assert.IsType<DiscreteInputModel>(input.ParamsContainer.GetModelInfo());
                // The RS-485 interface the description names, with the relay itself as its device.
                var rs485 = (TreeNodeEx)device.Nodes[18];
                Assert.IsType<InterfaceRs485Model>(rs485.ParamsContainer.GetModelInfo());
                Assert.Single(rs485.Nodes);

                form.deviceTree.SelectedNode = screen;
                Assert.Same(screen.ParamsContainer.Content, form.devicePanel.Controls[0]);
            }
        }

        [Fact]
        public void AVariableOfTheRelayOnItsInterfaceTakesTheFirstRegisterItsOtherVariablesLeaveFree()
        {
            using (var form = new Form1())
            {
                form.Show();
                var rs485 = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes[18];
                var relay = ((Rs485BaseDeviceView)((TreeNodeEx)rs485.Nodes[0]).ParamsContainer).Presenter;
                var first = relay.AddVariable();
                var second = relay.AddVariable();
                Assert.Equal(new uint[] { 0, (uint)first.GetRegisterCount() }, new[] { first.Register, second.Register });
            }
        }

        [Fact]
        public void StartShowsTheInstalledContainersVer2RelayWithItsParameterPasswordAndEthernetPages()
        {
            using (var form = new Form1())
            {
                form.Show();
                var pages = ((TreeNodeEx)form.deviceTree.Nodes[1]).Nodes.OfType<TreeNodeEx>().Select(node => node.ParamsContainer).ToList();
                Assert.Equal(3, pages.Count);
                Assert.Equal("Settings", pages[0].GetTreeNode().Text);
                Assert.IsType<PasswordPresenter>(pages[1]);
                Assert.IsType<EthernetSettingsView>(pages[2]);

                // A value typed in the parameter grid goes through the host and modifies the project.
                ((IEnumerable<ParameterViewModel>)FindGrid((Control)pages[0]).DataSource).First().Value = "42";
                Assert.True(form.IsModified);
            }
        }

        [Fact]
        public void TheContainersVer2RelaysOwnNodeHasNoViewAndShowsNone()
        {
            using (var form = new Form1())
            {
                form.Show();
                var relay = (TreeNodeEx)form.deviceTree.Nodes[1];
                form.deviceTree.SelectedNode = relay.Nodes[0];
                Assert.NotEmpty(form.devicePanel.Controls);

                form.deviceTree.SelectedNode = relay;
                Assert.Empty(form.devicePanel.Controls);
            }
        }

        static DataGridView FindGrid(Control control) =>
            control as DataGridView ?? control.Controls.Cast<Control>().Select(FindGrid).FirstOrDefault(item => item != null);

        [Fact]
        public void AnM24D16AddedInAFreeSlotKeepsTheFilterTimeTypedInItsView()
        {
            using (var form = new Form1())
            {
                form.Show();
                var device = (TreeNodeEx)form.deviceTree.Nodes[0];
                device.ContextCommands[0].PerformClick();
                device.ContextCommands[0].PerformClick();
                device.ContextCommands[1].PerformClick();
                // The description allows two modules; the second M24D16 takes slot 2.
                Assert.Equal(21, device.Nodes.Count);
                var node = (TreeNodeEx)device.Nodes[20];
                var model = (M24D16Model)node.ParamsContainer.GetModelInfo();
                Assert.Equal(2u, model.SlotNumber);

                var box = (TextBox)node.ParamsContainer.Content.Controls.Find("input3Text", true)[0];
                box.Text = "25";
                typeof(Control).GetMethod("OnValidated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { EventArgs.Empty });
                Assert.Equal(new[] { 0, 0, 25, 0, 0, 0, 0, 0 }, model.FilterTimes);

                // The module's toolbar removes it, and its slot is free again.
                ((M24D16View)node.ParamsContainer.Content).ToolBarCommands[0].PerformClick();
                Assert.Equal(20, device.Nodes.Count);
                Assert.Equal(2u, form.moduleHost.GetFreeSlotNumber());
            }
        }

        [Fact]
        public void AFilterTimeIsAtMostThreeDigits()
        {
            var validators = new M24D16Model(1).ValidatorChainProxy.GetModuleValidators();
            var errors = new List<string>();
            var request = new DeviceModuleRequest(DeviceModuleValidatingParameter.TimeFilter);
            Assert.True(validators.IsValid("999", null, request, errors.Add));
            Assert.False(validators.IsValid("1000", null, request, errors.Add));
            Assert.False(validators.IsValid("-5", null, request, errors.Add));
            Assert.Equal(2, errors.Count);
        }

        [Fact]
        public void TheSymbolScreenSettingsBecomeItsLcdParameters()
        {
            using (var form = new Form1())
            {
                form.Show();
                var screen = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes[0];
                var view = (SymbolScreenView)screen.ParamsContainer.Content;
                view.Brightness = 40;
                view.BackLight = BackLight.AlwaysOn;

                var parameters = screen.ParamsContainer.GetModelInfo().GetDeviceParameters(new ParameterFactory()).ToList();
                Assert.Equal(new[] { "LCd.t=5", "LCd.L=40", "LCd.C=50" }, parameters.Select(parameter => parameter.Name + "=" + parameter.Value));

                // A value read back from the device goes to the model and its view.
                parameters[2].Value = "65";
                screen.ParamsContainer.UpdateModelFromParameters(out string error);
                Assert.Equal("", error);
                Assert.Equal(65, view.Contrast);
            }
        }

        private sealed class ParameterFactory : IDeviceParameterFactory
        {
            public IParameter Create(string name, Type type, int index = -1, string description = null, bool readOnly = false)
            {
                return new Parameter { Name = name, TypeParameter = type, Index = index, ReadOnly = readOnly };
            }
        }

        private sealed class Parameter : IParameter
        {
            public event EventHandler ValueChanged;
            public ushort HashCode { get; set; }
            public string Name { get; set; }
            public string Value { get; set; }
            public string DefaultValue { get; set; }
            public Type TypeParameter { get; set; }
            public string Error { get; set; }
            public bool HasIndex { get; set; }
            public int Index { get; set; }
            public bool ReadOnly { get; set; }
            public bool WriteOnly { get; set; }
        }
    }
}
