/*
 * Copies screens, or control elements on one screen, to the clipboard together with the variables
 * they use, and pastes them back into the project. Pasting first adds the copied variables to the
 * project and builds a map from old variable ids to project descriptors. Domain events raised
 * while the paste runs report references that could not be resolved, and these are patched into
 * the target fields by reflection using that map. Pasted screens are rebuilt with fresh ids, and
 * the transitions between them are remapped before the screens are added to the chosen group.
 * Pasted control elements get new ids and are inserted on the active layer in one undoable
 * transaction.
 */
using System.Data;
using System.Xml;
using System.ComponentModel;
using System.IO;
using System.Collections;
using System.IO.Compression;
using System.Runtime.InteropServices.ComTypes;
using System.Drawing.Design;
using System.Resources;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using System;
using Jalmenex.General;
using Nevron.Diagram;
using Nevron.Diagram.Batches;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.Serialization;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.History;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.ApplicationLayer.Exceptions;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Domain.Events;
using Jalmenex.Visualization.Entities;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Elements.ElementProperties;
using Jalmenex.Visualization.Domain.Series200;
using Jalmenex.General.Interfaces;


namespace Jalmenex.Visualization.ApplicationLayer.CopyPaste
{
    internal sealed class ScreenCopyPasteService : IScreenCopyPasteService
    {
        private readonly IHostContract _host;
        private readonly IClipboardTool _clipboardTool;
        private readonly ControlElementFactory _controlElementFactory;
        private readonly ScreenshotShapeFactory _screenshotShapeFactory;

        public ScreenCopyPasteService(
            IHostContract host,
            IClipboardTool clipboardTool,
            ControlElementFactory controlElementFactory,
            ScreenshotShapeFactory screenshotShapeFactory)
        {
            _host = host;
            _clipboardTool = clipboardTool;
            _controlElementFactory = controlElementFactory;
            _screenshotShapeFactory = screenshotShapeFactory;
        }

        public void Copy(IEnumerable<ITreeNodeDescription> selectedScreens)
        {
            var listScreensCopyData = new List<ScreenCopyData>();

            // Only ScreenViewModel nodes are copied; other selected nodes are skipped. The
            // variable list joins the screen's own descriptors with the conditions of its
            // transitions that are variables.
            foreach (var screen in selectedScreens.OfType<ScreenViewModel>())
            {
                var device = screen.ScreenDevice;

                var listTransitions = screen.GetTransitionsFromScreen().ToList();
                var varsFromTransitions = listTransitions.Select(tr => tr.Condition.Value).OfType<IVariableDescriptor>();
                var variableDescriptorsFromScreenDevice = screen.GetVariableDescriptors();

                var variableDescriptors = variableDescriptorsFromScreenDevice.Concat(varsFromTransitions).Distinct().ToList();
                // Linked array variables can repeat ones already in the list, so the list is made
                // distinct a second time when the copy data is built.
                variableDescriptors.AddRange(GetLinkedVariables(variableDescriptors));
                listScreensCopyData.Add(new ScreenCopyData(device, listTransitions, variableDescriptors.Distinct()));
            }

            _clipboardTool.SetData(listScreensCopyData);
        }

        public void Copy(IEnumerable<ControlElement> controlElements)
        {
            var controlElementsList = controlElements.ToList();
            var variableDescriptors = controlElementsList.SelectMany(item => item.GetElementProperties().Select(prop => prop.Value).OfType<IVariableDescriptor>()).Distinct().ToList();
            variableDescriptors.AddRange(GetLinkedVariables(variableDescriptors));
            _clipboardTool.SetData(new ScreenDrawingDataObject(controlElementsList, variableDescriptors.Distinct()));
        }

