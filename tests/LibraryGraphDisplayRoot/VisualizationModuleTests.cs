using System.IO;
using CommandProcessor;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.Visualization.Proxies;
using VisualizationContext.Messages;
using VisualizationContext.Messages.CommandResults;
using VisualizationContext.Messages.Commands;
using VisualizationContext.Messages.Events;

namespace Jalmenex.Tests.LibraryGraphDisplayRoot
{
    /// <summary>
    /// The graphic display module (002) as 016's ContainersVer2 bridge reaches it: through the module proxy.
    /// </summary>
    public class VisualizationModuleTests
    {
        // The program's side of the module's own commands: each variable asked for is a logic variable "Level"; the rest are unhandled.
        class Host : ICommandProcessor
        {
            /// <summary>
            /// Every descriptor lookup gets back the same logic variable, so any variable id in a
            /// saved transition resolves to "Level".
            /// </summary>
            public CommandResult Handle(Command command) => command is ProgramRelayFbd.Messages.Commands.GetVariableDescriptorCommand lookup
                ? new ProgramRelayFbd.Messages.CommandResults.GetVariableDescriptorResult(
                    new ProgramRelayFbd.Messages.VariableData(lookup.VariableUniqueId, "Level", false, ProgramRelayFbd.Messages.VariableType.Logic))
                : new ErrorResult(new UnhandledCommandException(command));
        }

        // The program's side of the module's events.
        class Events : IEventHandler
        {
            public readonly List<Event> Received = new List<Event>();
            public void Handle(Event @event) => Received.Add(@event);
        }

        // The device package: the display's editor configuration, read by the module.
        static string CreatePackage()
        {
            // Each call makes a fresh folder, so no two module instances share package files.
            var package = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(package);
            File.WriteAllText(Path.Combine(package, "Editor.xml"),
                "<DeviceEditorConfiguration xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:type=\"GraphicScreenEditorConfiguration\">" +
                "<VisualizationContainerTemplatePath>VISU.template</VisualizationContainerTemplatePath><VisualizationContainerPath>VISU.exp</VisualizationContainerPath>" +
                "<Version>2</Version><DisplayType>GraphicDisplayLowResources</DisplayType></DeviceEditorConfiguration>");
            // The device's visualization container, to which the build adds the visualization's variables.
            File.WriteAllText(Path.Combine(package, "VISU.exp"), "[GENERAL]\r\nNAME = VISU\r\n[/GENERAL]\r\n[PROPERTIES]\r\n[/PROPERTIES]\r\n[DESCRIPTORS]\r\n[/DESCRIPTORS]\r\n[NODE_KAT]\r\nVALUE = NULL\r\n[/NODE_KAT]\r\n");
            return package;
        }

        /// <summary>
        /// The two file names must match the ones CreatePackage writes. The build test takes the
        /// visualization address from this descriptor.
        /// </summary>
        static readonly ScreenDisplayDescriptor Display = new ScreenDisplayDescriptor(240, 320, 1251, "Jalmenex.LibraryGraphDisplay.GraphicVisualObjects.xml", "Editor.xml", 0x3000, 0x3001, 0x59200);

        static VisualizationModuleProxy CreateModule()
            => new VisualizationModuleProxy(new DeviceDescription { DeviceFamily = new ContainersVer2System { VersionContainers = 2 } });

        /// <summary>
        /// Flattens the tree depth-first, parent before children. Comparing two such lists checks
        /// titles and their order, but not the nesting.
        /// </summary>
        static IEnumerable<string> Titles(IEnumerable<NodeDescription> nodes)
            => nodes.SelectMany(node => new[] { node.Text }.Concat(Titles(node.Children)));

        [Fact]
        public void DefaultTreeIsSavedAndLoadedBack()
        {
            var package = CreatePackage();
            using var module = CreateModule();
            var created = Assert.IsType<LoadDefaultTreeResult>(module.Handle(new LoadDefaultTreeCommand(Display, new Host(), new EventAggregator(), package, "")));
            // The low-resources display: the system group (loading image screen) before the first user group and its screen.
            var root = created.TreeDescription.NodeDescriptions.Single();
            // The root holds two groups: the system group first, then the user group. The user
            // group holds the one default screen.
            Assert.Equal(2, root.Children.Count());
            Assert.Single(root.Children.Last().Children);

            var saved = Assert.IsType<SerializeResult>(module.Handle(new SerializeCommand()));
            // A second module reopens the data, so the loaded tree comes only from the saved
            // bytes.
            using var reopened = CreateModule();
            var loaded = Assert.IsType<DeserializeResult>(reopened.Handle(
                new DeserializeCommand(saved.SerializedData, Display, package, new Host(), new EventAggregator(), "")));

            Assert.Equal(Titles(created.TreeDescription.NodeDescriptions), Titles(loaded.TreeDescription.NodeDescriptions));
        }

