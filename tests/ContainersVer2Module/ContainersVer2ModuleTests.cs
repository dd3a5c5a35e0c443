/*
 * Drives the ContainersVer2 parameter and Ethernet modules against a mocked host that serves the
 * description, link file and container descriptor files from the ContainersVer2 folder beside the
 * test binaries. Store models the module saves go into _stored, and LoadStoreModels hands back
 * whatever list is there at the time of the call, so a second OpenParameters sees values a Commit
 * wrote. _registerShift is added to every start register the host calculates, which lets a test
 * mimic a device-number change. Tests that need other descriptor data write an edited copy of
 * Parameters.tag to a temporary file and point the host at it through UseParametersTag.
 */
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommandProcessor;
using Jalmenex.ContainersVer2Module;
using Jalmenex.ContainersVer2Module.ApplicationLayer;
using Jalmenex.ContainersVer2Module.Entities;
using Jalmenex.ContainersVer2Module.Infrastructure.Adapters;
using Jalmenex.DeviceContainersVer2.Entities;
using Jalmenex.DeviceContainersVer2.ValueObjects;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.BoundaryObjects;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Moq;
using ProgramRelayFbd.Messages.Events.DeviceSettings;

namespace Jalmenex.Tests.ContainersVer2Module
{
    /// <summary>
    /// The shipped ContainersVer2 relay (bin/ContainersVer2) behind a host that names its files, counts start
    /// registers and keeps store models, as the program's host does.
    /// </summary>
    public class ContainersVer2ModuleTests
    {
        /// <summary>
        /// Every file name the host returns is combined with this folder, so the shipped files must
        /// be copied next to the test assembly.
        /// </summary>
        static readonly string Folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ContainersVer2");
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own device id, host
        /// mock, event aggregator and store.
        /// </summary>
        readonly Guid _device = Guid.NewGuid();
        readonly Mock<IParametersContainerModuleHost> _host = new Mock<IParametersContainerModuleHost>();
        readonly EventAggregator _events = new EventAggregator();
        /// <summary>
        /// Not readonly because SaveContainerStoreModels replaces the list with a copy of what the
        /// module saved.
        /// </summary>
        List<IModelInfo> _stored = new List<IModelInfo>();
        /// <summary>
        /// Zero by default, so registers are the description's own; for example, a start register
        /// of 256 with a shift of 16 is reported as 272.
        /// </summary>
        int _registerShift;

        public ContainersVer2ModuleTests()
        {
            // The description is read once here, and the same instance is returned by both
            // GetDeviceDescription overloads.
            DeviceDescription description;
            using (var stream = File.OpenRead(Path.Combine(Folder, "DeviceDescription.xml")))
                description = DeviceDescription.LoadDescription(stream, DeviceDescriptionSerializer.CreateInstance());
            // Throws InvalidCastException if the shipped description is for another device family.
            var family = (ContainersVer2System)description.DeviceFamily;
            _host.Setup(h => h.GetDeviceDescription()).Returns(description);
            _host.Setup(h => h.GetDeviceDescription(_device)).Returns(description);
            _host.Setup(h => h.GetLinkFileName()).Returns(Path.Combine(Folder, family.LinkFileName));
            // An id of -1 asks for every container, and any other id asks only for the matching
            // one; containers without a detail descriptor file are skipped in both cases.
            _host.Setup(h => h.GetSupportedContainerDescriptorFileNames(_device, It.IsAny<int>())).Returns((Guid _, int id) =>
                family.ContainerDescriptions.Where(item => item.DetailDescriptorFileName != null && (id == -1 || item.Id == id)).Select(item => Path.Combine(Folder, item.DetailDescriptorFileName)));
            // The lambda reads _registerShift on each call, so a shift set after the view is open
            // applies to the next recalculation.
            _host.Setup(h => h.CalculateStartModbusRegister(It.IsAny<AutoParamData>(), _device))
                .Returns((AutoParamData data, Guid _) => data.StartModbusRegister + _registerShift);
            _host.Setup(h => h.Update(It.IsAny<object>(), It.IsAny<int>(), _device)).Returns(ValidationResult.SuccessResult);
            // Passed as a lambda so the list current at call time is returned; Returns(_stored)
            // would keep handing out the first, empty list.
            _host.Setup(h => h.LoadStoreModels(_device)).Returns(() => _stored);
            // Builds one stored model named after the container, holding each value's parameter
            // id, property name and value; the other arguments are ignored.
            _host.Setup(h => h.CreateStoreModels(It.IsAny<IEnumerable<DescriptionNodeValueData>>(), It.IsAny<string>(), It.IsAny<IEnumerable<string>>(), _device))
                .Returns((IEnumerable<DescriptionNodeValueData> values, string container, IEnumerable<string> _, Guid _) =>
                    new[] { new DescriptionItemStoredModel(container, values.Select(item => new DescriptionNodeValue(item.ParameterId, item.PropertyName, item.Value))) });
            // ToList copies the models, so later changes to the module's collection do not reach
            // _stored.
            _host.Setup(h => h.SaveContainerStoreModels(It.IsAny<IEnumerable<IModelInfo>>(), _device))
                .Callback((IEnumerable<IModelInfo> models, Guid _) => _stored = models.ToList());
        }

