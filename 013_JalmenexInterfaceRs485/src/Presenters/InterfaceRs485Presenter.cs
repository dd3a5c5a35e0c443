/*
 * Keeps an RS-485 interface model, its settings view and its tree node in step, and manages the
 * device nodes beneath that node. The constructor wires the toolbar and context commands, fills
 * the view from the model and subscribes to the model's mode events. View edits then flow back to
 * the model through handlers. UpdateView detaches those handlers while it writes, so its own
 * writes never echo into the model. A mode change, whether made in the view or on the model,
 * clears every device, adds a self device in Slave mode and rebuilds the context menu.
 */
using Nevron.UI.WinForm.Controls;
using Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters;
using Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters.Serialization;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Validators;
using Jalmenex.General;
using Jalmenex.InterfaceRs485.Helper;
using Jalmenex.InterfaceRs485.Adapters;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.InterfaceRs485.Properties;
using Jalmenex.InterfaceRs485.Views;
using Jalmenex.ProgrammableRelay;
using static Jalmenex.ProgrammableRelay.ModbusDefinitions;
using Jalmenex.ProgrammableRelay.Series200;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using ValidationResult = System.ComponentModel.DataAnnotations.ValidationResult;

namespace Jalmenex.InterfaceRs485.Presenters
{
    /// <summary>
    /// Serves as the interface's node container for the host and as a slot-bound device interface;
    /// the slot members at the end report and lock the slot chosen in the view.
    /// </summary>
    public sealed class InterfaceRs485Presenter : INodeContainer, IDisposable, IDeviceInterfaceNodeContainer
    {
        private readonly BaseInterfaceRs485Model _model;

        private readonly INodeContainerFactory _deviceNodeContainerFactory;

        private readonly global::InterfaceRs485.Views.Interface485View _view;

        private readonly TreeNodeEx _root;

        private readonly IModuleInterfaceHost _host;

        /// <summary>
        /// Checks both the timeout text and the number of devices; the Rs485Request passed with
        /// each call selects which check applies.
        /// </summary>
        private readonly BaseValidator<IRs485InterfaceInfo> _interfaceValidator;

        private readonly IShowOpenFileDialog _showOpenFileDialog;

        private readonly IReadDeviceTemplateFromFileService _readDeviceTemplateFromFile;

        /// <summary>
        /// Set by the first Dispose call so that later calls return without detaching or disposing
        /// again.
        /// </summary>
        private bool _disposed;
        
        public Control TopControl => _view.TopControl;

        public Control Content => _view;

        internal InterfaceRs485Presenter(
            BaseInterfaceRs485Model model,
            INodeContainerFactory deviceNodeContainerFactory,
            global::InterfaceRs485.Views.Interface485View interfaceView,
            IModuleInterfaceHost host,
            IShowOpenFileDialog showOpenFileDialog,
            IReadDeviceTemplateFromFileService readDataFromFileService)
        {
            _model = model ?? throw new ArgumentNullException(nameof(model));
            _deviceNodeContainerFactory = deviceNodeContainerFactory ??
                                          throw new ArgumentNullException(nameof(deviceNodeContainerFactory));
            _host = host ?? throw new ArgumentNullException(nameof(host));
            _showOpenFileDialog = showOpenFileDialog ?? throw new ArgumentNullException(nameof(showOpenFileDialog));
            _readDeviceTemplateFromFile = readDataFromFileService ?? throw new ArgumentNullException(nameof(readDataFromFileService));
            // The root node must exist before GetContextMenuCommands runs below, because the host
            // builds its context commands for this node.
            _root = new TreeNodeEx(this, new NCommand[0]);
            _view = interfaceView ?? throw new ArgumentNullException(nameof(interfaceView));
            // A timeout validator wrapping a device-quantity validator; the innermost one receives
            // null.
            _interfaceValidator = new Rs485InterfaceTimeoutValidator(new Rs485InterfaceDeviceQtyValidator(null));

            _view.TopControl.Text = _model.Description;
            _view.ToolBarCommands.AddRange(GetToolBarCommands());
            _root.ContextCommands.AddRange(GetContextMenuCommands());

            // The slot count comes from the device description, and the view limits slot choices
            // to it; the list is filled before the view shows the model's slot.
            _view.ApplySlotSettings(_host.GetDeviceDescription().SlotCount, _model.SlotNumber);

            // Node text and view fields are filled from the model here. UpdateView attaches the
            // view handlers, and the model's mode events are subscribed last.
            UpdateTreeNodeText();
            UpdateView();

            AttachToModelEvents();
        }

