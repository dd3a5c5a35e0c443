using System.Collections;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.Json;
using System.Threading;
using System.Windows.Forms;
using CommandProcessor;
using Expressions;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalData;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammedRelay;
using Moq;
using ProgramRelayFbd.Messages;
using ProgramRelayFbd.Messages.Events;
using ProgramRelayFbd.Messages.Events.ProjectBuilding;
using ReplicationAddOn;
using ReplicationAddOn.Domain;
using ReplicationAddOn.Infrastructure.Adapters;
using ReplicationAddOn.Infrastructure.Details;

namespace Jalmenex.Tests.ReplicationAddOn
{
    public class ReplicationAddOnTests
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so every test writes into its own folder.
        /// </summary>
        private readonly string _wizardPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        /// <summary>The dialog's classes as the add-on's command composes them, for a host with firmware and a device description.</summary>
        private MainViewModel Compose(out IEventHandler handler)
        {
            // This context posts to the thread pool, so work the view model posts runs without a
            // UI message loop.
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            var host = new Mock<IDataCompilationHost>();
            host.Setup(h => h.GetDeviceName()).Returns("PR-1");
            // A new stream is made on each call, so every read of the firmware starts at position
            // 0.
            host.Setup(h => h.GetFirmware()).Returns(() => new MemoryStream(new byte[] { 1, 2, 3 }));
            // The same host mock also serves as IDeviceDescriptor and returns an empty device
            // description.
            host.As<IDeviceDescriptor>().Setup(h => h.GetDeviceDescription()).Returns(new DeviceDescription());
            var viewModel = new ReplicationAddOnModule(new EventAggregator(), Mock.Of<ICommandProcessor>()).Compose(host.Object, out handler);
            viewModel.ReplicationWizardPath = _wizardPath;
            return viewModel;
        }

        [Fact]
        public void HostCompositionGivesTheAddOnsCommandTitledAsItsDialog()
        {
            // The catalog holds only the module type; the aggregator exported next is what the
            // module is composed with.
            var container = new CompositionContainer(new TypeCatalog(typeof(ReplicationAddOnModule)));
            container.ComposeExportedValue<IEventAggregator>(new EventAggregator());

            var command = container.GetExportedValues<IAddOnModule>().Single().GetCommand(Mock.Of<IAddOnHost>());

            Assert.Equal(new MainView().Text, command.Text);
            // This check keeps the equality above from passing when both texts are empty.
            Assert.False(string.IsNullOrEmpty(command.Text));
        }

        [Theory]
        [InlineData(OSPlatform.Windows)]
        [InlineData(OSPlatform.Linux)]
        public void BuildEventWritesProgramFilesAndParametersThatReadBack(OSPlatform os)
        {
            var viewModel = Compose(out var handler);
            // The platform's enum value is used as its index in the selection.
            viewModel.SelectedOSPlatformIndex = (int)os;
            // Each platform's output folder has to exist before the build writes the resources
            // into it.
            Directory.CreateDirectory(Path.Combine(_wizardPath, os.ToString()));

            // The parameter event comes before the build event, so the parameter is among the
            // resources written for that build.
            handler.Handle(new JalmenexParameterIsReadyToWriteEvent(0x1234, "UInt16", false, 0, "7", true, "failed"));
            handler.Handle(new BuildProcessCompletedVer2Event(new byte[] { 9, 8 }, new[] { new AdditionalResourceFile(0x100, new byte[] { 5 }, "modbus.bin") }));

            var resources = ReadResources(Path.Combine(_wizardPath, os.ToString(), WizardCatalogsService.ExternalResourcesFileName), viewModel);
            Assert.Equal(new byte[] { 9, 8 }, resources["FramesStream"]);
            Assert.Equal(new byte[] { 1, 2, 3 }, resources["FirmwareStream"]);
            Assert.Equal("PR-1", resources["DeviceName"]);

            List<AdditionalFile> files;
            List<BaseCommunicationCommand> commands;
            if (os == OSPlatform.Windows)
            {
                // BinaryFormatter data names the types by the one assembly, Jalmenex.
                files = (List<AdditionalFile>)new BinaryFormatter().Deserialize(new MemoryStream((byte[])resources["AdditionalFiles"]));
                commands = (List<BaseCommunicationCommand>)new BinaryFormatter().Deserialize(new MemoryStream((byte[])resources["Parameters"]));
            }
            else
            {
                var options = new JsonSerializerOptions { Converters = { new CommunicationCommandJsonConverter(), new JalmenexParameterJsonConverter() } };
                files = JsonSerializer.Deserialize<List<AdditionalFile>>((string)resources["AdditionalFiles"], options);
                commands = JsonSerializer.Deserialize<List<BaseCommunicationCommand>>((string)resources["Parameters"], options);
                // The Linux utility's build needs .NET SDK 6 at its fixed place, which this machine lacks.
                Assert.True(SpinWait.SpinUntil(() => viewModel.ErrorList.Count > 0, 10000), "no error");
            }

            Assert.Equal(("modbus.bin", 0x100u), (files.Single().Name, files.Single().Address));
            Assert.Equal(new byte[] { 5 }, files.Single().Data);
            var command = Assert.IsType<global::Expressions.Commands.WriteParameterCommand>(commands.Single());
            // The parameter written as "7" of type UInt16 reads back as 7.
            Assert.Equal((0x1234, (ushort)7, "failed"), (command.Parameter.Hash, Convert.ToUInt16(command.Parameter.Value), command.FailureMessage));
        }