        (INodeContainer Root, IList<IModelInfo> Children) OpenParameters()
        {
            // A new module instance on each call, so a second call reads only what the host stores
            // and nothing cached by the first.
            var module = new ContainerParametersModule(_host.Object, _events);
            var model = module.CreateModel(new DeviceInstanceInfo(0, _device));
            var root = module.CreateNodeContainer(model);
            return (root, model.GetModelChildren());
        }

        /// <summary>
        /// Reads the rows from the first grid found in the view, with the grid's DataSource taken
        /// as a sequence of ParameterViewModel.
        /// </summary>
        static List<ParameterViewModel> Rows(Control view) =>
            ((IEnumerable<ParameterViewModel>)Find<DataGridView>(view).DataSource).ToList();

        /// <summary>
        /// Searches depth-first and returns the control itself if it is a T, otherwise the first
        /// match among its children in order, or null.
        /// </summary>
        static T Find<T>(Control control) where T : Control =>
            control as T ?? control.Controls.Cast<Control>().Select(Find<T>).FirstOrDefault(item => item != null);

        /// <summary>
        /// Writes the shipped Parameters.tag, changed by edit, to a temporary file that the host then names in its place.
        /// </summary>
        string UseParametersTag(Func<string, string> edit)
        {
            // The file is read and written with code page 1251, so its text survives the edit
            // unchanged.
            var encoding = System.Text.Encoding.GetEncoding(1251);
            var file = Path.GetTempFileName();
            File.WriteAllText(file, edit(File.ReadAllText(Path.Combine(Folder, "Parameters.tag"), encoding)), encoding);
            // Takes the full list (id -1) from the current setup and swaps only the entry ending
            // in Parameters.tag for the temporary file.
            var files = _host.Object.GetSupportedContainerDescriptorFileNames(_device, -1).Select(name => name.EndsWith("Parameters.tag") ? file : name).ToList();
            // Moq uses the latest matching setup, so calls with -1 now get the edited list, while
            // calls with other ids still get the shipped files.
            _host.Setup(h => h.GetSupportedContainerDescriptorFileNames(_device, -1)).Returns(files);
            // The path is returned so the test can delete the file when it is done.
            return file;
        }

        [Fact]
        public void ParameterTreeShowsCatalogWithModbusAddressesThenPasswordPage()
        {
            // Children come in order: the visible settings catalog, a hidden catalog, then the
            // password page.
            var (_, children) = OpenParameters();

            var settings = (ParametersCatalogModel)children[0];
            Assert.False(settings.Hidden);
            Assert.True(((ParametersCatalogModel)children[1]).Hidden);
            Assert.IsType<PasswordPresenter>(children[2].CreateNodeContainer(_host.Object));
            using (var view = (Control)settings.CreateNodeContainer(_host.Object))
            {
                Assert.Equal("Settings", ((INodeContainer)view).GetTreeNode().Text);
                // Two rows on consecutive registers, 256 and 257.
                Assert.Equal(new[] { ("10", "256"), ("1", "257") }, Rows(view).Select(row => (row.Value, row.ModbusRegister)));
            }
        }

