/*
 * Presents one RS-485 device model to a WinForms view and edits it through the module host. The
 * numeric and name fields arrive as text. Each setter runs the validator registered for it in the
 * constructor and writes the parsed value into the shared model only when that passes. It always
 * keeps the raw text, so an invalid entry stays visible until it is corrected or the errors are
 * cleared. The class also builds variable presenters, adds, removes, replicates and checks
 * variables through the host's collection controller, and saves the device as a template. Every
 * change goes to the same model, and changes that alter its contents set its IsModified flag.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MVP;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters;
using Jalmenex.DeviceTemplates.InfrastructureLayer.Adapters.Serialization;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Validators;
using Jalmenex.General;
using Jalmenex.InterfaceRs485.Adapters;
using Jalmenex.InterfaceRs485.Application;
using Jalmenex.InterfaceRs485.InfrastructureLayer.Adapters;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.ProgrammableRelay;
using ExtensionMethods = Jalmenex.ExternalInterfaces.ExtensionMethods;
using Jalmenex.InterfaceRs485.Views;
using OperationCanceledException = System.OperationCanceledException;
using Resources = Jalmenex.InterfaceRs485.Properties.Resources;

namespace Jalmenex.InterfaceRs485.Presenters;

/// <summary>
/// Implements IServiceProvider so that views can ask for this device's validator chain or the
/// host's variable collection controller without holding the presenter's concrete type.
/// </summary>
public sealed class Rs485DevicePresenter : BaseViewModelWithValidation, IServiceProvider
{
    private const string Num1 = "1";
    private const string Num2 = "2";
    private const string Num3 = "3";
    private const string Num4 = "4";
    private readonly IModuleInterfaceHost _moduleInterfaceHost;
    private readonly BaseRs485DeviceModel _model;
    /// <summary>
    /// Built once in the constructor from the network descriptions that match the model's mode at
    /// that moment. The replicate service and every validation method share this same instance.
    /// </summary>
    private readonly ValidatorChainBaseProxy _validatorChainProxy;
    private readonly ReplicateVariableService _replicateVariableService;
    /// <summary>
    /// The six nullable strings hold the text last typed into each field. A getter returns it only
    /// while the base indexer reports an error for that property, and otherwise formats the model's
    /// value.
    /// </summary>
    private string? _nameDevice;
    private string? _pollingAsString;
    private string? _timeoutAsString;
    private string? _addressAsString;
    private string? _attempsAsString;
    private string? _registersPerRequestCountAsString;

    public event EventHandler? ExternalVariableEditorOpened;

    internal ValidatorChainBaseProxy ValidatorChainProxy => _validatorChainProxy;

    #region First register

    /// <summary>
    /// Each of the four labels gives the position a byte takes in the transmitted order. With both
    /// flags false, boxes 1 to 4 read 1,2,3,4. With only IsElderByteForward they read 2,1,4,3,
    /// which swaps the bytes within each register. With only IsElderRegForward they read 3,4,1,2,
    /// which swaps the registers. With both set they read 4,3,2,1.
    /// </summary>
    public string TextRegisterByte1
    {
        get
        {
            var isElderRegFirst = _model.IsElderRegForward;
            var isElderByteFirst = _model.IsElderByteForward;
            if (!isElderRegFirst && !isElderByteFirst) return "1";
            if (!isElderRegFirst && isElderByteFirst) return "2";
            if (isElderRegFirst && !isElderByteFirst) return "3";
            return "4";
        }
    }

    public string TextRegisterByte2
    {
        get
        {
            var isElderRegFirst = _model.IsElderRegForward;
            var isElderByteFirst = _model.IsElderByteForward;
            if (!isElderRegFirst && !isElderByteFirst) return "2";
            if (!isElderRegFirst && isElderByteFirst) return "1";
            if (isElderRegFirst && !isElderByteFirst) return "4";
            return "3";
        }
    }

    public string TextRegisterByte3
    {
        get
        {
            var isElderRegFirst = _model.IsElderRegForward;
            var isElderByteFirst = _model.IsElderByteForward;
            if (!isElderRegFirst && !isElderByteFirst) return "3";
            if (!isElderRegFirst && isElderByteFirst) return "4";
            if (isElderRegFirst && !isElderByteFirst) return "1";
            return "2";
        }
    }

    public string TextRegisterByte4
    {
        get
        {
            var isElderRegFirst = _model.IsElderRegForward;
            var isElderByteFirst = _model.IsElderByteForward;
            if (!isElderRegFirst && !isElderByteFirst) return "4";
            if (!isElderRegFirst && isElderByteFirst) return "3";
            if (isElderRegFirst && !isElderByteFirst) return "2";
            return "1";
        }
    }

    /// <summary>
    /// Boxes 1 and 2 share one colour and boxes 3 and 4 share the other. The two colours change
    /// places when IsElderRegForward flips, which follows the register swap shown by the labels.
    /// </summary>
    public Color ColorRegisterByte1
    {
        get
        {
            if (!_model.IsElderRegForward) return SystemColors.ActiveCaption;
            return SystemColors.InactiveCaption;
        }
    }

    public Color ColorRegisterByte2
    {
        get
        {
            if (!_model.IsElderRegForward) return SystemColors.ActiveCaption;
            return SystemColors.InactiveCaption;
        }
    }

    public Color ColorRegisterByte3
    {
        get
        {
            if (!_model.IsElderRegForward) return SystemColors.InactiveCaption;
            return SystemColors.ActiveCaption;
        }
    }

    public Color ColorRegisterByte4
    {
        get
        {
            if (!_model.IsElderRegForward) return SystemColors.InactiveCaption;
            return SystemColors.ActiveCaption;
        }
    }

    #endregion

    /// <summary>
    /// When no status variable is chosen, the shared empty-variable text is shown instead of a
    /// descriptor.
    /// </summary>
    public string StatusVariableDescriptor
    {
        get
        {
            var variableDescriptor = _model.StatusVariableDescriptor;
            if (variableDescriptor == null)
                return Jalmenex.ExternalInterfaces.Properties.Resources.EmptyVariable;
            return variableDescriptor.ToString()!;
        }
    }

    public string EnablePollingVariableDescriptor
    {
        get
        {
            var variableDescriptor = _model.EnablePollingVariableDescriptor;
            if (variableDescriptor == null)
                return Jalmenex.ExternalInterfaces.Properties.Resources.EmptyVariable;
            return variableDescriptor.ToString()!;
        }
    }

    public string Comment
    {
        get => _model.Comment;
        set
        {
            _model.Comment = value;
            OnPropertyChanged(nameof(Comment));
        }
    }

    #region Properties

    /// <summary>
    /// A valid value is parsed and stored in the model, and an invalid one leaves the model
    /// unchanged. Either way the typed text is kept and a change is raised. For example, typing
    /// text that fails validation keeps the old model count, and the getter shows the typed text
    /// while its error stands.
    /// </summary>
    public string Attemps
    {
        get
        {
            if (!string.IsNullOrEmpty(this[nameof(Attemps)]))
            {
                return _attempsAsString!;
            }

            return _model.Attempts.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        set
        {
            if (Validate(value, nameof(Attemps)))
            {
                _model.Attempts = uint.Parse(value);
            }

            _attempsAsString = value;
            OnPropertyChanged(nameof(Attemps));
        }
    }

    public string TimeOut
    {
        get
        {
            if (!string.IsNullOrEmpty(this[nameof(TimeOut)]))
                return _timeoutAsString!;
            return _model.TimeOut.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        set
        {
            if (Validate(value, nameof(TimeOut)))
            {
                _model.TimeOut = uint.Parse(value);
            }

            _timeoutAsString = value;
            OnPropertyChanged(nameof(TimeOut));
        }
    }

    public string Polling
    {
        get
        {
            if (!string.IsNullOrEmpty(this[nameof(Polling)]))
            {
                return _pollingAsString!;
            }

            return _model.Polling.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }
        set
        {
            if (Validate(value, nameof(Polling)))
            {
                _model.Polling = uint.Parse(value);
            }
            _pollingAsString = value;
            OnPropertyChanged(nameof(Polling));
        }
    }

    public string Address
    {
        get
        {
            if (!string.IsNullOrEmpty(this[nameof(Address)]))
            {
                return _addressAsString!;
            }

            return _model.Address.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }

        set
        {
            if (Validate(value, nameof(Address)))
            {
                _model.Address = uint.Parse(value);
            }

            _addressAsString = value;
            OnPropertyChanged(nameof(Address));
        }
    }

    public string RegistersPerRequestCount
    {
        get
        {
            if (!string.IsNullOrEmpty(this[nameof(RegistersPerRequestCount)]))
                return _registersPerRequestCountAsString!;
            return _model.RegistersPerRequestCount.ToString(System.Globalization.CultureInfo.CurrentCulture);
        }
        set
        {
            if (Validate(value, nameof(RegistersPerRequestCount)))
            {
                // Parsed as uint and then narrowed to the model's ushort field.
                _model.RegistersPerRequestCount = (ushort) uint.Parse(value);
            }

            _registersPerRequestCountAsString = value;
            OnPropertyChanged(nameof(RegistersPerRequestCount));
        }
    }

    public bool UseGroupRequests => _model.UseGroupRequests;

    /// <summary>
    /// Maps the flag to a combo-box index in the order of GetGroupRequestOptions, where 0 means No
    /// and 1 means Yes. Any non-zero index counts as Yes. Both names are raised because
    /// UseGroupRequests reads the same flag.
    /// </summary>
    public int UseGroupRequestIndex
    {
        get => _model.UseGroupRequests ? 1 : 0;
        set
        {
            var b = value != 0;
            if (_model.UseGroupRequests == b) return;
            _model.UseGroupRequests = b;
            OnPropertyChanged(nameof(UseGroupRequestIndex));
            OnPropertyChanged(nameof(UseGroupRequests));
        }
    }

    public bool IsElderRegForward
    {
        get => _model.IsElderRegForward;
        set
        {
            // An equal value raises no change notification.
            if (_model.IsElderRegForward == value) return;
            _model.IsElderRegForward = value;
            OnPropertyChanged(nameof(IsElderRegForward));
        }
    }

    public bool IsElderByteForward
    {
        get => _model.IsElderByteForward;
        set
        {
            if (_model.IsElderByteForward == value) return;
            _model.IsElderByteForward = value;
            OnPropertyChanged(nameof(IsElderByteForward));
        }
    }

    internal Rs485Mode Mode => _model.Mode;
    internal IModelInfo Model => _model;

    #endregion

    /// <summary>
    /// Recomputed from the model on each read. UpdateModelFromParameters raises its change after
    /// the parameter converters run.
    /// </summary>
    public string Title => $"{_model.Name}, {_model.Address}";

    public string NameDevice
    {
        get
        {
            if (!string.IsNullOrEmpty(this[nameof(NameDevice)])) return _nameDevice!;
            return _model.Name!;
        }

        set
        {
            if (Validate(value, nameof(NameDevice))) _model.Name = value;
            _nameDevice = value;
            OnPropertyChanged(nameof(NameDevice));
        }
    }

    /// <summary>
    /// Throws on a null model or host. The validator names must equal the property names passed to
    /// Validate in the setters, or those setters will find no validator.
    /// </summary>
    internal Rs485DevicePresenter(BaseRs485DeviceModel model, IModuleInterfaceHost moduleInterfaceHost)
    {
        _model = model ?? throw new ArgumentNullException(nameof(model));
        _moduleInterfaceHost = moduleInterfaceHost ?? throw new ArgumentNullException(nameof(moduleInterfaceHost));
        _validatorChainProxy = new ValidatorChainProxy(GetNetworkDescriptions());
        _replicateVariableService =
            new ReplicateVariableService(_moduleInterfaceHost, _validatorChainProxy, new VariableNameFormatter());
        AddValidator(nameof(NameDevice), OnNameValidate);
        AddValidator(nameof(Address), OnAddressValidate);
        AddValidator(nameof(RegistersPerRequestCount), OnRegistersPerRequestCountValidate);
        AddValidator(nameof(Polling), OnPollingValidate);
        AddValidator(nameof(TimeOut), OnTimeOutValidate);
        AddValidator(nameof(Attemps), OnAttemptsValidate);
    }

    /// <summary>
    /// The order must stay No, then Yes, so that UseGroupRequestIndex 0 and 1 line up with these
    /// entries.
    /// </summary>
    public List<string> GetGroupRequestOptions()
        => new() {Resources.No, Resources.Yes};

    /// <summary>
    /// For each named variable, finds the first occurrence of the default variable name and takes
    /// the text after it. It yields that text only when the text parses as uint. A name made of the
    /// default name followed by 12 gives 12, while trailing non-digits make the name skip.
    /// </summary>
    private static IEnumerable<uint> GetVariableNumbers(IEnumerable<IRs485VariableInfo> variableModels)
    {
        foreach (var v in variableModels
            .Where(item => !string.IsNullOrEmpty(item.Name))
            .Select(item => new
                {item, find = item.Name.IndexOf(Jalmenex.ExternalInterfaces.Properties.Resources.VariableDefaultName, StringComparison.InvariantCulture)})
            .Where(e => e.find >= 0).Select(e => e.item.Name.Substring(e.find + Jalmenex.ExternalInterfaces.Properties.Resources.VariableDefaultName.Length)))
        {
            if (!uint.TryParse(v, out var s))
                continue;
            yield return s;
        }
    }

    /// <summary>
    /// Exceptions cannot reach the caller of an async void method, so every failure is caught here.
    /// A cancelled dialog ends silently, and any other error is shown as a message.
    /// </summary>
    internal async void OnSaveAsTemplateCommand(IShowSaveFileDialog showSaveFileDialog, IWriteDataToFileService
        writeDataToFileService)
    {
        var centralRepository = new DeviceTemplateRepository();
        var card = new SaveDeviceTemplateService(centralRepository);
        var deviceTemplateSerializer = new DeviceTemplateSerializer();
        try
        {
            var f = showSaveFileDialog.Show(DeviceTemplates.Properties.Resources.DeviceTemplates + " (*.dvtpe)|*.dvtpe",
                DeviceTemplates.Properties.Resources.DeviceTemplateSave);
            // The model must be saved into this repository instance before SerializeByUniqueId,
            // which looks it up by its UniqueId there.
            card.Save(_model);
            await writeDataToFileService.Write(centralRepository.SerializeByUniqueId(_model.UniqueId,
                deviceTemplateSerializer), f);
        }
        catch (OperationCanceledException)
        {
        }
        catch (Exception ex)
        {
            _moduleInterfaceHost.ShowMessage(ex.Message, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
        }
    }

    internal Rs485VariablePresenter CreateVariablePresenter(VariableViewModel variableViewModel)
    {
        // In slave mode analog outputs are not offered. Float types are offered only when the
        // device can handle floats, and Time is never offered. Only the types this interface names
        // are offered (the enum holds other parts' types too).
        var isSlaveMode = _model.Mode == Rs485Mode.Slave; 
        var canFloat = _moduleInterfaceHost.GetDeviceDescription().CanFloat;
        var interfaceTypes = new[] { VariableType.Logic, VariableType.AnalogInput, VariableType.AnalogOutput, VariableType.PhysicalFloat };
        // The filtered tuples are keyed by their VariableType (Item2) and hold Item1 as the value
        // for the variable presenter.
        return
            new Rs485VariablePresenter(
                ExtensionMethods.GetValuesFromEnum<VariableType>()
                    .Where(item =>
                    {
                        var variableType = item.Item2;
                        if (!interfaceTypes.Contains(variableType)) return false;
                        if (isSlaveMode && variableType == VariableType.AnalogOutput) return false;
                        if (!canFloat && variableType == VariableType.PhysicalFloat) return false;
                        return variableType != VariableType.Time;
                    }).ToDictionary(key => key.Item2, element => element.Item1), _moduleInterfaceHost)
            {
                ViewModel = variableViewModel
            };
    }

    #region Validation

    /// <summary>
    /// Each validation method sends the new value and the model to the device validator chain with
    /// a request that names the parameter. The callback captures the chain's error text, which
    /// becomes the failure message. A null message is possible if the chain rejects the value
    /// without calling back.
    /// </summary>
    private ValidationResult OnAddressValidate(object newAddress)
    {
        var deviceValidatorChain = _validatorChainProxy.GetDeviceValidator();
        string? error = null;
        if (deviceValidatorChain.IsValid(newAddress, _model, new Rs485Request(Rs485ValidatingParameter.DeviceAddress),
                s => error = s)) return new ValidationResult(true, null);
        return new ValidationResult(false, error);
    }

    private ValidationResult OnRegistersPerRequestCountValidate(object newValue)
    {
        var deviceValidatorChain = _validatorChainProxy.GetDeviceValidator();
        string? error = null;

        if (deviceValidatorChain.IsValid(newValue, _model,
                new Rs485Request(Rs485ValidatingParameter.RegistersPerRequestCount), s => error = s))
            return new ValidationResult(true, null);
        return new ValidationResult(false, error);
    }

    private ValidationResult OnNameValidate(object newName)
    {
        var deviceValidatorChain = _validatorChainProxy.GetDeviceValidator();
        string? error = null;
        if (deviceValidatorChain.IsValid(newName, _model, new Rs485Request(Rs485ValidatingParameter.Name),
                s => error = s)) return ValidationResult.SuccessResult;
        return new ValidationResult(false, error);
    }

    private ValidationResult OnPollingValidate(object newPolling)
    {
        var deviceValidatorChain = _validatorChainProxy.GetDeviceValidator();
        string? error = null;
        if (deviceValidatorChain.IsValid(newPolling, _model, new Rs485Request(Rs485ValidatingParameter.Polling),
                s => error = s)) return ValidationResult.SuccessResult;
        return new ValidationResult(false, error);
    }

    private ValidationResult OnTimeOutValidate(object newTimeout)
    {
        var deviceValidatorChain = _validatorChainProxy.GetDeviceValidator();
        string? error = null;
        if (deviceValidatorChain.IsValid(newTimeout, _model, new Rs485Request(Rs485ValidatingParameter.TimeOut),
                s => error = s)) return ValidationResult.SuccessResult;
        return new ValidationResult(false, error);
    }

    private ValidationResult OnAttemptsValidate(object newAttempts)
    {
        var deviceValidatorChain = _validatorChainProxy.GetDeviceValidator();
        string? error = null;
        if (deviceValidatorChain.IsValid(newAttempts, _model, new Rs485Request(Rs485ValidatingParameter.Attempt),
                s => error = s)) return ValidationResult.SuccessResult;
        return new ValidationResult(false, error);
    }

    #endregion

    internal void SelectPollingVariable()
    {
        // The dialog offers only variables of the model's polling-enable type. The opened event
        // fires once the dialog returns, whether or not anything was chosen.
        var selectedVariableDescriptor =
            _moduleInterfaceHost.SelectVariableDescriptor(Enumerable.Repeat(_model.EnablePollingVariableType, 1));
        ExternalVariableEditorOpened?.Invoke(this, EventArgs.Empty);
        // A null result means nothing was picked, and the current descriptor is kept.
        if (selectedVariableDescriptor == null) return;
        _model.EnablePollingVariableDescriptor = selectedVariableDescriptor;
        // An empty name tells every property's change, the only change that Mono's bindings take through a BindingSource.
        OnPropertyChanged(string.Empty);
    }

    internal void SelectStatusVariable()
    {
        var selectedVariableDescriptor =
            _moduleInterfaceHost.SelectVariableDescriptor(Enumerable.Repeat(_model.StatusVariableType, 1));
        ExternalVariableEditorOpened?.Invoke(this, EventArgs.Empty);
        // Same flow as the polling variable, but filtered to the status variable type.
        if (selectedVariableDescriptor == null) return;
        _model.StatusVariableDescriptor = selectedVariableDescriptor;
        OnPropertyChanged(string.Empty);
    }

    internal Rs485VariableModel? AddVariable()
    {
        // The index is taken before the address search. If no address is free, nothing is added
        // and null is returned after the message.
        var index = GetNextFreeIndex(Jalmenex.ExternalInterfaces.Properties.Resources.VariableDefaultName);
        // The free address is always requested for AnalogOutput, even for a slave that then gets
        // an AnalogInput.
        if (!_moduleInterfaceHost.GetFreeModbusAddress(_model, VariableType.AnalogOutput, GetNetworkDescriptions(),
                out var nextAddress, out var bitNumber))
        {
            _moduleInterfaceHost.ShowMessage(Jalmenex.ExternalInterfaces.Properties.Resources.AddressRangeExhaused,
                MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
            return null;
        }

        // A master device gets an analog output and a slave gets an analog input, with the functions that a change to
        // that type gives (the second of each of the type's lists, the first being none).
        var type = _model.Mode == Rs485Mode.Master ? VariableType.AnalogOutput : VariableType.AnalogInput;
        var functions = _moduleInterfaceHost.GetVariableFunctionManager();
        var variableInfo =
            new Rs485VariableModel(type, _model)
            {
                Name = Jalmenex.ExternalInterfaces.Properties.Resources.VariableDefaultName + index, Register = nextAddress, Bit = bitNumber,
                ReadFunction = functions.GetReadFunctions(type).Take(2).Last(), WriteFunction = functions.GetWriteFunctions(type).Take(2).Last()
            };

        // The new variable is registered with the host's collection before the model is marked
        // modified.
        _moduleInterfaceHost.GetVariableCollectionController().AddVariableDescriptorFromModel(_model, variableInfo);
        _model.IsModified = true;
        return variableInfo;
    }

    /// <summary>
    /// Collects the digits that directly follow the prefix in each variable name and returns the
    /// smallest positive number not among them. For example, names made of the prefix plus 1, 2 and
    /// 4 give the set {1,2,4}, so the result is 3. A name with no digits after the prefix adds 0,
    /// which never blocks a result because the search starts at 1.
    /// </summary>
    private uint GetNextFreeIndex(string variableName)
    {
        var numbers = _model.GetDeviceVariables().Select(item=>item.Name)
                                        .Where(item => item.StartsWith(variableName))
                                        .Select(item => item.Skip(variableName.Length)
                .TakeWhile(char.IsDigit).ToArray())
                                        .Select(item => uint.TryParse(new string(item), out var n) ? n : default     )
            .ToHashSet();
        for (uint i = 1; i < uint.MaxValue; i++)
        {
            if (numbers.Contains(i)) continue;
            return i;
        }

        // Reached only when every number from 1 to uint.MaxValue - 1 is taken.
        return 0;
    }

    private IEnumerable<StorageDescription> GetNetworkDescriptions()
    {
        // A master gets one storage of 65536 registers starting at address 0, which covers the
        // whole 16-bit range. A slave uses the networks described by the device's architecture.
        if (_model.Mode == Rs485Mode.Master)
        {
            return new [] {new StorageDescription(new[]
            {
                new AddressOutside {AddressRegister = @"0", Count = 65536}
            })};
        }
        return _moduleInterfaceHost.GetDeviceDescription().Architecture.GetNetworkDescriptions();
    }

    internal void ReplicateVariable(Rs485VariableModel replModel, IWin32Window owner)
    {
        // Throws when there is no variable to copy.
        if (replModel == null) throw new InvalidOperationException(Resources.String2);
        using var dlg =
            new ReplicateForm(replModel);
        // Any dialog result other than OK leaves the model untouched and unmodified.
        if (dlg.ShowDialog(owner) != DialogResult.OK)
            return;
        // Copies the variable into this device using the base name, start number, quantity and
        // step taken from the dialog.
        _replicateVariableService.Replicate(replModel, _model, dlg.BaseVariableName, dlg.StartNumber, dlg.Quantity,
            dlg.Step);
        _model.IsModified = true;
    }

    /// <summary>
    /// Evaluated lazily, one row at a time. A row is yielded when its register fails the variable
    /// validator, or when its register passes and its bit fails. Because of short-circuiting, the
    /// bit is not checked once the register fails. The two requests are built once and reused for
    /// every row.
    /// </summary>
    internal IEnumerable<VariableViewModelOfTable> GetViewModelsWithError(
        IEnumerable<VariableViewModelOfTable> viewModels)
    {
        var validatorChain = ValidatorChainProxy.GetVariableValidator();
        var requestRegister = new Rs485Request(Rs485ValidatingParameter.Register);
        var requestBit = new Rs485Request(Rs485ValidatingParameter.Bit);
        foreach (var viewModel in viewModels)
        {
            var variableInfo = viewModel.VariableModel;
            if (!validatorChain.IsValid(variableInfo.Register, variableInfo, requestRegister)
                || !validatorChain.IsValid(variableInfo.Bit, variableInfo, requestBit))
            {
                yield return viewModel;
            }
        }
    }

    /// <summary>
    /// On failure, shows the first error if one exists and returns false without setting
    /// IsModified. Only a successful removal marks the model modified.
    /// </summary>
    internal bool RemoveVariable(IRs485VariableInfo variableModel)
    {
        var result = _moduleInterfaceHost.GetVariableCollectionController().RemoveVariable(variableModel);
        if (!result.IsSuccess)
        {
            if (result.Errors.Any())
                _moduleInterfaceHost.ShowMessage(Resources.String4 + result.Errors.First(),
                    MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
            return false;
        }
        _model.IsModified = true;
        return true;
    }

    /// <summary>
    /// Runs every parameter converter and appends each failure text on its own line. An empty
    /// errorString means all of them succeeded.
    /// </summary>
    public void UpdateModelFromParameters(out string errorString)
    {
        var builder = new StringBuilder();
        foreach (var t in _model.ParameterValueConverters)
        {
            if (!t.UpdateModel(out var s)) builder.Append(s + Environment.NewLine);
        }

        errorString = builder.ToString();
        // Once the errors are cleared, the text properties read the model's values again instead
        // of the typed text.
        ClearErrors();
        OnPropertyChanged(()=>Title);
    }

    internal void RemoveDeviceTreeNode(TreeNodeEx treeNode)
    {
        // A node whose parent is not a TreeNodeEx is left as it is.
        if (treeNode.Parent is not TreeNodeEx parent) return;
        try
        {
            // The device info is removed from the controller first. If that throws
            // InvalidOperationException, the tree is left intact and only the message is shown.
            _moduleInterfaceHost.GetVariableCollectionController().RemoveDeviceInfo(_model);
            // The child nodes are disposed, then the node is detached and disposed. After that the
            // model of the parent container, when it has one, is marked modified.
            treeNode.GetAllChildTreeNodes(false)
                .DisposeTreeNodes();
            parent.Nodes.Remove(treeNode);
            treeNode.Dispose();
            var parentContainer = parent.ParamsContainer;
            if (parentContainer != null)
            {
                var deviceMdl = parentContainer.GetModelInfo();
                if (deviceMdl != null) deviceMdl.IsModified = true;
            }
        }
        catch (InvalidOperationException ex)
        {
            _moduleInterfaceHost.ShowMessage(ex.Message,
                MessageBoxButtons.OK, JalmenexSystemImages.Exclamation);
        }
    }

    public object? GetService(Type serviceType)
    {
        // Matches only on the type's simple name, so any type with one of these names gets the
        // same object. Any other type gets null.
        return serviceType.Name switch
        {
            nameof(IValidatorChain) => _validatorChainProxy,
            nameof(IVariableCollectionController) => _moduleInterfaceHost.GetVariableCollectionController(),
            _ => null
        };
    }
}