        public IEnumerable<IRs485DeviceInfo> GetDevicesInfo()
        {
            yield break;
        }

        public IModelInfo GetModelInfo() => _model;

        public ValidationResult ValidateData() => ValidationResult.Success;

        public NTreeNode GetTreeNode() => _root;

        /// <summary>
        /// Detaching first stops the property writes below from firing the change handlers, which
        /// would write the same values back to the model or rerun timeout validation. It also keeps
        /// each handler subscribed only once, since AttachToViewEvents runs on every call.
        /// </summary>
        public void UpdateView()
        {
            DetachFromViewEvents();

            _view.SlotNumber = _model.SlotNumber;
            _view.Mode = _model.Mode;
            _view.Parity = _model.Parity;
            _view.Speed = _model.Speed;
            _view.StopBitsCount = _model.StopBitsCount;
            _view.DataBits = _model.DataBits;
            _view.TimeOut = _model.TimeOut.ToString(CultureInfo.InvariantCulture);
            // A null model comment is shown as an empty field.
            _view.Comment = _model.Comment ?? string.Empty;
            _view.Protocol = _model.Protocol;

            AttachToViewEvents();
        }

        /// <summary>
        /// Every converter runs even after an earlier one fails. Each failure adds its message plus
        /// a newline, so errorString is empty only when all of them succeed. The view is refreshed
        /// either way and shows whatever values reached the model.
        /// </summary>
        public void UpdateModelFromParameters(out string errorString)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (ParameterValueBaseConverter conv in _model.ParameterValueConverters)
            {
                if (!conv.UpdateModel(out string currentError))
                {
                    sb.Append($"{currentError}{Environment.NewLine}");
                }
            }

            errorString = sb.ToString();

            UpdateView();
        }

        /// <summary>
        /// Starts from the host's commands for the root node. Only in Master mode are the
        /// add-device and add-from-templates commands placed in front, at positions 0 and 1.
        /// ApplyModeVisualChanges calls this again after each mode change so the menu follows the
        /// mode.
        /// </summary>
        public NCommand[] GetContextMenuCommands()
        {
            List<NCommand> menuItems = new List<NCommand>(_host.GetContextCommands(_root));

            if (_model.Mode == Rs485Mode.Master)
            {
                NCommand addDeviceCommand = new NCommand(new NCommandProperties() { Text = Resources.AddDevice });
                addDeviceCommand.Properties.ImageInfo.Image = Resources.add_variable;
                addDeviceCommand.Click += (sender, args) =>
                {
                    // The check is made for the count after adding; with three children, the
                    // validator is asked about four.
                    if (IsInterfaceValid(_model.GetModelChildren().Count))
                    {
                        AddDevice(_model.CreateDeviceModel(Resources.DeviceName, _deviceNodeContainerFactory),
                            _host.GetVariableCollectionController());
                    }
                };

                menuItems.Insert(0, addDeviceCommand);

                NCommand makeDefaultDeviceCommand = new NCommand(new NCommandProperties { Text = Resources.AddFromTemplates });
                makeDefaultDeviceCommand.Click += OnAddFromTemplateCommandClick;
                menuItems.Insert(1, makeDefaultDeviceCommand);
            }

            return menuItems.ToArray();
        }
        