        [Fact]
        public void EditedValueIsCommittedThroughTheHostAndShownAgain()
        {
            // The page is closed before Commit, so the edit must already be held in the model;
            // Commit goes through the root container.
            var (root, children) = OpenParameters();
            using (var view = (Control)children[0].CreateNodeContainer(_host.Object))
                Rows(view)[0].Value = "42";

            ((ICommitUserChanges)root).Commit();

            // The host receives the text "42" together with the id 2 and the device.
            _host.Verify(h => h.Update("42", 2, _device));
            // Only one stored model may carry values; the others are saved empty.
            var stored = Assert.Single(_stored.OfType<DescriptionItemStoredModel>(), item => item.GetValues().Any());
            Assert.Equal("PARAMS", stored.ContainerName);
            Assert.Equal(("M0x06", "42"), stored.GetValues().Select(item => (item.PropertyName, item.Value)).Single());
            // A fresh module reads the value back only through the host's store models.
            using (var view = (Control)OpenParameters().Children[0].CreateNodeContainer(_host.Object))
                Assert.Equal("42", Rows(view)[0].Value);
        }

        [Fact]
        public void AnEnumParametersValueIsPickedFromTheListOfItsTexts()
        {
            // The shipped relay with a parameter of an ENUM property after Delay (the shipped data has none).
            var file = UseParametersTag(tag => tag
                .Replace("[/PROPERTIES]", "[PROPERTY E2]\r\nTYPE = ENUM\r\nSIZE = 2\r\n[/PROPERTY]\r\n[/PROPERTIES]\r\n[STRINGS]\r\nSlow\r\nNormal\r\nFast\r\n[/STRINGS]")
                .Replace("[/DESCRIPTORS]", "[DESCRIPTOR D_SPEED]\r\nM0x0d = 7\r\nM0x81 = \"Speed\"\r\nM0x03 = 4\r\nM0x06 = 1\r\nM0x07 = 0\r\nM0x08 = 2\r\nM0x0A = 0\r\n[/DESCRIPTOR]\r\n[/DESCRIPTORS]")
                .Replace("DESCRIPTOR = D_DELAY\r\n[/NODE]", "DESCRIPTOR = D_DELAY\r\n[/NODE]\r\n[NODE]\r\nPROPERTY = E2\r\nVALUE = P4\r\nDESCRIPTOR = D_SPEED\r\n[/NODE]"));
            // The view is placed on a shown form so the grid has a window and BeginEdit can raise
            // its editing control.
            using (var form = new Form())
            {
                var (root, children) = OpenParameters();
                var view = (Control)children[0].CreateNodeContainer(_host.Object);
                form.Controls.Add(view);
                form.Show();
                var grid = Find<DataGridView>(view);

                // Row 1 is the Speed parameter added after Delay by the edited descriptor file.
                grid.CurrentCell = grid.Rows[1].Cells[nameof(ParameterViewModel.Value)];
                grid.BeginEdit(true);
                var list = Assert.IsType<DataGridViewComboBoxEditingControl>(grid.EditingControl);
                Assert.Equal(new[] { "Slow", "Normal", "Fast" }, list.Items.Cast<object>().Select(item => item.ToString()));
                list.SelectedItem = "Fast";
                grid.EndEdit();

                Assert.Equal("Fast", Rows(view)[1].Value);
                ((ICommitUserChanges)root).Commit();
                Assert.Contains(("M0x06", "2"), _stored.OfType<DescriptionItemStoredModel>().SelectMany(item => item.GetValues()).Select(item => (item.PropertyName, item.Value)));
            }
            // The temporary copy is removed only after the assertions.
            File.Delete(file);
        }