        [Fact]
        public void BuildHandsTheHostTheVisualizationAtItsAddress()
        {
            using var module = CreateModule();
            module.Handle(new LoadDefaultTreeCommand(Display, new Host(), new EventAggregator(), CreatePackage(), ""));

            var built = Assert.IsType<BuildResult>(module.Handle(new BuildCommand()));

            var visualization = Assert.Single(built.DeviceResources);
            // The build yields exactly one resource: the visualization file, named VisuConfig.bin,
            // at the descriptor's address.
            Assert.Equal((Display.VisualizationFileModBusAddress, "VisuConfig.bin"), ((ushort)visualization.Address, visualization.Name));
            Assert.NotEmpty(visualization.Resource);
        }

        [Fact]
        public void ScreenAddedToAGroupAndDeletedIsToldToTheHost()
        {
            using var module = CreateModule();
            var aggregator = new EventAggregator();
            var events = new Events();
            aggregator.RegisterHandler(events);
            var tree = Assert.IsType<LoadDefaultTreeResult>(module.Handle(new LoadDefaultTreeCommand(Display, new Host(), aggregator, CreatePackage(), "")));
            // The last child of the root is the user group; the first child is the system group.
            var group = tree.TreeDescription.NodeDescriptions.Single().Children.Last();

            // A group's context menu: add screen, copy, paste, delete.
            Assert.IsType<SuccessfulResult>(module.Handle(new ExecuteNodeCommand(group.ContextMenuCommands.First().CommandUniqueid, new[] { group.UniqueId })));
            // The add is reported once, as a TreeNodeAdded whose parent is the group.
            var added = Assert.Single(events.Received.OfType<TreeNodeAdded>());
            Assert.Equal(group.UniqueId, added.ParentUniqueId);

            // The removal event carries the id of the node that was just added.
            Assert.IsType<SuccessfulResult>(module.Handle(new RemoveNodeFromTreeCommand(new[] { added.AddingNode.UniqueId })));
            Assert.Contains(events.Received.OfType<TreeNodeRemoved>(), removed => removed.RemovingTreeNodeUniqueId == added.AddingNode.UniqueId);
        }

        // A project whose first screen goes to the second when the variable is set, opened in the module; the link the host is told of.
        static VariableLink OpenProjectWithTransition(VisualizationModuleProxy module, Guid variable, EventAggregator aggregator, Events events, out DeserializeResult loaded)
        {
            var package = CreatePackage();
            // The default tree is loaded with its own aggregator, so events from that load never
            // reach the handler passed in.
            var tree = Assert.IsType<LoadDefaultTreeResult>(module.Handle(new LoadDefaultTreeCommand(Display, new Host(), new EventAggregator(), package, "")));
            var group = tree.TreeDescription.NodeDescriptions.Single().Children.Last();
            module.Handle(new ExecuteNodeCommand(group.ContextMenuCommands.First().CommandUniqueid, new[] { group.UniqueId }));
            // The empty transition list in the saved project is replaced by one transition, from
            // screen " 1. 1" to " 1. 2", driven by the variable. The search text has to match the
            // saved type naming exactly, or nothing is replaced and no link is reported.
            var project = System.Text.Encoding.UTF8.GetString(Assert.IsType<SerializeResult>(module.Handle(new SerializeCommand())).SerializedData)
                .Replace("PersistenceTransition[], Jalmenex\",\"$values\":[]", "PersistenceTransition[], Jalmenex\",\"$values\":[{\"$type\":\"Jalmenex.LibraryGraphDisplay.Persistency.Transitions.PersistenceTransitionByVariable, Jalmenex\"," +
                    "\"SourceScreenFullName\":\" 1. 1\",\"TargetScreenFullName\":\" 1. 2\",\"Variable\":{\"Id\":\"" + variable + "\",\"NameVariable\":\"Level\"}}]");
            // The handler is registered only now, so it sees just the events from reopening the
            // edited project.
            aggregator.RegisterHandler(events);
            loaded = Assert.IsType<DeserializeResult>(module.Handle(
                new DeserializeCommand(System.Text.Encoding.UTF8.GetBytes(project), Display, package, new Host(), aggregator, "")));
            // Opening must report exactly one VariableLinksDeserializedEvent, and that event must
            // carry exactly one link.
            return Assert.Single(Assert.Single(events.Received.OfType<VariableLinksDeserializedEvent>()).VariableLinks);
        }