        /// <summary>
        /// For each array-element variable, adds its parent array and every element of that array,
        /// not just the one referenced. HashSet.Add returns false for an array already seen, so the
        /// elements of each array are fetched only once, even when two of its elements were copied.
        /// </summary>
        private IEnumerable<IVariableDescriptor> GetLinkedVariables(IList<IVariableDescriptor> variables)
        {
            var variableSource = _host.GetVariableSource();
            var result = new HashSet<IVariableDescriptor>();
            foreach (var arrayElementVariable in variables.OfType<IArrayElementVariableInfo>())
            {
                var parentUId = arrayElementVariable.ParentUniqueId;
                var arrayVar = _host.GetVariableDescriptor(parentUId);
                if (result.Add(arrayVar))
                {
                    foreach (var elementArray in variableSource.GetArrayElements(arrayVar.UniqueId))
                    {
                        result.Add(elementArray);
                    }
                }
            }

            return result;
        }

        public async Task PasteTo(ITreeNodeDescription groupNode, IVisualizationTree visualizationTree)
        {
            // A target that is not a group ends the paste quietly; a tree of the wrong type is an
            // error.
            var group = groupNode as LoopViewModel;
            if (group == null)
            {
                return;
            }

            var tree = visualizationTree as VisualizationTree;

            if (tree == null)
            {
                throw new ArgumentException(nameof(visualizationTree));
            }
            
            var screenDeviceEvents = new List<ScreenDeviceDiscoveredEvent>();
            var variableReferenceEvents = new List<VariableReferenceNotResolvedEvent>();
            // Both handlers stay registered until the method ends, so any event raised during the
            // steps below is collected.
            using var _ = DomainEvents.RegisterHandler<ScreenDeviceDiscoveredEvent>(ev => screenDeviceEvents.Add(ev))
                .Union(DomainEvents.RegisterHandler<VariableReferenceNotResolvedEvent>(ev => variableReferenceEvents.Add(ev)));

            var listScreensCopyData = (await _clipboardTool.GetScreenData()).ToList();
            // The variable map must exist before the reference events are resolved in the next
            // steps.
            AddVariablesToProject(listScreensCopyData.SelectMany(item => item.Variables).ToList(), out var variablesMap);

            var currentScreenDevicesLists = tree.ScreenDevices.ToDictionary(item => item.UniqueId, item => item);
            var pastingScreenDevicesLists = listScreensCopyData.Select(item => item.Device).ToDictionary(item => item.UniqueId, item => item);

            HandleScreenDeviceDiscoveredEvents(screenDeviceEvents, pastingScreenDevicesLists, currentScreenDevicesLists);
            HandleVariableReferenceDiscoveredEvents(variableReferenceEvents, variablesMap);

            // Clearing keeps the first batch of events from being applied twice when new events
            // from rebuilding the devices are resolved.
            variableReferenceEvents.Clear();
            
            listScreensCopyData = CreateScreenDeviceWithNewUId(listScreensCopyData, out var oldScreenIdToNew);
            // References recreated from the rebuilt devices point at descriptors the first pass
            // wrote into the fields, so this map is keyed by the project descriptors' own ids.
            var variablesMapById = variablesMap.Values.Distinct().ToDictionary(item => item.UniqueId, item => item);

            HandleVariableReferenceDiscoveredEvents(variableReferenceEvents, variablesMapById);
            
            var screenDevices = listScreensCopyData.Select(s => s.Device).ToList();
            foreach (var screenDevice in screenDevices)
            {
                var elements = screenDevice.ScreenDocument.ActiveLayer.Children(new NInstanceOfTypeFilter(typeof(ControlElement)));
                // Element ids are renewed before the elements are initialized against the host.
                InitializeElementsAfterPaste(elements);
                foreach (ControlElement element in elements)
                {
                    element.InitializeAfterDeserialized(_host);
                }

                var deviceDescription = _host.GetDeviceDescription();
                screenDevice.ScreenDocument.SetDeviceDescription(deviceDescription);
                // Changes to the pasted document are reported to both the screen device and the
                // host's modified handler.
                screenDevice.ScreenDocument.ServiceManager.AddService(new ModifiedService(screenDevice.ScreenDocument, new IModifiedEventHandler[]
                    { screenDevice, _host.GetModifiedEventHandler() }));
            }

            var screenshotShapes = screenDevices.Select(_screenshotShapeFactory.Create).ToList();

            var transitions =
                new List<(ScreenBaseShape ScreenBaseShape, IEnumerable<TransitionToScreen> TransitionToScreen)>();

            foreach (var copyData in listScreensCopyData)
            {
                // Each shape is matched to its copy data by the new device id. SingleOrDefault
                // yields null when no shape matches and throws if more than one does.
                var addingShape = screenshotShapes.SingleOrDefault(shape => shape.ScreenProperty.Screen.UniqueId.Equals(copyData.Device.UniqueId));
                var addingTransitions = RestoreTransitions(tree, copyData.Transitions, screenDevices, oldScreenIdToNew);
                transitions.Add((addingShape, addingTransitions));
            }

            tree.AddScreens(group, transitions);
        }