        private NCommand[] GetToolBarCommands()
        {
            List<NCommand> commands = new List<NCommand>();

            NCommand makeDefaultInterfaceCommand = new NCommand(new NCommandProperties() { Text = Resources.MakeDefault });
            makeDefaultInterfaceCommand.Properties.ImageInfo.Image = Resources.SetAsDefault_16;
            makeDefaultInterfaceCommand.Click += (sender, args) =>
            {
                _view.TopControl.Focus();
                DefaultInterfaceModelProxy.SetDefaultModel(_model, _host);
            };
            commands.Add(makeDefaultInterfaceCommand);

            NCommand factorySettingsCommand = new NCommand(new NCommandProperties() { Text = Resources.FactorySettings });
            factorySettingsCommand.Properties.ImageInfo.Image = Resources.FactorySettings_16;
            factorySettingsCommand.Click += (sender, args) =>
                                            {
                                                // Factory settings come from the interface
                                                // description whose Library equals this assembly's
                                                // file name, that is, its name plus ".dll".
                                                string currLibName = Assembly.GetExecutingAssembly().GetName().Name + ".dll";

                                                // Only the DefaultSystem and Series200System
                                                // families are handled; any other family throws
                                                // NotSupportedException. The second switch, with its
                                                // single var pattern, only applies the search to the
                                                // chosen list. When no description matches,
                                                // InvalidOperationException is thrown with the
                                                // DefaultSettingsNotWrote text before the model is
                                                // touched.
                                                Rs485InterfaceDescription dsRs485 =
                                                    _host.GetDeviceDescription().DeviceFamily switch
                                                    {
                                                        DefaultSystem defaultSystem =>
                                                            defaultSystem.DeviceInterfaces,
                                                        Series200System series200System =>
                                                            series200System.DeviceInterfaces,
	                                                    _ => throw new NotSupportedException(),
                                                    } switch
                                                    {
                                                        var comboBox =>
                                                            comboBox.OfType<Rs485InterfaceDescription>().FirstOrDefault(
                                                                desc => string.Equals(currLibName, desc.Library)),
                                                    } ?? throw new InvalidOperationException(
                                                             Resources.DefaultSettingsNotWrote);

                                                // The description's numeric values are cast straight
                                                // to the model's enums, and the timeout to uint. The
                                                // model is written directly, so UpdateView is needed
                                                // afterwards to show the new values.
                                                _model.Protocol = (Rs485Protocol)dsRs485.Protocol;
                                                _model.Speed = (Rs485Speed)dsRs485.Speed;
                                                _model.Parity = (Rs485Parity)dsRs485.Parity;
                                                _model.StopBitsCount = (Rs485StopBitsCount)dsRs485.StopBits;
                                                _model.DataBits = (Rs485DataBits)dsRs485.DataBits;
                                                _model.TimeOut = (uint)dsRs485.Timeout;

                                                UpdateView();
                                            };
            commands.Add(factorySettingsCommand);

            // Both toolbar commands show image and text.
            foreach (NCommand command in commands)
            {
                command.Properties.Style = CommandStyle.ImageAndText;
            }

            return commands.ToArray();
        }