        [Fact]
        public void BuildFromTheProgramsStartWritesTheResourcesWithTheDevicesFirmware()
        {
            // The real program supplies the firmware for its loader version; it is compared below
            // with the firmware the build wrote.
            using (var form = new Form1())
            {
                form.Show();
                var host = form.moduleHost;
                var viewModel = host.Composition.GetExportedValues<IAddOnModule>().OfType<ReplicationAddOnModule>().Single().Compose(host, out var handler);
                viewModel.ReplicationWizardPath = _wizardPath;
                Directory.CreateDirectory(Path.Combine(_wizardPath, "Windows"));
                // The handler stays registered only while the build runs.
                using (host.Composition.GetExportedValue<IEventAggregator>().RegisterHandler(handler))
                    viewModel.BuildProject();

                var resources = ReadResources(Path.Combine(_wizardPath, "Windows", WizardCatalogsService.ExternalResourcesFileName), viewModel);
                var firmware = new MemoryStream();
                new SourceData().GetFileFirmware(host.GetLoaderDeviceVersion()).CopyTo(firmware);
                Assert.NotEmpty(firmware.ToArray());
                Assert.Equal(firmware.ToArray(), resources["FirmwareStream"]);
            }
        }

        [Fact]
        public void FailedBuildIsReportedInTheLogAndTheProgress()
        {
            var viewModel = Compose(out var handler);
            // A running build leaves CanCompile false; the failure event has to set it back to
            // true.
            viewModel.CanCompile = false;

            handler.Handle(new BuildProcessFailedEvent("no program"));

            Assert.Equal(": error no program", viewModel.ErrorList.Single());
            Assert.Equal((true, Color.OrangeRed), (viewModel.CanCompile, viewModel.ProgressColor));
        }

        [Fact]
        public void OSChoicePicksItsCompilerAndSerializer()
        {
            var viewModel = Compose(out _);
            var compilers = new ReplicationUtilityCompilerFactory(new CompilationCompletedEventHandler(viewModel), new WizardCatalogsService(viewModel));
            var serializers = new ResourcesSerializerFactory();

            Assert.IsType<global::ReplicationAddOn.Application.WindowsOSUtilityCompiler>(compilers.GetCompilerByOSPlatform(OSPlatform.Windows));
            Assert.IsType<global::ReplicationAddOn.Application.LinuxOSUtilityCompiler>(compilers.GetCompilerByOSPlatform(OSPlatform.Linux));
            Assert.IsType<BinaryResourcesSerializer>(serializers.GetSerializerByOSPlatform(OSPlatform.Windows));
            Assert.IsType<JsonResourcesSerializer>(serializers.GetSerializerByOSPlatform(OSPlatform.Linux));
        }

        [Fact]
        public void DialogBuildWithoutWizardPathAsksForIt()
        {
            var viewModel = Compose(out _);
            // With no path set, clicking the build button logs one error and leaves the build
            // available.
            viewModel.ReplicationWizardPath = null;
            using (var view = new MainView(viewModel))
            {
                view.Show();
                view.Controls.Find("nButton1", true).OfType<Button>().Single().PerformClick();
            }

            Assert.Single(viewModel.ErrorList);
            Assert.True(viewModel.CanCompile);
        }

        /// <summary>The written file, once the writer has closed it.</summary>
        private static Dictionary<string, object> ReadResources(string path, MainViewModel viewModel)
        {
            // Polls for up to 10 s. The file may be missing, locked or partly written, which the
            // caught exceptions cover, and it counts as complete only once "Parameters" is
            // present. On timeout the view model's errors become the failure message.
            Dictionary<string, object> resources = null;
            Assert.True(SpinWait.SpinUntil(() =>
            {
                try
                {
                    using (var reader = new ResourceReader(path))
                        resources = reader.Cast<DictionaryEntry>().ToDictionary(e => (string)e.Key, e => e.Value);
                    return resources.ContainsKey("Parameters");
                }
                catch (Exception e) when (e is IOException || e is ArgumentException || e is BadImageFormatException || e is UnauthorizedAccessException)
                {
                    return false;
                }
            }, 10000), string.Join(Environment.NewLine, viewModel.ErrorList));
            return resources;
        }
    }
}