        [Fact]
        public void ConfirmingAParametersShownNameWithItsUnitKeepsTheName()
        {
            // The shipped relay with a unit on Delay, the first line of its strings (the shipped data has none).
            var file = UseParametersTag(tag => tag
                .Replace("[/PROPERTIES]", "[/PROPERTIES]\r\n[STRINGS]\r\nms\r\n[/STRINGS]")
                .Replace("M0x08 = 100\r\n", "M0x08 = 100\r\nM0x0A = 0\r\n"));
            using (var view = (Control)OpenParameters().Children[0].CreateNodeContainer(_host.Object))
            {
                var delay = Rows(view)[0];
                // The shown text joins the name and the unit from the strings list with a comma.
                Assert.Equal("Delay, ms", delay.UnitName);
                // Writing back the shown text must not turn "Delay, ms" into the parameter's name.
                delay.UnitName = delay.UnitName;
                Assert.Equal(("Delay", "Delay, ms"), (delay.Name, delay.UnitName));
            }
            File.Delete(file);
        }

        [Fact]
        public void DeviceNumberChangeRecountsStartRegistersOfShownParameters()
        {
            var (_, children) = OpenParameters();
            using (var view = (Control)children[0].CreateNodeContainer(_host.Object))
            {
                // The shift is set after the page is open, so the rows must be recounted when the
                // event arrives.
                _registerShift = 16;
                _events.Publish(new DeviceInstanceNumberChangedEvent(_device));

                // 256 + 16 = 272 and 257 + 16 = 273.
                Assert.Equal(new[] { "272", "273" }, Rows(view).Select(row => row.ModbusRegister));
            }
        }

        [Fact]
        public void EthernetApplyRejectsAnInvalidAddressAndWritesTheValidOne()
        {
            // Each write request is recorded, and an already completed task is returned.
            var requests = new List<WritingModbusParameterRequest>();
            _host.Setup(h => h.WriteParameters(It.IsAny<WritingModbusParameterRequest>()))
                .Returns((WritingModbusParameterRequest request) => { requests.Add(request); return Task.FromResult(new Responce()); });
            ApplyEthernetSettingsRequest apply = null;
            _host.Setup(h => h.ApplyEthernetSettings(It.IsAny<ApplyEthernetSettingsRequest>()))
                .Returns((ApplyEthernetSettingsRequest request) => { apply = request; return Task.FromResult(new Responce()); });
            // The Ethernet module builds its own model for the same device through the same host
            // and aggregator.
            var model = new EthernetModule(_host.Object, _events).CreateModel(new DeviceInstanceInfo(0, _device));

            // Shown on a form so the button can be clicked.
            using (var form = new Form())
            {
                var view = (Control)model.CreateNodeContainer(_host.Object);
                form.Controls.Add(view);
                form.Show();
                var address = Rows(view)[0];
                Assert.Equal("192.168.1.100", address.Value);

                // 300 is out of range for an address octet.
                address.Value = "192.168.1.300";
                // The row's error text for Value is not empty after the invalid entry.
                Assert.NotEqual(string.Empty, address[nameof(ParameterViewModel.Value)]);
                ((Button)view.Controls.Find("nButton1", true).Single()).PerformClick();
                // Lets queued work started by the click run before the form is disposed.
                Application.DoEvents();
            }

            // Exactly one write request is made; ToDictionary would throw if two of its parameters
            // shared an id.
            var written = Assert.Single(requests).Parameters.ToDictionary(item => item.UniqueId, item => item.Value);
            // Parameter 11 carries the address shown before the invalid edit, not the rejected
            // 300.
            Assert.Equal("0xC0A80164", written[11]);
            // The apply request names parameter 14 on register 517 with the value "1".
            Assert.Equal((14, 517, "1"), (apply.Parameter.UniqueId, apply.Parameter.Register, (string)apply.Parameter.Value));
        }
    }
}