        static string Save(VisualizationModuleProxy module)
            => System.Text.Encoding.UTF8.GetString(Assert.IsType<SerializeResult>(module.Handle(new SerializeCommand())).SerializedData);

        [Fact]
        public void TransitionToADeletedScreenIsUnlinkedFromItsVariable()
        {
            using var module = CreateModule();
            var variable = Guid.NewGuid();
            var events = new Events();
            var link = OpenProjectWithTransition(module, variable, new EventAggregator(), events, out var loaded);
            Assert.Equal(variable, link.VariableUniqueId);

            // The last screen of the user group is the transition's target.
            var target = loaded.TreeDescription.NodeDescriptions.Single().Children.Last().Children.Last();
            module.Handle(new RemoveNodeFromTreeCommand(new[] { target.UniqueId }));

            // The unlink names the same variable and the same target as the link reported on
            // opening.
            Assert.Contains(events.Received.OfType<VariableUnlinkedEvent>(), unlinked => unlinked.VariableUniqueId == variable && unlinked.TargetUniqueId == link.TargetUniqueId);
        }

        [Fact]
        public void HostRenamingAndRemovingTheVariableReachTheTransition()
        {
            using var module = CreateModule();
            var variable = Guid.NewGuid();
            var aggregator = new EventAggregator();
            var link = OpenProjectWithTransition(module, variable, aggregator, new Events(), out _);

            // Host events reach the transition only through the aggregator the project was opened
            // with. The saved text shows the new name.
            aggregator.Publish(new ProgramRelayFbd.Messages.Events.VariableNameChangedEvent(variable, "Pressure"));
            Assert.Contains("\"NameVariable\":\"Pressure\"", Save(module));

            // Removing the variable's reference for this target drops the whole transition, not
            // just its variable.
            aggregator.Publish(new ProgramRelayFbd.Messages.Events.VariableReferenceRemoved(variable, link.TargetUniqueId));
            Assert.DoesNotContain("PersistenceTransitionByVariable", Save(module));
        }

        [Fact]
        public void MemoryTakenByTheScreensIsReportedOnceTheDisplayLibrariesAreLoaded()
        {
            // The host puts the display's native libraries where the module loads them from (for this process).
            var libraries = Path.Combine(System.Windows.Forms.Application.UserAppDataPath, "Bin", System.Diagnostics.Process.GetCurrentProcess().Id.ToString(), "PR");
            Directory.CreateDirectory(libraries);
            // Overwrite is on, so a folder that already holds the libraries does not make the copy
            // fail.
            foreach (var library in new[] { "VisuMemoryEstimate_x64.dll", "VisuResourcesFunctions_x64.dll" })
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, library), Path.Combine(libraries, library), true);
            using var module = CreateModule();
            module.Handle(new LoadDefaultTreeCommand(Display, new Host(), new EventAggregator(), CreatePackage(), ""));

            // The memory query depends on the resources being reloaded after the libraries are in
            // place.
            Assert.IsType<SuccessfulResult>(module.Handle(new ReloadVisualizationResourcesCommand()));
            var size = Assert.IsType<GetAllocatedMemorySizeResult>(module.Handle(new GetAllocatedMemorySizeCommand()));

            // The screens' largest packed form in ROM, the RAM the screens take, kept in the display's external RAM.
            Assert.True(size.RomSize > 0 && size.RamSize > 0);
            Assert.Equal(RamStorageType.External, size.RamStorageType);
        }

        [Fact]
        public void UnknownCommandIsAnsweredWithError()
        {
            using var module = CreateModule();
            // A command from another message set is answered with an ErrorResult that wraps
            // UnhandledCommandException; nothing is thrown.
            var result = Assert.IsType<ErrorResult>(module.Handle(new ProgramRelayFbd.Messages.Commands.GetRealObjectFromDropDataCommand(new object())));
            Assert.IsType<UnhandledCommandException>(result.Exception);
        }
    }
}
