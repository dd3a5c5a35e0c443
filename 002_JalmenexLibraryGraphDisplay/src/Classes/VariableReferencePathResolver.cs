/*
 * Keeps two lookup tables for properties that reference variables: property id to owning control
 * id, and control id to the screen node that holds the control. The constructor walks the tree
 * from its first root description and indexes every screen found. The Add and Remove methods keep
 * both tables current as screens and controls change. FullPathToProperty chains both lookups to
 * build a dotted path. Only controls with at least one IVariableProperty are indexed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;
using Jalmenex.GraphicInterfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal class VariableReferencePathResolver : IDisposable
    {
        private readonly VizualizationTreeModel _tree;
        /// <summary>
        /// Keyed by IVariableProperty.Id; a property id seen again overwrites its earlier control
        /// id.
        /// </summary>
        private readonly Dictionary<Guid, Guid> _propertyToModelRelationships = new Dictionary<Guid, Guid>();

        public Dictionary<Guid, Guid> PropertyToModelRelationships
        {
            get { return _propertyToModelRelationships; }
        }

        private readonly Dictionary<Guid, ScreenTreeNodeModel> _controlToScreenRelationships = new Dictionary<Guid, ScreenTreeNodeModel>();

        public Dictionary<Guid, ScreenTreeNodeModel> ControlToScreenRelationships
        {
            get { return _controlToScreenRelationships; }
        }

        public VariableReferencePathResolver(VizualizationTreeModel tree)
        {
            if (tree == null)
            {
                throw new ArgumentNullException("tree");
            }

            _tree = tree;
            // Only the first entry of TreeNodeDescriptions is walked; screens under any other
            // entry are not indexed here.
            var allScreens = SelectAllScreens(tree.TreeNodeDescriptions[0]);
            AddControlsAndPropertiesToDictionaris(allScreens);
        }

        internal string FullPathToProperty(Guid propertyId)
        {
            Guid controlId;
            if (!_propertyToModelRelationships.TryGetValue(propertyId, out controlId))
            {
                throw new ArgumentException("Property not found");
            }
            ScreenTreeNodeModel screen;
            if (!_controlToScreenRelationships.TryGetValue(controlId, out screen))
            {
                throw new ArgumentException("Control not found");
            }

            // First throws InvalidOperationException if the control is no longer in the screen's
            // ControlElements.
            var control = screen.ScreenModel.ControlElements.First(c => c.UniqueId == controlId);
            // The property is matched on ItemGuid, while the table is keyed by
            // IVariableProperty.Id, so the two ids must agree for a match. Example: screen
            // FullName Main, control Pump and property Speed give Main.Pump.Speed.
            var property = control.GetElementProperties().Cast<BasePropertyElement>().First(p => p.ItemGuid == propertyId);
            return screen.FullName + @"." + control.Title + @"." + property.DisplayName;
        }

        internal void AddScreens(IEnumerable<ScreenViewModel> screens)
        {
            // Each view model's TreeNodeModel is cast to ScreenTreeNodeModel; any other node type
            // throws InvalidCastException.
            AddControlsAndPropertiesToDictionaris(screens.Select(s => s.TreeNodeModel).Cast<ScreenTreeNodeModel>());
        }

        internal void AddControl(IControlElement control)
        {
            var properties = SelectPropertiesWithVariables(control).ToList();
            // A control with no variable properties is skipped, so it never enters the control
            // table.
            if (properties.Count == 0)
            {
                return;
            }

            ScreenTreeNodeModel screen = _tree.FindScreenByControl(control);
            // Indexer assignment rather than Add, so adding a control again replaces its entries
            // instead of throwing on duplicate keys.
            properties.ForEach(p => { _propertyToModelRelationships[p.Id] = control.UniqueId; });
            _controlToScreenRelationships[control.UniqueId] = screen;
        }

        internal void AddControls(IEnumerable<IControlElement> controls)
        {
            controls.ToList().ForEach(AddControl);
        }

        internal void RemoveControl(Guid cotrolId)
        {
            if (!_controlToScreenRelationships.ContainsKey(cotrolId))
            {
                return;
            }
            var screen = _controlToScreenRelationships[cotrolId];
            // Properties are read from the control as it is now, so ids of properties no longer on
            // the control stay in the property table.
            var control = screen.ScreenModel.ControlElements.First(c => c.UniqueId == cotrolId);
            var properties = SelectPropertiesWithVariables(control);
            _controlToScreenRelationships.Remove(cotrolId);
            foreach (var p in properties)
            {
                _propertyToModelRelationships.Remove(p.Id);
            }
        }

        internal void RemoveControls(IEnumerable<Guid> controls)
        {
            controls.ToList().ForEach(RemoveControl);
        }

        internal void RemoveScreen(ScreenTreeNodeModel screenModel)
        {
            // Ids are collected with ToList before removal starts, then each goes through
            // RemoveControl, which ignores controls not in the table.
            SelectControlsWithVariableProperties(screenModel).Select(c => c.UniqueId).ToList().ForEach(RemoveControl);
        }

        private void AddControlsAndPropertiesToDictionaris(IEnumerable<ScreenTreeNodeModel> screenNodes)
        {
            foreach (var screen in screenNodes)
            {
                List<IControlElement> controlsWithVariables = SelectControlsWithVariableProperties(screen).ToList();
                AddControlsWithVariablesPropertyToDictionary(screen, controlsWithVariables);
                // Controls are registered to the screen first, then their variable properties;
                // indexing the same screen again overwrites entries rather than duplicating them.
                controlsWithVariables.ForEach(AddVariablePropertiesToDictionary);
            }
        }

        private void AddControlsWithVariablesPropertyToDictionary(ScreenTreeNodeModel screen, IEnumerable<IControlElement> controls)
        {
            foreach (var control in controls)
            {
                _controlToScreenRelationships[control.UniqueId] = screen;
            }
        }

        private void AddVariablePropertiesToDictionary(IControlElement control)
        {
            SelectPropertiesWithVariables(control).ToList().ForEach(p => _propertyToModelRelationships[p.Id] = control.UniqueId);
        }

        private static IEnumerable<IControlElement> SelectControlsWithVariableProperties(ScreenTreeNodeModel screen)
        {
            return screen.ScreenModel.ControlElements.Where(c => c.GetElementProperties().Any(p => p is IVariableProperty));
        }

        private static IEnumerable<IVariableProperty> SelectPropertiesWithVariables(IControlElement control)
        {
            return control.GetElementProperties().OfType<IVariableProperty>();
        }

        private IEnumerable<ScreenTreeNodeModel> SelectAllScreens(ITreeNodeDescription node)
        {
            // Depth-first recursive walk: a screen is yielded before its children are searched, so
            // screens nested under other screens are found too.
            var screen = node as ScreenViewModel;
            if (screen != null)
            {
                yield return (ScreenTreeNodeModel)screen.TreeNodeModel;
            }

            foreach (var child in node.Children)
            {
                foreach (var item in SelectAllScreens(child))
                {
                    yield return item;
                }
            }
        }

        public void Dispose()
        {
            // Only the control-to-screen table is cleared; PropertyToModelRelationships keeps its
            // entries.
            _controlToScreenRelationships.Clear();
        }
    }
}