        /// <summary>
        /// An unresolved variable reference makes HandleVariableReferenceDiscoveredEvents throw
        /// InvalidOperationException, which is caught below and shown to the user, as is a
        /// serialization version mismatch. A failed insert shows its error log, joined line by
        /// line.
        /// </summary>
        public async Task PasteTo(ScreenDrawingDocument screenDrawingDocument, NSelection selection)
        {
            var variableReferenceEvents = new List<VariableReferenceNotResolvedEvent>();
            try
            {
                using (DomainEvents.RegisterHandler<VariableReferenceNotResolvedEvent>(ev => variableReferenceEvents.Add(ev))
                       )
                {
                    var elementsData = await _clipboardTool.GetElementsData();
                    AddVariablesToProject(elementsData.Variables, out var variablesMap);
                    HandleVariableReferenceDiscoveredEvents(variableReferenceEvents, variablesMap);

                    var elements = new NNodeList(elementsData.Elements);
                    InitializeElementsAfterPaste(elements);
                    var result = Paste(elements, screenDrawingDocument, selection);
                    if (!result.Succeeded)
                    {
                        _host.ShowMessage(
                            string.Join(Jalmenex.ExternalInterfaces.Properties.Resources.NewLine,
                                result.ErrorLog.ToArray()), MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
                    }
                }
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is InvalidSerializationVersionException)
            {
                _host.ShowMessage(ex.Message, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
            }
        }

        private IEnumerable<TransitionToScreen> RestoreTransitions(VisualizationTree visualizationTree,
            IEnumerable<TransitionToScreen> listTransitions, IEnumerable<ScreenDevice> copyingScreens,
            Dictionary<Guid, Guid> oldScreenIdToNew)
        {
            var restoreTransitionsService = new RestoreTransitionsService(visualizationTree.ScreenDevices, _host);
            return restoreTransitionsService.Restore(listTransitions, copyingScreens, oldScreenIdToNew);
        }

        /// <summary>
        /// Orders the variables so that scalars come first, then each array followed right away by
        /// its elements sorted by ElementIndex. For example, [e1 of A, x, A, e0 of A] becomes [x,
        /// A, e0, e1]. Elements whose parent array is not in the list are dropped.
        /// </summary>
        private void AddVariablesToProject(IList<IVariableDescriptor> variables, 
            out Dictionary<Guid, IVariableDescriptor> variablesMap)
        {
            var variablesToWork = new List<IVariableDescriptor>();

            variablesToWork.AddRange(variables.Where(variable => !(variable is IArrayVariableInfo) && !(variable is IArrayElementVariableInfo)));
            var arrays = variables.Where(variable => variable is IArrayVariableInfo).ToList();

            variablesToWork.AddRange(arrays);
            foreach (var array in arrays)
            {
                var arrayElements = variables.OfType<IArrayElementVariableInfo>()
                    .Where(element => element.ParentUniqueId == array.UniqueId).OrderBy(element => element.ElementIndex).Cast<IVariableDescriptor>();
                var indexOfArray = variablesToWork.IndexOf(array);
                variablesToWork.InsertRange(indexOfArray + 1, arrayElements);
            }
            

            variablesMap = new Dictionary<Guid, IVariableDescriptor>();
            foreach (var variable in variablesToWork)
            {
                try
                {
                    // All empty variables with the same id map to the host's empty descriptor, and
                    // the first one found is kept.
                    if (variable.IsEmpty)
                    {
                        if (!variablesMap.ContainsKey(variable.UniqueId))
                        {
                            variablesMap[variable.UniqueId] = _host.EmptyVariableDescriptor;
                        }
                        continue;
                    }
                    // The descriptor the host returns, rather than the copied one, is stored. If
                    // the same id appears twice, the later entry wins.
                    var existsVariable = _host.AddVariable(variable);
                    variablesMap[variable.UniqueId] = existsVariable;
                }
                catch (ArgumentException e)
                {
                    _host.ShowWarningToUser(e.Message);
                    // A rejected variable maps to NotSupportedVariable; when references are
                    // resolved, its fields get their default property value instead.
                    variablesMap[variable.UniqueId] = NotSupportedVariable.Instance;
                }
            }
        }

        /// <summary>
        /// If no group can be chosen, null is passed on and the group overload returns without
        /// pasting.
        /// </summary>
        public async Task PasteTo(IVisualizationTree visualizationTree)
        {
            await PasteTo(SelectGroupForPaste(visualizationTree.SelectedNodeDescriptions), visualizationTree);
        }

        public bool CanPaste() => true;

        /// <summary>
        /// The task is started and not awaited, so its exceptions are not observed here.
        /// </summary>
        void IScreenCopyPasteService.PasteToGroup(ITreeNodeDescription groupNode, IVisualizationTree visualizationTree) => _ = PasteTo(groupNode, visualizationTree);

        ITreeNodeDescription IScreenCopyPasteService.SelectGroupForPaste(IEnumerable<ITreeNodeDescription> selected) => SelectGroupForPaste(selected);

        /// <summary>
        /// A single selected group is the target. Otherwise every selected screen must share the
        /// first screen's parent group. For example, two screens under group G give G, while
        /// screens under G and H give null. With no screens, or when the first screen's parent is
        /// not a group, the result is null.
        /// </summary>
        private static ITreeNodeDescription SelectGroupForPaste(IEnumerable<ITreeNodeDescription> selected)
        {
            var list = selected.ToList();
            if (list.Count == 1)
            {
                if (list.Single() is LoopViewModel group)
                {
                    return group;
                }
            }

            var screens = list.OfType<ScreenViewModel>().ToList();
            var firstGroup = screens.FirstOrDefault()?.Parent as LoopViewModel;
            return screens.All(s => s.Parent.Equals(firstGroup)) ? firstGroup : null;
        }
        
        /// <summary>
        /// Inserts the elements on the active layer and selects them inside one history
        /// transaction. On any exception the transaction is rolled back and an Error result is
        /// returned without committing; otherwise the document is committed.
        /// </summary>
        private static NTransactionResult Paste(NNodeList elements, ScreenDrawingDocument document, NSelection selection)
        {
            NTransactionResult result = new NTransactionResult(NDR.TransactionPaste);

            document.HistoryService.StartTransaction(new GroupAction(NDR.TransactionPaste, document));
            try
            {
                result.Combine(
                    new NBatchInsert(document, elements)
                        .Append(document.ActiveLayer, false)
                    , false);
                
                selection.SingleSelect(elements);
            }
            catch (Exception ex)
            {
                document.HistoryService.Rollback();
                result.LogError(ex);
                result.Status = TransactionResultStatus.Error;
                return result;
            }

            document.Commit();
            return result;            
        }

        /// <summary>
        /// Works on a copy of the list, replacing each entry with one whose device has a new id and
        /// the same transitions and variables. It records old id to new id for remapping
        /// transitions.
        /// </summary>
        private List<ScreenCopyData> CreateScreenDeviceWithNewUId(IEnumerable<ScreenCopyData> screensInfo, out Dictionary<Guid, Guid> oldScreenIdToNew)
        {
            var screensToPasteWithNewUId = screensInfo.ToList();
            oldScreenIdToNew = new Dictionary<Guid, Guid>();
            for (var i = 0; i < screensToPasteWithNewUId.Count; i++)
            {
                var newScreenDevice = CreateScreenDeviceWithNewId(screensToPasteWithNewUId[i].Device);
                oldScreenIdToNew[screensToPasteWithNewUId[i].Device.UniqueId] = newScreenDevice.UniqueId;
                screensToPasteWithNewUId[i] = new ScreenCopyData(newScreenDevice, screensToPasteWithNewUId[i].Transitions, screensToPasteWithNewUId[i].Variables);
            }

            return screensToPasteWithNewUId;
        }

        private ScreenDevice CreateScreenDeviceWithNewId(ScreenDevice oldScreenDevice)
        {
            // The cast throws when the document is not a SymbolsScreenDrawingDocument.
            var screenDocumentSnapshot = ((SymbolsScreenDrawingDocument)oldScreenDevice.ScreenDocument).CreateSnapshot();
            // Both the document and the device get fresh ids. Title, description, the
            // hide-empty-rows flag, size and element snapshots are carried over.
            var screenDocumentSnapshotWithNewUId = new SymbolsScreenDocumentSnapshot(Guid.NewGuid(),
                screenDocumentSnapshot.SymbolsPerLine,
                screenDocumentSnapshot.CountLines, 
                screenDocumentSnapshot.Width, 
                screenDocumentSnapshot.Height, 
                screenDocumentSnapshot.ElementSnapshots);
            var screenDeviceSnapshot = new ScreenDeviceSnapshot(Guid.NewGuid(), 
                                                                oldScreenDevice.Title, 
                                                                oldScreenDevice.Description,
                                                                oldScreenDevice.ShouldHideEmptyRows,
                                                                screenDocumentSnapshotWithNewUId);

            return new ScreenDevice(screenDeviceSnapshot, _host.GetDeviceDescription(), _controlElementFactory);
        }

        /// <summary>
        /// Fresh ids keep pasted elements from sharing ids with the elements they were copied from.
        /// </summary>
        private static void InitializeElementsAfterPaste(NNodeList elements)
        {
            foreach (ControlElement element in elements)
            {
                element.UniqueId = Guid.NewGuid();
            }
        }

        /// <summary>
        /// Writes the resolved descriptor into the field named by the event's field handle on its
        /// target object. An id missing from the map throws InvalidOperationException.
        /// </summary>
        private static void HandleVariableReferenceDiscoveredEvents(
            IEnumerable<VariableReferenceNotResolvedEvent> events,
            IDictionary<Guid, IVariableDescriptor> oldVariableIdToNew)
        {
            foreach (var ev in events)
            {
                if (!oldVariableIdToNew.TryGetValue(ev.VariableUId, out var variableDescriptor))
                {
                    throw new InvalidOperationException();
                }

                var fieldInfo = FieldInfo.GetFieldFromHandle(ev.FieldHandle);
                fieldInfo.SetValue(ev.Target,
                    variableDescriptor is NotSupportedVariable ? ev.DefaultPropertyValue : variableDescriptor);
            }
        }

        /// <summary>
        /// A screen reference is resolved first among the screens being pasted, still under their
        /// old ids, then among the tree's existing screens, and falls back to ScreenDevice.Empty.
        /// The result is wrapped in an unnamed Object-typed PropertyValue before it is written to
        /// the field.
        /// </summary>
        private static void HandleScreenDeviceDiscoveredEvents(
            IEnumerable<ScreenDeviceDiscoveredEvent> events,
            IDictionary<Guid, ScreenDevice> pastingScreens,
            IDictionary<Guid, ScreenDevice> existScreens)
        {
            foreach (var ev in events)
            {
                if (!pastingScreens.TryGetValue(ev.ScreenDeviceUId, out var screenDevice))
                {
                    screenDevice = existScreens.TryGetValue(ev.ScreenDeviceUId, out var existsScreen)
                        ? existsScreen
                        : ScreenDevice.Empty;
                }

                var fieldInfo = FieldInfo.GetFieldFromHandle(ev.FieldHandle);
                fieldInfo.SetValue(ev.Target, new PropertyValue(string.Empty, VariableType.Object) {Value = screenDevice});
            }
        }
    }
}
