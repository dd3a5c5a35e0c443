using System.IO;
using CommandProcessor;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Series200;
using Jalmenex.ProgrammedRelay;
using Jalmenex.ProgrammedRelay.Properties;
using ProgramRelayFbd.Messages.Commands;
using ProgramRelayFbd.Messages.Events;
using ProgramRelayFbd.Messages.Events.ProjectBuilding;

namespace Jalmenex.Tests.BuildProject
{
    /// <summary>
    /// Tests in one xUnit collection never run in parallel, so only one of these forms is open at a
    /// time.
    /// </summary>
    [Collection("Forms")]
    public class BuildProjectTests
    {
        private sealed class Recorder : IEventHandler
        {
            public readonly List<Event> Events = new List<Event>();
            public void Handle(Event @event) => Events.Add(@event);
        }

        private static List<Event> BuildProject(ModuleHost host)
        {
            var recorder = new Recorder();
            // Disposing the registration after the command means the recorder holds only this
            // build's events.
            using (host.Composition.GetExportedValue<IEventAggregator>().RegisterHandler(recorder))
                host.Composition.GetExportedValue<ICommandProcessor>().Handle(new BuildProjectCommand()).ThrowIfCommandExecutedWithException();
            return recorder.Events;
        }

        [Fact]
        public void TheBuildProjectCommandGivesTheFramesOfTheProgramFileAndTheProjectConfiguration()
        {
            // MakeProgramFile writes to this temporary file, and the test deletes it at the end.
            Settings.Default.ProgramFile = Path.GetTempFileName();
            using (var form = new Form1())
            {
                form.Show();
                var host = form.moduleHost;
                // First build, with no networks, as the baseline the frames must differ from.
                var withoutChains = ((BuildProcessCompletedEvent)BuildProject(host).Last()).ProjectData;
                var network = new Network { Name = "A", IsVisible = true };
                network.AddCondition(StorageType.Input, 0, false, ConnectionType.None);
                network.AddAction(StorageType.Output, 0, ActionType.DelayedOn, new[] { 2000, 0 });
                form.AddLogic("A").LoadNetwork(network);
                // Second build, now with the network added.
                var events = BuildProject(host);

                // The image's handler holds its size; the frames are those «Программировать» writes, the chain's code in them.
                var image = host.Image;
                Assert.Equal(image.Length, BitConverter.ToInt32(image, PrHandler.GetOffsetToSize(host.GetDeviceDescription().Architecture)));
                var frames = ((BuildProcessCompletedEvent)events.Last()).ProjectData;
                form.MakeProgramFile(form.BuildNetworks());
                // The build's frames must equal, byte for byte, the program file written from the
                // same networks.
                Assert.Equal(File.ReadAllBytes(Settings.Default.ProgramFile), frames);
                Assert.NotEqual(withoutChains, frames);

                // The device's settings go before the frames, the symbol screen's (LCd.t, LCd.L, LCd.C) first.
                Assert.Equal(new[] { "2", "70", "50" }, events.OfType<JalmenexParameterIsReadyToWriteEvent>().Take(3).Select(e => e.Value));
            }
            // Runs only after the form is disposed. A failed assertion skips it and leaves the
            // file behind.
            File.Delete(Settings.Default.ProgramFile);
        }
    }
}
