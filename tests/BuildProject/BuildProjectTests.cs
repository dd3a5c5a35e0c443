using CommandProcessor;
using Jalmenex.ProgrammedRelay;
using ProgramRelayFbd.Messages.Commands;
using ProgramRelayFbd.Messages.Events;
using ProgramRelayFbd.Messages.Events.ProjectBuilding;

namespace Jalmenex.Tests.BuildProject
{
    [Collection("Forms")]
    public class BuildProjectTests
    {
        private sealed class Recorder : IEventHandler
        {
            public readonly List<Event> Events = new List<Event>();
            public void Handle(Event @event) => Events.Add(@event);
        }

        [Fact]
        public void TheBuildProjectCommandGivesTheImageItsFramesAndTheProjectConfiguration()
        {
            using (var form = new Form1())
            {
                form.Show();
                var host = form.moduleHost;
                var recorder = new Recorder();
                using (host.Composition.GetExportedValue<IEventAggregator>().RegisterHandler(recorder))
                    host.Composition.GetExportedValue<ICommandProcessor>().Handle(new BuildProjectCommand()).ThrowIfCommandExecutedWithException();

                // The image starts with its length; the frames are records of an Int32 length, a 14-byte
                // header, the image in whole 8-byte blocks and a checksum.
                var image = host.Image;
                Assert.Equal(image.Length, BitConverter.ToInt32(image, 0));
                var frames = ((BuildProcessCompletedEvent)recorder.Events.Last()).ProjectData;
                var description = host.GetDeviceDescription();
                int blocks = (image.Length + 7) / 8, records = (blocks + description.FrameBlocks - 1) / description.FrameBlocks;
                Assert.Equal(records * (4 + 14 + 4) + blocks * 8, frames.Length);
                Assert.Equal(image.Take(8), frames.Skip(4 + 14).Take(8));

                // The device's settings go before the frames, the symbol screen's (LCd.t, LCd.L, LCd.C) first.
                Assert.Equal(new[] { "2", "70", "50" }, recorder.Events.OfType<JalmenexParameterIsReadyToWriteEvent>().Take(3).Select(e => e.Value));
            }
        }
    }
}
