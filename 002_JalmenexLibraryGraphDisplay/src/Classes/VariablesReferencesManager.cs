/*
 * Keeps the host informed about which element properties are linked to variables. Screens and
 * controls are registered with a path resolver. Each property bound to a non-empty variable Guid
 * then produces a VariableLinkedEvent carrying the property's full path from that resolver, and
 * removal produces VariableUnlinkedEvent. Messenger messages about added or removed references and
 * control renames are turned into host events in the same way. Dispose drops the three
 * subscriptions and disposes the resolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Messages;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;
using VisualizationContext.Messages;
using VisualizationContext.Messages.Events;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal class VariablesReferencesManager : IDisposable, IVariablesReferencesManager
    {
        private readonly VariableReferencePathResolver _variableReferencePathResolver;
        private readonly IVisualizationEditorHost _host;

        public VariablesReferencesManager(VariableReferencePathResolver pathResolver, IVisualizationEditorHost host)
        {
            _variableReferencePathResolver = pathResolver ?? throw new ArgumentNullException(nameof(pathResolver));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            // These subscriptions start in the constructor and are removed in Dispose.
            Messenger.Default.Register<ReferenceToVariableAddedMessage>(this, ReferenceAdded, false);
            Messenger.Default.Register<ReferenceToVariableRemovedMessage>(this, RefererenceRemoved, false);
            Messenger.Default.Register<ControlUserNameChangedMessage>(this, ControlNameChanged, false);
        }

        public void AddScreensBindingInfo(IEnumerable<ScreenViewModel> screens)
        {
            // The resolver must know the screens before FullPathToProperty is asked for their
            // properties' paths below.
            _variableReferencePathResolver.AddScreens(screens);
            // A Guid.Empty variable means the property is unbound, so no link event is sent for
            // it.
            Extensions.SelectPropertiesWithVariables(screens)
                .Where(p => p.Variable != Guid.Empty)
                .ToList()
                .ForEach(AddReferenceToVariableFromProperty);
        }

        public void RemoveScreensBindingInfo(IEnumerable<ScreenViewModel> screens)
        {
            // Materialized because the screens are enumerated twice.
            var screenList = screens.ToList();
            foreach (var screen in screenList)
            {
                // Each screen's TreeNodeModel must be a ScreenTreeNodeModel, or the cast throws
                // InvalidCastException.
                _variableReferencePathResolver.RemoveScreen((ScreenTreeNodeModel)screen.TreeNodeModel);
            }

            // Unlike the add path, there is no Guid.Empty filter here, so every variable property
            // gets an unlink event. Unlink events carry no path, so the screens can leave the
            // resolver first.
            Extensions.SelectPropertiesWithVariables(screenList)
                .ToList()
                .ForEach(RemovedReferenceToVariableFromProperty);
        }

        public void AddControlsBindingInfo(IEnumerable<IControlElement> controls)
        {
            // Materialized because it is used both for the property query and for the resolver.
            var controlList = controls.ToList();
            var properties = Extensions.SelectPropertiesWithVariables(controlList);
            // When no control has variable properties, the method returns before the controls are
            // registered with the resolver.
            if (!properties.Any())
            {
                return;
            }

            _variableReferencePathResolver.AddControls(controlList);
            properties
                .Where(p => p.Variable != Guid.Empty)
                .ToList()
                .ForEach(AddReferenceToVariableFromProperty);
        }

        public void RemoveControlsBindingInfo(IEnumerable<IControlElement> controls)
        {
            var controlList = controls.ToList();
            // Removal from the resolver happens even for controls without variable properties.
            // Every control must implement IVisualizationItem for the cast.
            _variableReferencePathResolver.RemoveControls(controlList.Select(c => ((IVisualizationItem)c).UniqueId));
            var properties = Extensions.SelectPropertiesWithVariables(controlList);
            if (!properties.Any())
            {
                return;
            }

            properties
                .Where(p => p.Variable != Guid.Empty)
                .ToList()
                .ForEach(RemovedReferenceToVariableFromProperty);
        }

        /// <summary>
        /// Sends a path-changed event for every bound property, with its full path recomputed from
        /// the resolver's current state.
        /// </summary>
        public void UpdateScreensBindingInfo(IEnumerable<ScreenViewModel> screens)
        {
            foreach (var property in Extensions.SelectPropertiesWithVariables(screens).Where(p => p.Variable != Guid.Empty))
            {
                _host.HandleEvent(new ElementPropertyPathChangedEvent(property.Id, new TargetPath(new[] { _variableReferencePathResolver.FullPathToProperty(property.Id) })));
            }
        }

        private void ControlNameChanged(ControlUserNameChangedMessage message)
        {
            // A control the resolver does not map to a screen is ignored.
            _variableReferencePathResolver.ControlToScreenRelationships.TryGetValue(message.ControlId, out ScreenTreeNodeModel screen);
            if (screen == null)
            {
                return;
            }

            // First throws if the mapped screen lacks a control with this id, so the resolver's
            // mapping must agree with the screen's control list.
            var control = screen.ScreenModel.ControlElements.First(c => ((IVisualizationItem)c).UniqueId == message.ControlId);
            foreach (var property in control.GetElementProperties().OfType<IVariableProperty>().Where(p => p.Variable != Guid.Empty))
            {
                _host.HandleEvent(new ElementPropertyPathChangedEvent(property.Id, new TargetPath(new[] { _variableReferencePathResolver.FullPathToProperty(property.Id) })));
            }
        }

        private void AddReferenceToVariableFromProperty(IVariableProperty property)
        {
            var linkedEvent = new VariableLinkedEvent(property.Variable, property.Id, new TargetPath(new[] { _variableReferencePathResolver.FullPathToProperty(property.Id) }));
            _host.HandleEvent(linkedEvent);
        }

        private void RemovedReferenceToVariableFromProperty(IVariableProperty property)
        {
            var unlinkedEvent = new VariableUnlinkedEvent(property.Variable, property.Id);
            _host.HandleEvent(unlinkedEvent);
        }

        private void RefererenceRemoved(ReferenceToVariableRemovedMessage message)
        {
            // Needs no resolver lookup, so every removal message is forwarded.
            var unlinkedEvent = new VariableUnlinkedEvent(message.VariableUniqueId, message.PropertyUniqueId);
            _host.HandleEvent(unlinkedEvent);
        }

        private void ReferenceAdded(ReferenceToVariableAddedMessage message)
        {
            // Only properties the resolver knows are reported; messages for other properties are
            // dropped.
            if (!_variableReferencePathResolver.PropertyToModelRelationships.TryGetValue(message.PropertyId, out Guid _))
            {
                return;
            }

            var linkedEvent = new VariableLinkedEvent(message.VariableUniqueId, message.PropertyId, new TargetPath(new[] { _variableReferencePathResolver.FullPathToProperty(message.PropertyId) }));
            _host.HandleEvent(linkedEvent);
        }

        public void Dispose()
        {
            Messenger.Default.Unregister<ControlUserNameChangedMessage>(this, ControlNameChanged);
            Messenger.Default.Unregister<ReferenceToVariableAddedMessage>(this, ReferenceAdded);
            Messenger.Default.Unregister<ReferenceToVariableRemovedMessage>(this, RefererenceRemoved);
            // Also disposes the resolver passed to the constructor, so this manager owns it from
            // then on.
            _variableReferencePathResolver.Dispose();
        }
    }
}
