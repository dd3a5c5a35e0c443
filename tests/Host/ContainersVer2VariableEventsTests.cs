using CommandProcessor;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Views;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammedRelay;
using Jalmenex.ProgrammedRelay.Properties;
using Nevron.UI.WinForm.Controls;
using ProgramRelayFbd.Messages.Events;
using VisualizationContext.Messages;
using VisualizationContext.Messages.Events;

namespace Jalmenex.Tests.Host
{
    /// <summary>
    /// The graphic module's variable links reach the host (for a ContainersVer2 display), which keeps them as references on its variables.
    /// </summary>
    [Collection("Forms")]
    public class ContainersVer2VariableEventsTests
    {
        /// <summary>
        /// Keeps every event published while it is registered.
        /// </summary>
        private sealed class Recorder : IEventHandler
        {
            public readonly List<Event> Events = new List<Event>();
            public void Handle(Event @event) => Events.Add(@event);
        }

        [Fact]
        public void AScreensLinkMarksTheNetworkVariableUsedAndTheVariablesRemovalTellsTheModule()
        {
            using (var form = new Form1())
            {
                form.Show();
                var rs485 = (TreeNodeEx)((TreeNodeEx)form.deviceTree.Nodes[0]).Nodes[18];
                var relay = ((Rs485BaseDeviceView)((TreeNodeEx)rs485.Nodes[0]).ParamsContainer).Presenter;
                var variable = relay.AddVariable();
                // The host's descriptor for the variable, looked up by its id; the link state is
                // asserted on it.
                var descriptor = form.moduleHost.GetElement<IVariableDescriptor>(variable.VariableId);
                // Identifies the linked property; the same id ties the link, the unlink and the
                // removal notice together.
                var property = Guid.NewGuid();
                var recorder = new Recorder();
                var events = form.moduleHost.Composition.GetExportedValue<IEventAggregator>();
                // This program's display is no ContainersVer2 one: the host's handler is registered as 016 does for one.
                using (events.RegisterHandler(form.moduleHost.GetVariableEventHandler()))
                using (events.RegisterHandler(recorder))
                {
                    events.Publish(new VariableLinkedEvent(variable.VariableId, property, new TargetPath(new[] { "Screen.Button.Variable" }), VariableBindingDirection.Read));
                    Assert.Equal("Screen.Button.Variable", Assert.Single(descriptor.GetReferences()).GetPath());
                    Assert.True(descriptor.IsUsedInProject);

                    // An unlinked variable is no longer used.
                    events.Publish(new VariableUnlinkedEvent(variable.VariableId, property));
                    // The reference made by the link goes with the unlink.
                    Assert.False(descriptor.IsUsedInProject);

                    // Removing a linked variable tells the module the property lost it.
                    events.Publish(new VariableLinkedEvent(variable.VariableId, property, new TargetPath(new[] { "Screen.Button.Variable" }), VariableBindingDirection.Write));
                    relay.RemoveVariable(variable);
                    // Removing the variable publishes one VariableReferenceRemoved carrying the
                    // variable's id and the property's id.
                    var removed = Assert.Single(recorder.Events.OfType<VariableReferenceRemoved>());
                    Assert.Equal(new[] { variable.VariableId, property }, new[] { removed.VariableUniqueId, removed.TargetUniqueId });
                }
                form.Close();
            }
        }

        [Fact]
        public void TheContainersVer2DesignerJoinsTheHostWhichRefusesALinkToAVariableTheProgramDoesNotHold()
        {
            var chosen = Settings.Default.DeviceDescription;
            Settings.Default.DeviceDescription = "ContainersVer2/DeviceDescription.xml";
            try
            {
                using (var form = new Form1())
                {
                    form.Show();
                    var events = form.moduleHost.Composition.GetExportedValue<IEventAggregator>();
                    var recorder = new Recorder();
                    // An id the program holds no variable for.
                    var unknown = Guid.NewGuid();
                    // No host handler is registered here: with the ContainersVer2 description, the
                    // host's own handler answers the link.
                    using (events.RegisterHandler(recorder))
                        events.Publish(new VariableLinkedEvent(unknown, Guid.NewGuid(), new TargetPath(new[] { "Screen.Button.Variable" }), VariableBindingDirection.Read));
                    // The host refuses the link by publishing the impossibility event with the
                    // unknown id.
                    Assert.Equal(unknown, Assert.Single(recorder.Events.OfType<ImpossibilityOfVariableLinkingEvent>()).VariableUniqueId);
                    form.Close();
                }
            }
            finally
            {
                Settings.Default.DeviceDescription = chosen;
            }
        }
    }
}
