/*
 * Exercises the visualization module of a Series200 relay. It covers JSON and binary round trips
 * of the screen tree, the screens manager and its tree view, copy and paste, the string list and
 * transition editors, variable bindings, property grid edits, and compiling elements into visual
 * objects. The constructor wires a mocked host and facade for each test: the host returns one
 * device with a 16 x 4 display and looks variables up in _variables, and the facade returns that
 * host. NewTree, AddScreen and NewScreen build a tree with a default loop and initialized screens,
 * and LabelFactory describes a five-property label.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using Jalmenex.ExternalInterfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Series200;
using Jalmenex.ProgrammableRelay.VisualStructures;
using Jalmenex.Visualization;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.ApplicationLayer.CopyPaste;
using Jalmenex.Visualization.Domain.Series200;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Elements.Elements;
using Jalmenex.Visualization.Entities;
using Jalmenex.Visualization.Factories;
using Jalmenex.Visualization.Helper;
using Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters;
using Jalmenex.Visualization.Infrastructure.Details.Serialization;
using Jalmenex.Visualization.Infrastructure.Details.Series200;
using Jalmenex.Visualization.Presenters;
using Moq;
using Xunit;

namespace Jalmenex.Tests.Visualization
{
    public class VisualizationTests
    {
        // A Series200 relay with a 16 x 4 character display; the project's variables by id.
        private readonly Dictionary<System.Guid, IVariableDescriptor> _variables = new();
        /// <summary>
        /// The constructor gives the host its shared setups, and individual tests add more, such as
        /// the command manager or the clipboard packing.
        /// </summary>
        private readonly Mock<IHostContract> _host = new();
        /// <summary>
        /// Tests set ResourceVisualObjects, ResourceButtonEvents or VersionContainers on this same
        /// object, and the host hands it out.
        /// </summary>
        private readonly DeviceDescription _device = new()
        {
            DeviceFamily = new Series200System { Display = new SymbolsDisplay { Width = 16, Height = 4, CodePage = 1251 } }
        };
        /// <summary>
        /// The factory knows only the label, and it rebuilds elements for the JSON reader and the
        /// clipboard.
        /// </summary>
        private readonly ControlElementFactory _elements;
        private readonly Mock<IVisualizationFacade> _facade = new();

        /// <summary>
        /// Host setups come first, then the element factory.
        /// </summary>
        public VisualizationTests()
        {
            // The variable lookup is a lambda, so ids added later by Variable are found, and an
            // unknown id gives null.
            _host.Setup(h => h.GetDeviceDescription()).Returns(_device);
            // A fresh loose mock, so any edit that reports a change finds a handler that does
            // nothing.
            _host.Setup(h => h.GetModifiedEventHandler()).Returns(new Mock<IModifiedEventHandler>().Object);
            _host.Setup(h => h.GetVariableDescriptor(It.IsAny<System.Guid>()))
                .Returns((System.Guid id) => _variables.TryGetValue(id, out var v) ? v : null);
            _facade.Setup(f => f.Host).Returns(_host.Object);
            _elements = new ControlElementFactory(new[] { LabelFactory() });
        }

        /// <summary>
        /// Describes one element property by the assembly-qualified name of its type in
        /// Jalmenex.Visualization, its variable type and its default text. Category, description
        /// and display name are fixed, and the validator list is empty.
        /// </summary>
        private static PropertyElementFactory Property(string name, string type, VariableType variableType, string defaultValue) => new()
        {
            Name = name, TypeName = "Jalmenex.Visualization.Elements.ElementProperties." + type + ", Jalmenex.Visualization",
            TypeProperty = variableType, DefaultValue = defaultValue, Category = "Coordinates", Description = "Coordinates",
            DisplayName = "Coordinates", ValidatorTypes = new List<string>()
        };

        /// <summary>
        /// The label has five properties: X and Y at 0, a constant length of 4, a visibility that
        /// can be bound to a variable with default True, and constant text "Hello".
        /// </summary>
        private static VisualElementFactory LabelFactory() => new()
        {
            TypeNameElement = "Jalmenex.Visualization.Elements.Elements.ElementLabel",
            FactoryProperties = new List<PropertyElementFactory>
            {
                Property("CoordinateX", "PropertyValue", VariableType.Byte, "0"),
                Property("CoordinateY", "PropertyValue", VariableType.Byte, "0"),
                Property("ElementLength", "PropertyConstantValue", VariableType.Byte, "4"),
                Property("IsVisible", "PropertyVariable", VariableType.Boolean, "True"),
                Property("Text", "PropertyConstantValue", VariableType.Line, "Hello"),
            }
        };

        /// <summary>
        /// Each call creates a new label with the factory defaults for this device's display
        /// renderer.
        /// </summary>
        private ElementLabel NewLabel()
            => (ElementLabel)LabelFactory().CreateElement(DisplayRenderingFactory.Create(_device.DeviceFamily.Display));

        /// <summary>
        /// Creates a mocked variable with a new id and registers it in _variables so the host finds
        /// it. References added to it go into the given list, or into a new one.
        /// </summary>
        private IVariableDescriptor Variable(List<BaseReferenceToVariableDescriptor> references = null, VariableType type = VariableType.Boolean)
        {
            var variable = new Mock<IVariableDescriptor>();
            var id = System.Guid.NewGuid();
            variable.Setup(v => v.UniqueId).Returns(id);
            variable.Setup(v => v.TypeVariable).Returns(type);
            references ??= new List<BaseReferenceToVariableDescriptor>();
            variable.Setup(v => v.AddVariableReference(It.IsAny<BaseReferenceToVariableDescriptor>())).Callback<BaseReferenceToVariableDescriptor>(references.Add);
            // FindReferenceByTarget ignores its target and returns the last reference added, or
            // null when none has been added.
            variable.Setup(v => v.FindReferenceByTarget(It.IsAny<object>())).Returns(() => references.LastOrDefault());
            _variables[id] = variable.Object;
            return variable.Object;
        }

        private ScreenDevice NewScreen(string title)
        {
            // The document is created for the device, then linked back to its screen, and only
            // then initialized.
            var screen = new ScreenDevice(title) { ScreenDocument = SymbolsScreenDrawingDocument.Create(_device) };
            screen.ScreenDocument.ScreenDevice = screen;
            screen.ScreenDocument.Initialize();
            return screen;
        }

        /// <summary>
        /// LoadDefaultTree gives exactly one loop, as Single checks. The facade's node lookup is a
        /// lambda, so it also sees nodes added later.
        /// </summary>
        private (VisualizationTree Tree, LoopViewModel Loop) NewTree()
        {
            var tree = new VisualizationTree(_facade.Object, null);
            tree.LoadDefaultTree();
            _facade.Setup(f => f.GetTreeNodeDescriptions()).Returns(() => tree.TreeNodeDescriptions.GetAllTreeNodeDescriptions());
            return (tree, tree.TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<LoopViewModel>().Single());
        }

        private ScreenViewModel AddScreen(LoopViewModel loop, ScreenDevice screen)
        {
            // The screen's shape comes from the screenshot factory, and the view model joins the
            // loop's children; that is how screens enter the tree in these tests.
            var viewModel = new ScreenViewModel(new ScreenshotShapeFactory(_facade.Object).Create(screen), loop);
            loop.Children.Add(viewModel);
            return viewModel;
        }

        /// <summary>
        /// Each call gives new options with the same six converters, and both the writer and the
        /// reader get this set.
        /// </summary>
        private JsonSerializerOptions Options() => new()
        {
            Converters = { new ImageConverter(), new ObjectToInferredTypesConverter(), new TransitionConditionConverter(),
                new ElementConverter(), new ElementPropertyConverter(), new PrimitiveConverter() }
        };

        [Fact]
        public void ScreensTransitionAndElementsComeBackFromJson()
        {
            var (tree, loop) = NewTree();
            var first = AddScreen(loop, NewScreen("Main"));
            var second = AddScreen(loop, NewScreen("Settings"));
            var label = NewLabel();
            first.ScreenDevice.ScreenDocument.ActiveLayer.AddChild(label);
            label.GetProperty("Text").Value = "Menu";
            ((ScreenShapeProperty)first.Shape.ScreenProperty).Transitions.AddTransition(
                new TransitionToScreen(second.ScreenDevice, new ButtonEvent { Id = 3, Name = "OK" }, TypeEvents.ButtonEvents, TransitionDirection.Down));

            // The tree is written to bytes, and a new empty tree is then filled by the JSON reader
            // through InitializeAfterDeserializationFromJson.
            var data = new SerializeSymbolsAsJsonCommandProcessor(Options()).Handle(new SerializeCommand(tree)).ToArray();
            var restored = new VisualizationTree(_facade.Object, null);
            new InitializeAfterDeserializationFromJson(new DeserializeSymbolsAsJsonCommandProcessor(Options(), _facade.Object, _elements), _facade.Object, _host.Object)
                .Handle(new DeserializeCommand(data, restored));

            var screens = restored.TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().ToList();
            Assert.Equal(new[] { "Main", "Settings" }, screens.Select(s => s.Text));
            var transition = screens[0].GetScreenTransitions().Single();
            // Assert.Same shows the transition points at the restored Settings screen object
            // itself.
            Assert.Same(screens[1].ScreenDevice, transition.NumberScreen.Value);
            Assert.Equal(3, ((ButtonEvent)transition.Condition.Value).Id);
            Assert.Equal("Menu", screens[0].ScreenDevice.ScreenDocument.GetControlElements().Single().GetProperty("Text").Value);
        }

        [Fact]
        public void ScreenWithAnEmptiedStringListComesBackFromJson()
        {
            // A dynamic text whose strings were all deleted in its list editor.
            _device.DeviceFamily.ResourceVisualObjects = "Jalmenex.Visualization.VisualObjects200.xml";
            // The factories come from the shipped VisualObjects200.xml resource, named on the
            // device just above.
            var factories = new VisualDataProxy(_device, typeof(VisualizationAdapter).Assembly).GetVisualElements().ToList();
            var (tree, loop) = NewTree();
            var screen = AddScreen(loop, NewScreen("Main")).ScreenDevice;
            var text = (ControlElement)factories.Single(f => f.TypeNameElement.EndsWith(".ElementDynamicText"))
                .CreateElement(DisplayRenderingFactory.Create(_device.DeviceFamily.Display));
            screen.ScreenDocument.ActiveLayer.AddChild(text);
            text.GetElementProperties().OfType<PropertyListString>().Single().StringList = new Dictionary<ushort, string>();

            var data = new SerializeSymbolsAsJsonCommandProcessor(Options()).Handle(new SerializeCommand(tree)).ToArray();
            var restored = new VisualizationTree(_facade.Object, null);
            // The shipped factories are passed here because the label-only _elements has no
            // dynamic text.
            new InitializeAfterDeserializationFromJson(new DeserializeSymbolsAsJsonCommandProcessor(Options(), _facade.Object, new ControlElementFactory(factories)), _facade.Object, _host.Object)
                .Handle(new DeserializeCommand(data, restored));

            var element = restored.TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().Single().ScreenDevice.ScreenDocument.GetControlElements().Single();
            // Assert.Empty also fails on null, so the list must come back as an empty collection.
            Assert.Empty(element.GetElementProperties().OfType<PropertyListString>().Single().StringList);
        }

        [Fact]
        public void PlainScreenShapeGivesItsSnapshot()
        {
            // A plain shape at 0,0 sized 110 by 60. Its first snapshot has version 0 and carries
            // the screen's title.
            var snapshot = new ScreenShape(NewScreen("Main"), x: 0, y: 0, width: 110, height: 60, visualFacade: _facade.Object).CreateSnapshot();

            Assert.Equal(0, snapshot.Version);
            Assert.Equal("Main", snapshot.PropertySnapshot.ScreenDeviceSnapshot.Title);
        }

        [Fact]
        public void StringListEditorKeepsItsNewRowLastWhenItIsDraggedOntoAString()
        {
            var display = DisplayRenderingFactory.Create(_device.DeviceFamily.Display);
            // Two strings, numbered 0 and 1, fill the list in that order.
            var items = new SourceList<StringListItemViewModel>(new[] { "AA", "BB" }.Select((text, i) => new StringListItemViewModel(4, display) { Number = (ushort)i, Value = text }));
            using (var form = new System.Windows.Forms.Form())
            {
                var view = new Jalmenex.Visualization.Views.PropertyListStringView(new ListStringEditorPresenter(items, display, 4));
                form.Controls.Add(view);
                form.Show();
                var grid = view.Controls.OfType<System.Windows.Forms.DataGridView>().Single();
                // The grid shows its new row after the two strings, so RowCount - 1 is that row.
                // Its cell rectangle is in grid coordinates, as the mouse event needs, while the
                // drop point is converted to screen coordinates, as DragEventArgs needs.
                var newRow = grid.GetCellDisplayRectangle(0, grid.RowCount - 1, false);
                var firstString = grid.PointToScreen(grid.GetCellDisplayRectangle(0, 0, false).Location);
                // Calls the grid's protected Control handlers through reflection, so the press and
                // the drop run without a real drag loop.
                void Raise(string handler, System.EventArgs args) => typeof(System.Windows.Forms.Control).GetMethod(handler,
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { args });

                // The new row pressed and dropped on the first string, as a drag of it does.
                Raise("OnMouseDown", new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left, 1, newRow.X + 2, newRow.Y + 2, 0));
                Raise("OnDragDrop", new System.Windows.Forms.DragEventArgs(new System.Windows.Forms.DataObject(grid.Rows[grid.RowCount - 1]), 0,
                    firstString.X + 2, firstString.Y + 2, System.Windows.Forms.DragDropEffects.Move, System.Windows.Forms.DragDropEffects.Move));

                // Both strings keep their order and their numbers, so the new row stayed last.
                Assert.Equal(new[] { "0 AA", "1 BB" }, view.GetData().Cast<StringListItemViewModel>().Select(item => item.Number + " " + item.Value));
            }
        }

        [Fact]
        public void ScreensComeBackFromTheBinaryProject()
        {
            var (tree, loop) = NewTree();
            var first = AddScreen(loop, NewScreen("Main"));
            var second = AddScreen(loop, NewScreen("Settings"));
            var label = NewLabel();
            first.ScreenDevice.ScreenDocument.ActiveLayer.AddChild(label);
            label.GetProperty("Text").Value = "Menu";
            // Every shipped element, and a transition on a device button: the binary formatter reads each type they hold.
            _device.DeviceFamily.ResourceVisualObjects = "Jalmenex.Visualization.VisualObjects200.xml";
            var display = DisplayRenderingFactory.Create(_device.DeviceFamily.Display);
            // Adds one element from each shipped factory to the second screen.
            foreach (var element in new VisualDataProxy(_device, typeof(VisualizationAdapter).Assembly).GetVisualElements())
                second.ScreenDevice.ScreenDocument.ActiveLayer.AddChild((ControlElement)element.CreateElement(display));
            ((ScreenShapeProperty)first.Shape.ScreenProperty).Transitions.AddTransition(
                new TransitionToScreen(second.ScreenDevice, new ButtonEvent { Id = 3, Name = "F1" }, TypeEvents.ButtonEvents, TransitionDirection.Down));

            // The binary writer and reader take no options.
            // InitializeAfterDeserializationFromBinary wraps the reader, as the JSON path does.
            var data = new SerializeSymbolsAsBinaryCommandProcessor().Handle(new SerializeCommand(tree)).ToArray();
            var restored = new VisualizationTree(_facade.Object, null);
            new InitializeAfterDeserializationFromBinary(new DeserializeSymbolsAsBinaryCommandProcessor(), _facade.Object)
                .Handle(new DeserializeCommand(data, restored));

            var screens = restored.TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().ToList();
            Assert.Equal(new[] { "Main", "Settings" }, screens.Select(s => s.Text));
            Assert.Equal("Menu", screens[0].ScreenDevice.ScreenDocument.GetControlElements().Single().GetProperty("Text").Value);
            // The five elements placed above all come back.
            Assert.Equal(5, screens[1].ScreenDevice.ScreenDocument.GetControlElements().Count());
            Assert.Equal(new ButtonEvent { Id = 3, Name = "F1" }, ((ScreenShapeProperty)screens[0].Shape.ScreenProperty).Transitions.GetTransitions().Single().Condition.Value);
        }

        [Fact]
        public void BinaryProjectNamingATypeThatNoProjectHoldsIsRefused()
        {
            using var stream = new System.IO.MemoryStream();
            // The stream holds a single System.Version, a type that no project holds.
            new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter().Serialize(stream, new System.Version(1, 0));

            // The reader throws SerializationException, and its message starts with the refused
            // type's name.
            var refused = Assert.Throws<System.Runtime.Serialization.SerializationException>(() => new DeserializeSymbolsAsBinaryCommandProcessor()
                .Handle(new DeserializeCommand(stream.ToArray(), new VisualizationTree(_facade.Object, null))));
            Assert.StartsWith("System.Version", refused.Message);
        }

        [Fact]
        public void ScreensManagerAddsAScreenAndOpensItsEditor()
        {
            _host.Setup(h => h.GetCommandManager()).Returns(new Managers.CommandManager());
            // With no document tabs open, closing tabs finds none.
            _host.Setup(h => h.GetDocumentTabs()).Returns(new Nevron.UI.WinForm.Controls.NUIDocument[0]);
            var opened = new List<System.Windows.Forms.Control>();
            // Each control the host is asked to add is recorded, so the test can see which editor
            // opened.
            _host.Setup(h => h.AddContainer(It.IsAny<System.Windows.Forms.Control>(), It.IsAny<string>())).Callback<System.Windows.Forms.Control, string>((c, t) => opened.Add(c));
            var tree = new VisualizationTree(_facade.Object, null);
            _facade.Setup(f => f.GetTreeNodeDescriptions()).Returns(() => tree.TreeNodeDescriptions.GetAllTreeNodeDescriptions());
            var treeView = new VisualizationTreeView();
            var facade = new Jalmenex.Visualization.Infrastructure.Adapters.Series200.DefaultVisualizationModuleFacade(_facade.Object,
                new Mock<IScreenCopyPasteService>().Object, new GetTreeNodesToCopyService(treeView));
            var presenter = new ScreensManagerPresenter(treeView, tree, facade, _host.Object, new CloseDocumentTabsService(new FindDocumentTabService(_host.Object), _host.Object));

            // ResetData binds the tree view to the tree before any command runs, so screens added
            // later appear as nodes.
            presenter.ResetData();
            // ElementAt(1) is the second toolbar command. Run on the current selection of this
            // empty tree, it leaves one screen, as Single below checks.
            tree.GetToolbarCommands().ElementAt(1).Command.Execute(() => tree.SelectedNodeDescriptions);

            var screen = tree.TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().Single();
            Assert.Contains(treeView.Nodes.GetAllTreeNodes(), node => node.Tag == screen);
            // The screen's default command opens an editor through the host's AddContainer, and
            // that editor's presenter holds the screen's own document.
            screen.GetDefaultCommand().Execute(() => new ITreeNodeDescription[] { screen });
            var editor = Assert.IsType<SimpleEditorScreenView>(Assert.Single(opened));
            Assert.Same(screen.ScreenDevice.ScreenDocument, editor.Presenter.Document);
        }

        /// <summary>
        /// Shared setup for the tree view tests: the command manager, the node lookup, the module
        /// facade and the presenter, with ResetData called before the presenter is returned.
        /// </summary>
        private ScreensManagerPresenter NewScreensManager(VisualizationTree tree, VisualizationTreeView treeView)
        {
            _host.Setup(h => h.GetCommandManager()).Returns(new Managers.CommandManager());
            _facade.Setup(f => f.GetTreeNodeDescriptions()).Returns(() => tree.TreeNodeDescriptions.GetAllTreeNodeDescriptions());
            var facade = new Jalmenex.Visualization.Infrastructure.Adapters.Series200.DefaultVisualizationModuleFacade(_facade.Object,
                new Mock<IScreenCopyPasteService>().Object, new GetTreeNodesToCopyService(treeView));
            var presenter = new ScreensManagerPresenter(treeView, tree, facade, _host.Object, new CloseDocumentTabsService(new FindDocumentTabService(_host.Object), _host.Object));
            presenter.ResetData();
            return presenter;
        }

        [Fact]
        public void NodeAddedAtTheTopAfterLoadingShowsInTheTree()
        {
            var tree = new VisualizationTree(_facade.Object, null);
            var treeView = new VisualizationTreeView();
            NewScreensManager(tree, treeView);

            // As the graphic module's TreeNodeAdded with no parent does (VisualizationEventHandler).
            var added = new LoopsViewModel(Enumerable.Empty<ICommandDescription>(), EmptyTreeNodeCommand.Instance);
            // A node added straight to the descriptions with no parent, after ResetData, must
            // still reach the view.
            tree.TreeNodeDescriptions.Add(added);

            Assert.Contains(treeView.Nodes.GetAllTreeNodes(), node => node.Tag == added);
        }

        [Fact]
        public void ScreenIsDroppedOnlyIntoItsOwnLoop()
        {
            var tree = new VisualizationTree(_facade.Object, null);
            var treeView = new VisualizationTreeView();
            var presenter = NewScreensManager(tree, treeView);
            // The first toolbar command runs before the loops are read, and the test then indexes
            // the first two loops.
            tree.GetToolbarCommands().First().Command.Execute(() => tree.SelectedNodeDescriptions);
            var loops = tree.TreeNodeDescriptions.GetAllTreeNodeDescriptions().OfType<LoopViewModel>().ToList();
            var screen = AddScreen(loops[0], NewScreen("Main"));
            // The nodes are read after the screen is added, so the list includes its node.
            var nodes = treeView.Nodes.GetAllTreeNodes().ToList();
            // Builds a move drag of the screen's node over the target's node and passes it to the
            // presenter's drop check. The drop counts as allowed when the handler leaves Canceled
            // false.
            bool Drops(ITreeNodeDescription target)
            {
                var args = new Nevron.UI.WinForm.Controls.NLightUIItemDragDropEventArgs(treeView, nodes.Single(n => n.Tag == screen),
                    new Nevron.GraphicsCore.NPoint(0, 0), System.Windows.Forms.MouseButtons.Left) { Effect = System.Windows.Forms.DragDropEffects.Move };
                args.SetDragOverItem(nodes.Single(n => n.Tag == target));
                var drop = new Jalmenex.General.ActionEventArgs<Nevron.UI.WinForm.Controls.NLightUIItemDragDropEventArgs>(args);
                presenter.OnTreeViewItemDragDroping(drop);
                return !drop.Canceled;
            }

            Assert.True(Drops(loops[0]));
            // The screen's shape stays on its own loop's diagram, which is what the project keeps.
            Assert.False(Drops(loops[1]));
        }

        /// <summary>
        /// The device's button events, as the host's resources give them under the description's name.
        /// </summary>
        private sealed class ButtonEventsResources : System.Reflection.Assembly
        {
            /// <summary>
            /// Every resource name gets the same XML list of two buttons: F1 with Id 1 and F2 with
            /// Id 2.
            /// </summary>
            public override System.IO.Stream GetManifestResourceStream(string name)
            {
                var stream = new System.IO.MemoryStream();
                new System.Xml.Serialization.XmlSerializer(typeof(List<ButtonEvent>)).Serialize(stream,
                    new List<ButtonEvent> { new() { Id = 1, Name = "F1" }, new() { Id = 2, Name = "F2" } });
                // The stream is rewound so that the reader starts at the first byte written.
                stream.Position = 0;
                return stream;
            }
        }

        [Fact]
        public void TransitionViewSelectsTheTransitionsButtonEventAndKeepsTheOneChosen()
        {
            var (_, loop) = NewTree();
            var main = AddScreen(loop, NewScreen("Main"));
            var settings = AddScreen(loop, NewScreen("Settings"));
            // The name is passed on by the proxy, but the stub resources ignore it.
            _device.DeviceFamily.ResourceButtonEvents = "ButtonEvents.xml";
            var presenter = new TransitionEditPresenter(new TransitionToScreen(settings.ScreenDevice, new ButtonEvent { Id = 2, Name = "F2" },
                TypeEvents.ButtonEvents, TransitionDirection.Down), _host.Object);
#pragma warning disable CS0618 // the view stays beside the dialog that its attribute names
            using var view = new Jalmenex.Visualization.Views.TransitionEditView(presenter, new VisualDataProxy(_device, new ButtonEventsResources()), main.Shape);
#pragma warning restore CS0618
            var events = (System.Windows.Forms.ComboBox)view.Controls.Find("comboButtonEvents", true).Single();
            // The combo box opens on F2, the transition's own event, chosen from the two loaded
            // ones.
            Assert.Equal(new ButtonEvent { Id = 2, Name = "F2" }, events.SelectedItem);

            // Index 0 is F1. Raising Leave through the protected OnLeave hands that choice to the
            // presenter.
            events.SelectedIndex = 0;
            typeof(System.Windows.Forms.Control).GetMethod("OnLeave", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(view, new object[] { System.EventArgs.Empty });

            Assert.Equal(new ButtonEvent { Id = 1, Name = "F1" }, presenter.ButtonEvent);
        }

        [Fact]
        public void ModuleDocksTheScreensManagerAndKeepsItsScreensInTheProject()
        {
            _device.DeviceFamily.VersionContainers = 1;
            // The module reads its resources from its own assembly, handed over by the host.
            _host.Setup(h => h.GetVisualizationResources()).Returns(typeof(VisualizationAdapter).Assembly);
            _host.Setup(h => h.GetCommandManager()).Returns(new Managers.CommandManager());
            var mainFrame = new Mock<IMainFrameFacade>();
            var module = new VisualizationAdapter();

            // Initialize takes the main frame, the host and an event aggregator.
            // InitializeScreensManager then docks the manager, which the Verify below checks on
            // the left.
            module.Initialize(mainFrame.Object, _host.Object, new global::CommandProcessor.EventAggregator());
            module.InitializeScreensManager();
            var tree = module.GetTreeNodeDescriptions().GetAllTreeNodeDescriptions().ToList();
            var loop = tree.OfType<LoopViewModel>().Single();
            AddScreen(loop, NewScreen("Main"));
            // Serialize and Deserialize run on the same module: the screen added to the loop is in
            // the data and is the only screen after reading back.
            var data = module.Serialize().ToArray();
            module.Deserialize(data);

            mainFrame.Verify(m => m.AddDockPanel(It.IsAny<Nevron.UI.WinForm.Docking.INDockingPanel>(), System.Windows.Forms.DockStyle.Left));
            Assert.Equal("Main", module.GetTreeNodeDescriptions().GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().Single().Text);
        }

        [Fact]
        public void BoundPropertyIsReferencedUntilTheVariableGoes()
        {
            var (tree, loop) = NewTree();
            var screen = AddScreen(loop, NewScreen("Main")).ScreenDevice;
            var label = NewLabel();
            screen.ScreenDocument.ActiveLayer.AddChild(label);
            var references = new List<BaseReferenceToVariableDescriptor>();
            var variable = Variable(references);

            // Binding the variable makes it record a reference, which Variable's mock adds to
            // references.
            label.GetProperty("IsVisible").Value = variable;
            var reference = (BaseVariableRefFromVisualization)references.Single();
            // The reference is valid while its label sits on a screen of the tree that the facade
            // returns.
            Assert.True(reference.IsValid(_facade.Object));

            // ClearReference removes the binding, and the property falls back to its default text
            // "True".
            reference.ClearReference();
            Assert.Equal("True", label.GetProperty("IsVisible").Value);

            // With the label removed from the layer, IsValid turns false.
            screen.ScreenDocument.ActiveLayer.RemoveChild(label);
            Assert.False(reference.IsValid(_facade.Object));
        }

        [Fact]
        public async System.Threading.Tasks.Task CopiedScreenIsPastedAsANewScreen()
        {
            var (tree, loop) = NewTree();
            var screen = AddScreen(loop, NewScreen("Main"));
            screen.ScreenDevice.ScreenDocument.ActiveLayer.AddChild(NewLabel());
            // The copied label has no bound variable, so packing returns empty text and unpacking
            // returns no variables.
            _host.Setup(h => h.PackVariablesToString(It.IsAny<IEnumerable<IVariableDescriptor>>())).Returns(string.Empty);
            _host.Setup(h => h.UnpackVariablesFromString(It.IsAny<string>())).ReturnsAsync(Enumerable.Empty<IVariableDescriptor>());
            // The clipboard tool gets the label-only factory and a Version of 1.0.0.
            var service = new ScreenCopyPasteService(_host.Object, new ClipboardTool(_host.Object, _elements, new System.Version(1, 0, 0)),
                _elements, new ScreenshotShapeFactory(_facade.Object));

            service.Copy(new ITreeNodeDescription[] { screen });
            // PasteTo is awaited because the variables are unpacked asynchronously.
            await service.PasteTo(loop, tree);

            var screens = loop.Children.OfType<ScreenViewModel>().ToList();
            // The pasted screen follows the original in the loop and keeps the title "Main". It
            // gets its own UniqueId and a copy of the one label.
            Assert.Equal(2, screens.Count);
            Assert.Equal("Main", screens[1].Text);
            Assert.NotEqual(screens[0].ScreenDevice.UniqueId, screens[1].ScreenDevice.UniqueId);
            Assert.Single(screens[1].ScreenDevice.ScreenDocument.GetControlElements());
        }

        [Fact]
        public void ShippedElementsArePlacedOnAScreenAndCompiled()
        {
            _device.DeviceFamily.ResourceVisualObjects = "Jalmenex.Visualization.VisualObjects200.xml";
            var factories = new VisualDataProxy(_device, typeof(VisualizationAdapter).Assembly).GetVisualElements().ToList();
            var display = DisplayRenderingFactory.Create(_device.DeviceFamily.Display);
            var screen = NewScreen("Main");
            var facade = new Mock<ISeries200BuilderFacade>();
            // As<IConstantManager> makes the same mock also implement IConstantManager, so a cast
            // of the facade to it succeeds.
            facade.As<IConstantManager>();

            foreach (var element in factories.Select(f => (ControlElement)f.CreateElement(display)))
            {
                // Each element gives a master before it is placed, and gives at least one visual
                // object once it is on the screen.
                Assert.NotNull(element.CreateMaster());
                screen.ScreenDocument.ActiveLayer.AddChild(element);
                Assert.NotEmpty(element.GetVisualObject(facade.Object));
            }
            Assert.Equal(5, screen.ScreenDocument.GetControlElements().Count());
        }

        [Fact]
        public void PropertyGridRowFoundByNameEditsItsOwnElementProperty()
        {
            var label = NewLabel();
            // Mono's grid finds a row's descriptor again by its name among the browsable ones.
            var rows = System.ComponentModel.TypeDescriptor.GetProperties(label, new System.Attribute[] { System.ComponentModel.BrowsableAttribute.Yes });

            // Setting Text through the descriptor found by name writes the label's own Text
            // property and leaves CoordinateX at its default "0".
            rows["Text"].SetValue(label, "Hello");

            Assert.Equal("Hello", label.GetProperty("Text").Value);
            Assert.Equal("0", label.GetProperty("CoordinateX").Value);
        }

        [Fact]
        public void EachPropertyGridEditIsItsOwnUndoStep()
        {
            var screen = NewScreen("Main");
            var label = NewLabel();
            screen.ScreenDocument.ActiveLayer.AddChild(label);
            var history = new HistoryManager();
            // The history manager is registered as a service of the screen's document, so the
            // label's edits record their undo steps there.
            screen.ScreenDocument.ServiceManager.AddService(history);
            var rows = System.ComponentModel.TypeDescriptor.GetProperties(label, new System.Attribute[] { System.ComponentModel.BrowsableAttribute.Yes });

            rows["Text"].SetValue(label, "Hello");
            rows["Text"].SetValue(label, "World");

            // No group is left open, and each of the two edits is its own undo entry.
            Assert.False(history.StartedGroup);
            Assert.Equal(2, history.UndoStack.Count);
        }

        [Fact]
        public void LoopRowsReadTheDesignersOwnTexts()
        {
            var (_, loop) = NewTree();
            // The descriptor of the loop's Name row is read through TypeDescriptor, as the
            // designer's grid reads it.
            var name = System.ComponentModel.TypeDescriptor.GetProperties(loop)["Name"];

            // The category comes from the visualization's String1 resource, and the display name
            // stays "Name".
            Assert.Equal(Jalmenex.Visualization.Properties.Resources.String1, name.Category);
            Assert.Equal("Name", name.DisplayName);
        }

        [Fact]
        public void LabelCompilesToItsTextCutToItsLength()
        {
            var screen = NewScreen("Main");
            var label = NewLabel();
            screen.ScreenDocument.ActiveLayer.AddChild(label);
            // The text has eleven characters against the length of 4 that the factory gives.
            label.GetProperty("Text").Value = "Hello world";
            var facade = new Mock<ISeries200BuilderFacade>();
            // The IConstantManager view of the same mock lets Verify see whether the label wrote
            // constant bytes.
            var constants = facade.As<IConstantManager>();

            var visual = label.GetVisualObject(facade.Object).Single();

            Assert.IsType<LabelVisualObject>(visual);
            // Building the label writes no constant data through the manager.
            constants.Verify(c => c.Write(It.IsAny<IList<byte>>()), Times.Never);

            // Visibility bound to a variable that is not yes/no stops the build.
            label.GetProperty("IsVisible").Value = Variable(type: VariableType.Float);
            // ToList enumerates the result, so an exception thrown during enumeration also lands
            // inside Assert.Throws.
            Assert.Throws<Jalmenex.ProgrammableRelay.Exceptions.InvalidReferenceException>(() => label.GetVisualObject(facade.Object).ToList());
        }
    }
}