        /// <summary>
        /// Declared async void as an event handler, so the catch blocks here are the only place its
        /// exceptions are handled. The steps are: file dialog, host-side conversion of the chosen
        /// files, reading their contents and deserializing them into a fresh repository. Last comes
        /// the add service, which gets IsInterfaceValid as its check and AddDevice as the way to
        /// attach each device.
        /// </summary>
        private async void OnAddFromTemplateCommandClick(object sender, CommandEventArgs commandEventArgs)
        {
            DeviceTemplateSerializer serializer = new DeviceTemplateSerializer();
            DeviceTemplateRepository templateRepository = new DeviceTemplateRepository();
            InterfaceRs485.Application.AddDeviceTemplateService addService =
                new InterfaceRs485.Application.AddDeviceTemplateService(templateRepository, _deviceNodeContainerFactory,
                    _host, _model);

            try
            {
                // The filter uses the WinForms "label|patterns" pairing: the first entry matches
                // both .dvtpe and .dvtp files, the second matches all files.
                string[] files = _showOpenFileDialog.Show(_host.GetInitialNetDeviceLocalDirectory(),
                    Jalmenex.DeviceTemplates.Properties.Resources.DeviceTemplates +
                    " (*.dvtpe;.dvtp)|*.dvtpe;*.dvtp|" + DeviceTemplates.Properties.Resources.AllFiles +
                    " (*.*)|*.*",
                    Jalmenex.DeviceTemplates.Properties.Resources.DeviceTemplatesLoad);

                templateRepository.Deserialize(
                    await _readDeviceTemplateFromFile.Read((await this.ConvertFilesIfNeeded(files)).ToArray()), serializer);

                addService.Add(IsInterfaceValid,
                    (deviceModel, variableController) => AddDevice(deviceModel, variableController));
            }
            catch (OperationCanceledException)
            {
                // user pressed cancel.
            }
            catch (Exception e)
            {
                // Any other failure from the dialog, conversion, reading or adding is shown in a
                // message box instead of escaping the handler.
                _host.ShowMessage(e.Message, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
            }
        }

        /// <summary>
        /// Passes the device count plus one, which is the count the interface would have after the
        /// addition. ShowErrorMessage is handed to the validator for reporting a rejection.
        /// </summary>
        private bool IsInterfaceValid(int deviceModelCollectionCount)
        {
            return _interfaceValidator.IsValid(deviceModelCollectionCount + 1, _model,
                new Rs485Request(Rs485ValidatingParameter.DeviceModelQty),
                ShowErrorMessage);
        }

        public void UpdateTreeNodeText()
        {
            // The text is the model's string form followed by the mode's description; it is
            // rebuilt after slot and mode changes.
            _root.Text = $"{_model}, {_model.Mode.GetDescription()}";
        }

        /// <summary>
        /// Must subscribe exactly the handlers that DetachFromViewEvents removes, or UpdateView
        /// would leave some of them subscribed twice or not at all.
        /// </summary>
        private void AttachToViewEvents()
        {
            _view.SlotNumberChanged += OnViewSlotNumberChanged;
            _view.ModeChanged += OnViewModeChanged;
            _view.SpeedChanged += OnViewSpeedChanged;
            _view.StopBitsCountChanged += OnViewStopBitsCountChanged;
            _view.ParityChanged += OnViewParityChanged;
            _view.DataBitsChanged += OnViewDataBitsChanged;
            _view.TimeOutChanged += OnViewTimeOutChanged;
            _view.CommentChanged += OnViewCommentChanged;
            _view.ProtocolChanged += OnViewProtocolChanged;
        }

        private void AttachToModelEvents()
        {
            _model.ModeChanging += OnModelModeChanging;
            _model.ModeChanged += OnModelModeChanged;
        }

        private void DetachFromViewEvents()
        {
            _view.SlotNumberChanged -= OnViewSlotNumberChanged;
            _view.ModeChanged -= OnViewModeChanged;
            _view.SpeedChanged -= OnViewSpeedChanged;
            _view.StopBitsCountChanged -= OnViewStopBitsCountChanged;
            _view.ParityChanged -= OnViewParityChanged;
            _view.DataBitsChanged -= OnViewDataBitsChanged;
            _view.TimeOutChanged -= OnViewTimeOutChanged;
            _view.CommentChanged -= OnViewCommentChanged;
            _view.ProtocolChanged -= OnViewProtocolChanged;
        }

        private void DetachFromModelEvents()
        {
            _model.ModeChanging -= OnModelModeChanging;
            _model.ModeChanged -= OnModelModeChanged;
        }
        
        private void OnViewSpeedChanged(object sender, EventArgs e)
        {
            _model.Speed = _view.Speed;
        }

        private void OnViewCommentChanged(object sender, EventArgs e)
        {
            _model.Comment = _view.Comment;
        }

        /// <summary>
        /// Validation runs on the raw text before parsing, so uint.Parse only sees accepted text. A
        /// rejected value is replaced by the model's current timeout while this handler is
        /// unsubscribed, so the revert triggers no second validation or error message.
        /// </summary>
        private void OnViewTimeOutChanged(object sender, EventArgs e)
        {
            string timeoutString = _view.TimeOut;

            if (!_interfaceValidator.IsValid(timeoutString, _model,
                    new Rs485Request(Rs485ValidatingParameter.Time),
                    ShowErrorMessage))
            {
                _view.TimeOutChanged -= OnViewTimeOutChanged;
                _view.TimeOut = _model.TimeOut.ToString(CultureInfo.InvariantCulture);
                _view.TimeOutChanged += OnViewTimeOutChanged;
            }
            else
            {
                _model.TimeOut = uint.Parse(timeoutString);
            }
        }

        private void OnViewDataBitsChanged(object sender, EventArgs e)
        {
            _model.DataBits = _view.DataBits;
        }

        private void OnViewParityChanged(object sender, EventArgs e)
        {
            _model.Parity = _view.Parity;
            // Unlike the other single-field handlers, a parity change refreshes every view field
            // from the model.
            UpdateView();
        }

        private void OnViewStopBitsCountChanged(object sender, EventArgs e)
        {
            _model.StopBitsCount = _view.StopBitsCount;
        }
        
        /// <summary>
        /// Changing the mode discards the devices. The warning appears only when child nodes exist
        /// and at least one child model is modified; answering No restores the old mode in the view
        /// through UpdateView.
        /// </summary>
        private void OnViewModeChanged(object sender, EventArgs e)
        {
            if (_model.Mode == _view.Mode)
            {
                return;
            }

            bool isModified = _model.GetModelChildren().Any(childModel => childModel.IsModified);

            if (_root.Nodes.Count > 0 & isModified && _host.ShowMessage(Resources.SlaveWarning,
                MessageBoxButtons.YesNo, JalmenexSystemImages.Exclamation) == DialogResult.No)
            {
                UpdateView();
                return;
            }

            // The model's mode events are detached while the mode is set. This way
            // OnModelModeChanging does not prompt again and OnModelModeChanged does not apply the
            // change twice. ApplyModeVisualChanges is then called directly.
            DetachFromModelEvents();
            _model.Mode = _view.Mode;
            AttachToModelEvents();
            ApplyModeVisualChanges();
        }

        /// <summary>
        /// Handles mode changes made on the model outside this view's handler. The change is
        /// canceled when the mode is unchanged, or when child nodes exist and the user answers No.
        /// Unlike the view path, any child node triggers the warning, modified or not. Devices are
        /// cleared before the mode changes, and a clearing failure shows its message and cancels
        /// the change.
        /// </summary>
        private void OnModelModeChanging(object sender, ActionEventArgs<Rs485Mode> e)
        {
            if (_model.Mode == e.Value || _root.Nodes.Count > 0 &&
                _host.ShowMessage(Resources.SlaveWarning, MessageBoxButtons.YesNo,
                    JalmenexSystemImages.Exclamation) == DialogResult.No)
            {
                e.Canceled = true;
                return;
            }

            try
            {
                ClearDeviceModelsCollections();
            }
            catch (InvalidOperationException invalidOperationException)
            {
                _host.ShowMessage(invalidOperationException.Message, MessageBoxButtons.OK,
                    JalmenexSystemImages.Exclamation);
                e.Canceled = true;
            }
        }

        private void OnModelModeChanged(object sender, EventArgs eventArgs)
        {
            ApplyModeVisualChanges();
        }

        /// <summary>
        /// The old slot is read before the model is written, so the host can be told both numbers.
        /// </summary>
        private void OnViewSlotNumberChanged(object sender, EventArgs e)
        {
            int newSlotNumber = _view.SlotNumber;
            int oldSlotNumber = _model.SlotNumber;

            _model.SlotNumber = newSlotNumber;
            UpdateTreeNodeText();

            _host.OnSlotNumberSwaped(this, oldSlotNumber, newSlotNumber);
        }

        private void OnViewProtocolChanged(object sender, EventArgs e)
        {
            _model.Protocol = _view.Protocol;
        }
        
        /// <summary>
        /// Clears the devices for the new mode. If clearing fails, the mode is rolled back in both
        /// model and view, with the view and model mode handlers detached so the rollback prompts
        /// nothing and is not applied again. For example, a failed switch to Slave restores Master,
        /// and Master rolls back to Slave.
        /// </summary>
        private void ApplyModeVisualChanges()
        {
            try
            {
                ClearDeviceModelsCollections();
            }
            catch (InvalidOperationException invalidOperationException)
            {
                _view.ModeChanged -= OnViewModeChanged;
                Rs485Mode backupRs485Mode = _model.Mode == Rs485Mode.Master ? Rs485Mode.Slave : Rs485Mode.Master;
                DetachFromModelEvents();
                _model.Mode = _view.Mode = backupRs485Mode;
                AttachToModelEvents();
                _view.ModeChanged += OnViewModeChanged;
                _host.ShowMessage(invalidOperationException.Message, MessageBoxButtons.OK,
                    JalmenexSystemImages.Exclamation);
                return;
            }

            // In Slave mode the interface itself appears as one device node.
            if (_model.Mode == Rs485Mode.Slave)
            {
                AddSelfDevice();
            }

            // The context menu is rebuilt because the add commands exist only in Master mode.
            List<NCommand> contextCommands = _root.ContextCommands;
            contextCommands.Clear();
            contextCommands.AddRange(GetContextMenuCommands());
            UpdateView();

            UpdateTreeNodeText();
        }
        
        private void ShowErrorMessage(string message)
        {
            _host.ShowMessage(message, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
        }

        /// <summary>
        /// Each pass removes item 0 through the variable collection controller, and the list is not
        /// fetched again, so the loop ends only when that removal shrinks the model's child list.
        /// Each child must be an IRs485DeviceInfo, or the cast throws. The tree nodes are disposed
        /// before the collection is cleared, and the model is then marked modified.
        /// </summary>
        private void ClearDeviceModelsCollections()
        {
            IVariableCollectionController variableCollectionController = _host.GetVariableCollectionController();
            IList<IModelInfo> modelInfos = _model.GetModelChildren();

            while (modelInfos.Count > 0)
            {
                variableCollectionController.RemoveDeviceInfo((IRs485DeviceInfo)modelInfos[0]);
            }

            _root.Nodes.GetAllTreeNodes().DisposeTreeNodes();

            _root.Nodes.Clear();

            _model.IsModified = true;
        }

        /// <summary>
        /// Registers the self device with the variable collection controller before creating any
        /// view. If registration throws InvalidOperationException, no node is added and the message
        /// is shown. The view type follows the interface mode: Slave, otherwise Master.
        /// </summary>
        internal void AddSelfDevice()
        {
            BaseRs485DeviceModel selfDeviceModel = _model.CreateDeviceModel(Resources.SelfName, _deviceNodeContainerFactory);

            try
            {
                _host.GetVariableCollectionController().AddDeviceInfo(selfDeviceModel);

                Rs485DevicePresenter selfDevicePresenter = new Rs485DevicePresenter(selfDeviceModel, _host);

                Rs485BaseDeviceView view = _model.Mode switch 
                {
                    Rs485Mode.Slave => new Rs485SlaveDeviceView(selfDevicePresenter),
                    _ => new Rs485MasterDeviceView(selfDevicePresenter)
                };

                NTreeNode selfNode = view.GetTreeNode();
                _root.Nodes.Add(selfNode);
                _root.Expand();
                _model.IsModified = true;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                _host.ShowMessage(invalidOperationException.Message, MessageBoxButtons.OK,
                    JalmenexSystemImages.Exclamation);
            }
        }
        
        /// <summary>
        /// Same steps as AddSelfDevice, for a supplied model and controller. Registration comes
        /// first, so a registration failure leaves the tree unchanged.
        /// </summary>
        private void AddDevice(BaseRs485DeviceModel deviceModel,
            IVariableCollectionController variableController)
        {
            try
            {
                variableController.AddDeviceInfo(deviceModel);

                Rs485DevicePresenter devicePresenter = new Rs485DevicePresenter(deviceModel, _host);

                Rs485BaseDeviceView newDeviceView = _model.Mode switch
                {
	                Rs485Mode.Slave => new Rs485SlaveDeviceView(devicePresenter),
	                _ => new Rs485MasterDeviceView(devicePresenter)
                };

                NTreeNode node = newDeviceView.GetTreeNode();
                _root.Nodes.Add(node);
                _root.Expand();
                _model.IsModified = true;
            }
            catch (InvalidOperationException invalidOperationException)
            {
                _host.ShowMessage(invalidOperationException.Message, MessageBoxButtons.OK,
                    JalmenexSystemImages.Exclamation);
            }
        }

        /// <summary>
        /// The host converts the template files where needed and returns the file names to read in
        /// their place.
        /// </summary>
        private Task<IEnumerable<string>> ConvertFilesIfNeeded(IEnumerable<string> fileNames)
        {
            return _host.RunDeviceTemplateConverter(fileNames);
        }

        /// <summary>
        /// Detaches the model's mode events so the model no longer calls into this presenter, then
        /// disposes the view and the root node.
        /// </summary>
        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }

            DetachFromModelEvents();
            _view.Dispose();
            _root.Dispose();
            _disposed = true;
        }

        #region IDeviceInterfaceNodeContainer Members

        public int SlotNumber => _view.SlotNumber;

        public bool IsSlotNumberFixed => false;

        /// <summary>
        /// While the slot is occupied, the view's slot selector is locked; NotifyOnSlotReleased
        /// unlocks it.
        /// </summary>
        public void NotifyOnSlotOccupied(int slotNumber)
        {
            _view.CanEditSlotNumber = false;
        }

        public void NotifyOnSlotReleased(int slotNumber)
        {
            _view.CanEditSlotNumber = true;
        }

        #endregion IDeviceInterfaceNodeContainer Members
    }
}
