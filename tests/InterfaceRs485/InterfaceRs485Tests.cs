using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using InterfaceRs485.Views;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.InterfaceRs485;
using Jalmenex.InterfaceRs485.Adapters;
using Jalmenex.InterfaceRs485.Application;
using Jalmenex.InterfaceRs485.Factories;
using Jalmenex.InterfaceRs485.InfrastructureLayer.Adapters;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.InterfaceRs485.Presenters;
using Jalmenex.InterfaceRs485.Views;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Series200;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.Tests.InterfaceRs485
{
    public class InterfaceRs485Tests
    {
        [Fact]
        public void AddDeviceCommandAddsPolledDeviceWhosePageAddsVariable()
        {
            var host = new Host();
            var model = CreateInterface(host, Rs485Mode.Master);
            var presenter = (InterfaceRs485Presenter)new InterfaceRs485PresenterFactory().CreateNodeContainer(model, host);

            // Command 0 adds a polled device.
            presenter.GetContextMenuCommands()[0].PerformClick();

            var device = Assert.IsAssignableFrom<BaseRs485DeviceModel>(Assert.Single(model.GetModelChildren()));
            Assert.Equal(Rs485Mode.Master, device.Mode);
            var devicePage = (Rs485BaseDeviceView)((TreeNodeEx)presenter.GetTreeNode().Nodes[0]).ParamsContainer;
            var variable = devicePage.Presenter.AddVariable();
            Assert.Same(variable, Assert.Single(device.GetDeviceVariables()));
            // The first variable's default name ends in "1".
            Assert.Equal(Jalmenex.ExternalInterfaces.Properties.Resources.VariableDefaultName + "1", variable.Name);
        }

        [Fact]
        public void APolledDevicesLongVariableTakesTheRegisterCountItsPageOffers()
        {
            var host = new Host();
            var devicePresenter = new Rs485DevicePresenter(CreateDevice(host), host);
            var variable = devicePresenter.AddVariable();
            var presenter = devicePresenter.CreateVariablePresenter(new VariableViewModel(variable, devicePresenter));

            Assert.True(presenter.IsRegisterCountVisibled);
            // Index 0 gives one register, which makes the variable's real type Int.
            presenter.RegisterCountSelectedIndex = 0;

            Assert.Equal(1, variable.GetRegisterCount());
            Assert.Equal(VariableType.Int, variable.GetRealVariableType());
        }

        [Fact]
        public void ModuleNamedInTheDescriptionShowsItsInterfaceWithTheRelayAsDevice()
        {
            var host = new Host();
            // The factory is named by an assembly-qualified type string, so renaming the type or
            // assembly breaks this test without a compile error.
            var module = new Rs485InterfaceModuleFactory().CreateInterfaceModule(new Rs485InterfaceDescription
                { ModelFactory = "Jalmenex.InterfaceRs485.Factories.InterfaceRs485ModelFactory, Jalmenex.InterfaceRs485" }, host);

            // The slot given here becomes the model's SlotNumber, checked below.
            var model = ((IModelFactory)module).CreateModel(new Jalmenex.ExternalInterfaces.BoundaryObjects.DeviceInfo(1));
            var page = module.CreateNodeContainer(model);

            Assert.IsType<InterfaceRs485Model>(model);
            Assert.Equal(1, ((BaseInterfaceRs485Model)model).SlotNumber);
            // The interface comes with exactly one child: the relay as device.
            Assert.Single(model.GetModelChildren());
            Assert.Single(page.GetTreeNode().Nodes);
        }

        [Fact]
        public void RegisterOverlappingAnotherVariableIsRejected()
        {
            var host = new Host();
            var devicePresenter = new Rs485DevicePresenter(CreateDevice(host), host);
            var first = devicePresenter.AddVariable();
            var second = devicePresenter.AddVariable();
            var viewModel = new VariableViewModel(second, devicePresenter);

            // The view model rejects a register already in use: the model keeps its own register
            // and the error text is not null.
            viewModel.Register = first.Register;

            Assert.NotEqual(first.Register, second.Register);
            Assert.NotNull(viewModel["Register"]);

            // None of these variables writes. The first one on the register reads input registers, so it doesn't clash
            // with a holding one; a later one there that reads holding registers still rejects it.
            var third = devicePresenter.AddVariable();
            var onFirst = devicePresenter.AddVariable();
            // Set on the model directly, which bypasses the view model's check.
            third.Register = first.Register;
            first.ReadFunction = Rs485ReadFunction.ReadInputRegisters;
            var onFirstViewModel = new VariableViewModel(onFirst, devicePresenter);

            onFirstViewModel.Register = first.Register;

            // Rejected because `third` still reads holding registers on that register.
            Assert.NotNull(onFirstViewModel["Register"]);
        }

        [Fact]
        public void DeviceAddressOutOfRangeIsRejected()
        {
            var host = new Host();
            var device = CreateDevice(host);
            var devicePresenter = new Rs485DevicePresenter(device, host);
            var address = device.Address;

            // An out-of-range address is refused without being written to the model.
            devicePresenter.Address = "300";

            Assert.NotEmpty(devicePresenter["Address"]);
            Assert.Equal(address, device.Address);
        }

        [Fact]
        public void DeviceSavedAsTemplateIsAddedBackFromTheTemplate()
        {
            var host = new Host();
            var device = CreateDevice(host);
            var devicePresenter = new Rs485DevicePresenter(device, host);
            devicePresenter.AddVariable();
            devicePresenter.AddVariable().Comment = "second";
            var file = new TemplateFile();

            // One object is passed as both dialog and writer, so the written bytes stay in memory
            // for the read that follows.
            devicePresenter.OnSaveAsTemplateCommand(file, file);

            var target = CreateInterface(host, Rs485Mode.Master);
            var presenter = new InterfaceRs485Presenter(target, new Rs485DevicePresenterFactory(),
                new Interface485View(host.GetDeviceDescription()), host, file, file);
            // Command 1 adds a device from a template.
            presenter.GetContextMenuCommands()[1].PerformClick();

            var added = (BaseRs485DeviceModel)Assert.Single(target.GetModelChildren());
            Assert.Equal(Rs485Mode.Master, added.Mode);
            // Names, registers and comments must match in order.
            Assert.Equal(device.GetDeviceVariables().Select(v => (v.Name, v.Register, v.Comment)),
                added.GetDeviceVariables().Select(v => (v.Name, v.Register, v.Comment)));
        }

        [Fact]
        public void ReplicatedVariablesGetNumberedNamesWithTheDevicePrefixAndNextRegisters()
        {
            var host = new Host();
            var device = CreateDevice(host);
            var devicePresenter = new Rs485DevicePresenter(device, host);
            var source = devicePresenter.AddVariable();
            // The prefix is set after the source was added, so the source keeps its name.
            device.VariableNamesPrefix = "D_";

            new ReplicateVariableService(host, devicePresenter.ValidatorChainProxy, new VariableNameFormatter())
                .Replicate(source, device, "D_Temp", 3, 2, 1);

            Assert.Equal(new[] { ("D_Temp3", source.Register + 1), ("D_Temp4", source.Register + 2) },
                device.GetDeviceVariables().Skip(1).Select(v => (v.Name, v.Register)));
        }

        [Fact]
        public void ReplicatingTheLastRegistersVariableMakesTheCopiesThatFitAndStops()
        {
            var host = new Host();
            var device = CreateDevice(host);
            var devicePresenter = new Rs485DevicePresenter(device, host);
            var source = devicePresenter.AddVariable();
            // 65534: only 65535 remains, so of the three copies asked for, one fits.
            source.Register = ushort.MaxValue - 1;

            // Runs on another thread with a 20 s limit, so a replication that never stops fails
            // the test instead of hanging the run.
            var replicate = Task.Run(() => new ReplicateVariableService(host, devicePresenter.ValidatorChainProxy, new VariableNameFormatter())
                .Replicate(source, device, "Temp", 1, 3, 1));

            Assert.True(replicate.Wait(TimeSpan.FromSeconds(20)));
            Assert.Equal(new[] { ("Temp1", (uint)ushort.MaxValue) }, device.GetDeviceVariables().Skip(1).Select(v => (v.Name, v.Register)));
        }

        private static BaseInterfaceRs485Model CreateInterface(Host host, Rs485Mode mode)
        {
            var model = ((IInterfaceRs485ModelFactory)new InterfaceRs485ModelFactory()).CreateInterfaceRs485Model(0, host, new InterfaceRs485PresenterFactory());
            model.Mode = mode;
            return model;
        }

        /// <summary>
        /// A polled device of a master interface: its register range needs no device description.
        /// </summary>
        private static BaseRs485DeviceModel CreateDevice(Host host)
        {
            var model = CreateInterface(host, Rs485Mode.Master);
            var device = model.CreateDeviceModel("Device", new Rs485DevicePresenterFactory());
            // Adding through the host puts the device into its interface's child list, which later
            // assertions read.
            host.AddDeviceInfo(device);
            return device;
        }

        /// <summary>
        /// The template file the save dialog names and the open dialog reads back.
        /// </summary>
        private sealed class TemplateFile : IShowSaveFileDialog, IWriteDataToFileService, IShowOpenFileDialog, IReadDeviceTemplateFromFileService
        {
            private byte[] _data;

            /// <summary>
            /// The save and open dialogs both answer with the same fixed file name.
            /// </summary>
            public string Show(string filter, string dialogBoxTitle) => "device.dvtpe";

            public Task Write(IEnumerable<byte> data, string fileName)
            {
                _data = data.ToArray();
                return Task.CompletedTask;
            }

            public string[] Show(string initialDirectoryPath, string filter, string dialogBoxTitle) => new[] { "device.dvtpe" };

            /// <summary>
            /// Returns the last bytes written; they are null if Read comes before any Write.
            /// </summary>
            public Task<IEnumerable<byte[]>> Read(string[] fileNames) => Task.FromResult<IEnumerable<byte[]>>(new[] { _data });
        }

        /// <summary>
        /// The program's side of an interface module: it keeps the device lists and hands out the
        /// next register.
        /// </summary>
        private sealed class Host : IModuleInterfaceHost, IVariableCollectionController
        {
            private readonly DeviceDescription _description = new DeviceDescription { Architecture = new Architecture(), SlotCount = 2 };

            public DeviceDescription GetDeviceDescription() => _description;
            /// <summary>
            /// Throws, so any message box shown during a test fails it with the message text
            /// instead of waiting on a dialog.
            /// </summary>
            public DialogResult ShowMessage(string text, MessageBoxButtons buttons, Image image) => throw new InvalidOperationException(text);
            public NCommand[] GetContextCommands(TreeNodeEx ownerNode) => new NCommand[0];
            uint IModuleHost.GetFreeSlotNumber() => 0;
            public Result<uint> GetFreeSlotNumber() => Result<uint>.Success(0);
            public NTreeNode GetSelectedTreeNode() => null;
            public void OnSlotNumberSwaped(INodeContainer sender, int oldNumber, int newNumber) { }
            public NetworkVariableFunctionManager GetVariableFunctionManager() => new NetworkVariableFunctionManager(new[] { Rs485ReadFunction.OxO3 }, new[] { Rs485WriteFunction.OxO6 });
            public bool SelectVariableDescriptor(VariableType variableType, ref IVariableDescriptor variableDescriptor) => false;
            public IVariableDescriptor SelectVariableDescriptor(IEnumerable<VariableType> variableTypes, IVariableDescriptor variableDescriptor = null) => null;
            public object GetInterfaceDefaultSettings() => null;
            public void SetInterfaceDefaultSettings(object data) { }
            public IVariableCollectionController GetVariableCollectionController() => this;
            public Managers.CommandManager GetCommandManager() => null;
            public string GetInitialNetDeviceLocalDirectory() => string.Empty;
            public Task<IEnumerable<string>> RunDeviceTemplateConverter(IEnumerable<string> fileNames) => Task.FromResult(fileNames);

            public bool GetFreeModbusAddress(IRs485DeviceInfo device, VariableType variableType, IEnumerable<StorageDescription> storages, out uint register, out uint bit)
            {
                // One past the highest register in use, or 1 for an empty device; for example,
                // registers 1 and 5 give 6. In uint arithmetic a register of 65535 gives 65536.
                // Type and storages are ignored.
                register = device.GetDeviceVariables().Select(v => v.Register + 1).DefaultIfEmpty(1u).Max();
                bit = 0;
                return true;
            }

            public IVariableDescriptor AddVariableDescriptorFromModel(IModbusDevice deviceInfo, IModbusDeviceVariable variableModel)
            {
                // Adds the variable straight to the device and returns no descriptor.
                deviceInfo.AddVariableModel(variableModel);
                return null;
            }

            public Result<bool> RemoveVariable(IRs485VariableInfo variableModel)
            {
                // Removes the variable from its own device; this always reports success.
                variableModel.DeviceModelInfo.RemoveVariableModel(variableModel);
                return Result<bool>.Success(true);
            }

            /// <summary>
            /// Requires ParentModelInfo to be set, since the device is added to its parent's
            /// children.
            /// </summary>
            public void AddDeviceInfo(IModelInfo deviceModel) => deviceModel.ParentModelInfo.GetModelChildren().Add(deviceModel);
            public void RemoveDeviceInfo(IRs485DeviceInfo deviceInfo) => ((IModelInfo)deviceInfo).ParentModelInfo.GetModelChildren().Remove((IModelInfo)deviceInfo);
            public void AddInterfaceInfo(IModelInfo interfaceModel) { }
            public void RemoveInterfaceInfo(IModelInfo interfaceModel) { }
            /// <summary>
            /// Every type change is allowed.
            /// </summary>
            public bool CanChangeTypeVariable(Guid variableId, VariableType newType) => true;
            public IEnumerable<IModelInfo> GetDeviceSettingModels() => Enumerable.Empty<IModelInfo>();
        }
    }
}
