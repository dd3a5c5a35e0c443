/*
 * Backs the editor for one RS-485 variable. It wraps the selected VariableViewModel, turns
 * combo-box indices into the model's type, read function, write function and register count, and
 * writes name, register, type and comment through to the table row held in ViewModelOfTable.
 * Validation errors come from the wrapped view model's indexer and are recorded under this
 * presenter's own property names. Assigning ViewModel reloads the cached read and write function
 * lists for the variable's type, and picking a new type reloads them and resets both functions to
 * position 1. AddressChanged, TypeChanged and ExternalVariableEditorOpened let the list presenter
 * recheck address overlaps and resync its rows after the host's variable selector returns.
 */
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ProgrammableRelay;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.InterfaceRs485.Presenters {
  public sealed class Rs485VariablePresenter: MVP.BaseViewModelWithValidation, IServiceProvider {
    /// <summary>
    /// Starts as VariableViewModel.Empty, and the setters below compare against Empty to skip
    /// writes to the model when no variable is selected.
    /// </summary>
    private VariableViewModel _viewModel;
    private readonly IModuleInterfaceHost _moduleInterfaceHost;
    /// <summary>
    /// Type-to-text map supplied by the caller; its key order defines the indices that
    /// TypeVariableSelectedIndex reads and writes.
    /// </summary>
    private readonly Dictionary<VariableType, string> _typeVariableValues;
    /// <summary>
    /// Function lists for the current type, cached when ViewModel or the type changes; the index
    /// getters and setters resolve against these lists rather than asking the function manager each
    /// time.
    /// </summary>
    private List<Rs485ReadFunction> _readFunctions;
    private List<Rs485WriteFunction> _writeFunctions;

    public event EventHandler<EventArgs> AddressChanged;
    public event EventHandler TypeChanged;
    public event EventHandler ExternalVariableEditorOpened;

    internal Rs485VariablePresenter(Dictionary<VariableType, string> variableTypes, IModuleInterfaceHost moduleInterfaceHost) {
      _viewModel = VariableViewModel.Empty;
      _moduleInterfaceHost = moduleInterfaceHost;
      _typeVariableValues = variableTypes;
    }

    /// <summary>
    /// A null error removes the property's entry; any non-null string, even an empty one, is passed
    /// on to SetError.
    /// </summary>
    private void SetPropertyError(string propertyName, string error) {
      if(error == null) {
        RemoveError(propertyName);

        return;
      }

      SetError(propertyName, error);
    }

    /// <summary>
    /// Clamps the index into the cached list, so -1 yields the first entry and an index past the
    /// end yields the last; e.g. with three functions, index 5 gives the entry at 2. An empty list
    /// yields ReadNone. _readFunctions must already be loaded by ViewModel or the type setter.
    /// </summary>
    private Rs485ReadFunction GetReadFunctionFromIndex(int index) {
      if(_readFunctions.Count == 0) return Rs485ReadFunction.ReadNone;

      return _readFunctions[Math.Max(Math.Min(index, _readFunctions.Count - 1), 0)];
    }

    /// <summary>
    /// Uses the same clamping as GetReadFunctionFromIndex and falls back to WriteNone for an empty
    /// list.
    /// </summary>
    private Rs485WriteFunction GetWriteFunctionFromIndex(int index) {
      if(_writeFunctions.Count == 0) return Rs485WriteFunction.WriteNone;

      return _writeFunctions[Math.Max(Math.Min(index, _writeFunctions.Count - 1), 0)];
    }

    internal Dictionary<VariableType, string> GetTypeVariableValues() {
      return _typeVariableValues;
    }

    /// <summary>
    /// Queried afresh from the host's function manager for the model's current type; ViewModel and
    /// the type setter cache the result.
    /// </summary>
    internal IEnumerable<Rs485ReadFunction> GetReadFunctions() {
      return _moduleInterfaceHost.GetVariableFunctionManager().GetReadFunctions(_viewModel.Model.Type);
    }

    internal IEnumerable<Rs485WriteFunction> GetWriteFunctions() {
      return _moduleInterfaceHost.GetVariableFunctionManager().GetWriteFunctions(_viewModel.Model.Type);
    }

    /// <summary>
    /// Fixed choices for RegisterCountSelectedIndex: index 0 means one register and index 1 means
    /// two.
    /// </summary>
    internal IEnumerable<int> GetRegisterCountValues() {
      return new[] { 1, 2 };
    }

    /// <summary>
    /// When both functions are None, picks the read function at position 1 of the type's list, so
    /// one direction stays set; a list with fewer than two entries leaves both None. An address
    /// recheck is requested in every case.
    /// </summary>
    private void OnWriteFunctionChanged() {
      if(_viewModel.Model.WriteFunction == Rs485WriteFunction.WriteNone &&
        _viewModel.Model.ReadFunction == Rs485ReadFunction.ReadNone) {
        var readFunctions = new List<Rs485ReadFunction>(_moduleInterfaceHost.GetVariableFunctionManager().GetReadFunctions(_viewModel.Model.Type));

        if(readFunctions.Count > 1) {
          _viewModel.Model.ReadFunction = readFunctions[1];

          OnPropertyChanged(() => ReadFunctionsSelectedIndex);
        }
      }

      FireAddressChanged();
    }

    private void OnReadFunctionChanged() {
      if(_viewModel.Model.ReadFunction == Rs485ReadFunction.ReadNone &&
        _viewModel.Model.WriteFunction == Rs485WriteFunction.WriteNone) {
        var writeFunctions = _moduleInterfaceHost.GetVariableFunctionManager().GetWriteFunctions(_viewModel.Model.Type).ToList();

        if(writeFunctions.Count > 1) {
          _viewModel.Model.WriteFunction = writeFunctions[1];

          OnPropertyChanged(() => WriteFunctionsSelectedIndex);
        }
      }

      FireAddressChanged();
    }

    /// <summary>
    /// Does nothing when no variable is selected, and only UserType3 variables are offered. The
    /// event fires whether or not a descriptor was picked, so listeners resync even on cancel; only
    /// a non-null pick is stored.
    /// </summary>
    internal void SelectRwStatusVariable() {
      if(_viewModel == VariableViewModel.Empty) return;

      var variableDescriptor = _moduleInterfaceHost.SelectVariableDescriptor(new VariableType[] { VariableType.UserType3 }, null);
      ExternalVariableEditorOpened?.Invoke(this, EventArgs.Empty);

      if(variableDescriptor == null) return;

      _viewModel.Model.RwStatusVariableDescriptor = variableDescriptor;

      // An empty name tells every property's change, the only change that Mono's bindings take through a BindingSource.
      OnPropertyChanged(string.Empty);
    }

    /// <summary>
    /// Works like SelectRwStatusVariable but offers only Logic variables and stores the
    /// start-writing trigger.
    /// </summary>
    internal void SelectStartWritingVariable() {
      if(_viewModel == VariableViewModel.Empty) return;

      var variableDescriptor = _moduleInterfaceHost.SelectVariableDescriptor(new VariableType[] { VariableType.Logic }, null);
      ExternalVariableEditorOpened?.Invoke(this, EventArgs.Empty);

      if(variableDescriptor == null) return;

      _viewModel.Model.StartWritingVariableDescriptor = variableDescriptor;

      OnPropertyChanged(string.Empty);
    }

    /// <summary>
    /// Works like SelectRwStatusVariable but offers only Logic variables and stores the
    /// start-reading trigger.
    /// </summary>
    internal void SelectStartReadingVariable() {
      if(_viewModel == VariableViewModel.Empty) return;

      var variableDescriptor = _moduleInterfaceHost.SelectVariableDescriptor(new VariableType[] { VariableType.Logic }, null);
      ExternalVariableEditorOpened?.Invoke(this, EventArgs.Empty);

      if(variableDescriptor == null) return;

      _viewModel.Model.StartReadingVariableDescriptor = variableDescriptor;

      OnPropertyChanged(string.Empty);
    }

    private void FireAddressChanged() {
      AddressChanged?.Invoke(this, EventArgs.Empty);
    }

    private void FireTypeChanged() {
      TypeChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Sends the current register through the view model again so its validator runs against the
    /// new type or register count; the table row takes the register only when no error comes back.
    /// </summary>
    private void EnforceRegisterAddressValidation() {
      _viewModel.Register = Register;

      var error = _viewModel["Register"];

      SetPropertyError("Register", error);

      if(string.IsNullOrEmpty(error)) {
        ViewModelOfTable.Register = Register;
      }

    }

    /// <summary>
    /// Register is announced so its bound box redraws without the cleared error.
    /// </summary>
    internal void ClearAllErrors() {
      ClearErrors();

      OnPropertyChanged("Register");
    }

    /// <summary>
    /// Assigning the same instance changes nothing. A new instance reloads both cached lists for
    /// its type before they are announced, so the selected-index getters resolve against the new
    /// type.
    /// </summary>
    internal VariableViewModel ViewModel {
      get { return _viewModel; }
      set {
        if(_viewModel == value) return;

        _viewModel = value;

        _readFunctions = GetReadFunctions().ToList();
        _writeFunctions = GetWriteFunctions().ToList();

        OnPropertyChanged(() => ReadFunctions);
        OnPropertyChanged(() => WriteFunctions);
      }

    }

    /// <summary>
    /// The write-on-change option applies only while a write function is chosen.
    /// </summary>
    public bool WritedVariableToChangedEnabled {
      get { return _viewModel.Model.WriteFunction != Rs485WriteFunction.WriteNone; }
    }

    public bool WritedVariableToChanged {
      get { return _viewModel.Model.WritedVariableToChanged; }
      set { _viewModel.Model.WritedVariableToChanged = value; }
    }

    /// <summary>
    /// Lazily supplies an empty list before any variable is assigned, so bindings never get null.
    /// </summary>
    public List<Rs485WriteFunction> WriteFunctions {
      get { return _writeFunctions ?? (_writeFunctions = new List<Rs485WriteFunction>()); }
    }

    public List<Rs485ReadFunction> ReadFunctions {
      get { return _readFunctions ?? (_readFunctions = new List<Rs485ReadFunction>()); }
    }

    /// <summary>
    /// Shows the descriptor's text, or the EmptyVariable resource text when none is set; the two
    /// properties below work the same way.
    /// </summary>
    public string RwStatusVariableDescriptor {
      get { return _viewModel.Model.RwStatusVariableDescriptor?.ToString() ?? Resources.EmptyVariable; }
    }

    public string StartWritingVariableDescriptor {
      get { return _viewModel.Model.StartWritingVariableDescriptor?.ToString() ?? Resources.EmptyVariable; }
    }

    public string StartReadingVariableDescriptor {
      get { return _viewModel.Model.StartReadingVariableDescriptor?.ToString() ?? Resources.EmptyVariable; }
    }

    /// <summary>
    /// With no variable selected only the notification fires. Otherwise the value is stored, its
    /// validator error is copied, and an address recheck is requested. The view model keeps even an
    /// invalid bit, while its model takes only valid ones.
    /// </summary>
    public uint Bit {
      get { return _viewModel.Bit; }
      set {
        const string propertyName = "Bit";

        if(_viewModel != VariableViewModel.Empty) {
          _viewModel.Bit = value;

          SetPropertyError(propertyName, _viewModel[propertyName]);

          FireAddressChanged();
        }

        OnPropertyChanged(propertyName);
      }
    }

    /// <summary>
    /// The row copies the model's register, which VariableViewModel updates only for a valid value,
    /// so an invalid entry leaves the row at the last valid register while the error is shown.
    /// </summary>
    public uint Register {
      get { return _viewModel.Register; }
      set {
        const string propertyName = "Register";

        if(_viewModel != VariableViewModel.Empty) {
          _viewModel.Register = value;

          ViewModelOfTable.Register = _viewModel.Model.Register;

          SetPropertyError(propertyName, _viewModel[propertyName]);

          FireAddressChanged();
        }

        OnPropertyChanged(propertyName);
      }
    }

    /// <summary>
    /// The error is looked up under the view model's "Name" key but recorded as "NameVariable" to
    /// match this binding. As with Register, the row gets the model's last valid name.
    /// </summary>
    public string NameVariable {
      get { return _viewModel.Name; }
      set {
        const string propertyName = "NameVariable";

        if(_viewModel != VariableViewModel.Empty) {
          _viewModel.Name = value;

          ViewModelOfTable.Name = _viewModel.Model.Name;

          SetPropertyError(propertyName, _viewModel["Name"]);
        }

        OnPropertyChanged(propertyName);
      }
    }

    /// <summary>
    /// The getter returns -1 when the model's function is not in the cached list. The setter clamps
    /// the index; if both functions would be None, the read function takes position 1 of its list,
    /// e.g. B from [A, B, C], or A from a one-entry list [A].
    /// </summary>
    public int WriteFunctionsSelectedIndex {
      get {
        return WriteFunctions.FindIndex(item => item == _viewModel.Model.WriteFunction);
      }
      set {
        var writeFunction = GetWriteFunctionFromIndex(value);

        _viewModel.Model.WriteFunction = writeFunction;

        if(writeFunction == Rs485WriteFunction.WriteNone && _viewModel.Model.ReadFunction == Rs485ReadFunction.ReadNone) {
          _viewModel.Model.ReadFunction = GetReadFunctionFromIndex(1);
        }

        OnWriteFunctionChanged();

        // The read function and the write-on-change box may follow: every property's change, the only one Mono's
        // bindings take.
        OnPropertyChanged(string.Empty);
      }
    }

    /// <summary>
    /// Mirrors WriteFunctionsSelectedIndex: None on both sides pulls the write function to position
    /// 1 of its list.
    /// </summary>
    public int ReadFunctionsSelectedIndex {
      get { return ReadFunctions.FindIndex(item => _viewModel.Model.ReadFunction == item); }
      set {
        var readFunction = GetReadFunctionFromIndex(value);

        _viewModel.Model.ReadFunction = readFunction;

        if(readFunction == Rs485ReadFunction.ReadNone && _viewModel.Model.WriteFunction == Rs485WriteFunction.WriteNone) {
          _viewModel.Model.WriteFunction = GetWriteFunctionFromIndex(1);
        }

        OnReadFunctionChanged();

        OnPropertyChanged(string.Empty);
      }
    }

    /// <summary>
    /// The index follows the key order of the type dictionary. An index out of range sets the type
    /// to None without validation, events or property notification. Mono's binding writes back the index that the box
    /// has just been given; the type and the functions it resets change only when the user picks another type.
    /// </summary>
    public int TypeVariableSelectedIndex {
      // Returns -1 when the view model's type is not a key of the map.
      get { return _typeVariableValues.Keys.ToList().FindIndex(item => item == _viewModel.DataType); }
      set {
        if(_viewModel == VariableViewModel.Empty || value == TypeVariableSelectedIndex) return;

        var model = _viewModel.Model;

        if(value < 0 || value >= _typeVariableValues.Count) {
          model.Type = VariableType.None;

          return;
        }

        var selectedVariableType = _typeVariableValues.Keys.ToList()[value];

        _viewModel.DataType = selectedVariableType;

        ViewModelOfTable.TypeVariable = selectedVariableType;

        // The lists are reloaded before the functions are reset below, so GetReadFunctionFromIndex
        // and GetWriteFunctionFromIndex index the new type's lists.
        SetPropertyError("TypeVariableSelectedIndex", _viewModel["DataType"]);

        _readFunctions = GetReadFunctions().ToList();
        _writeFunctions = GetWriteFunctions().ToList();

        //Если есть свойство Битность, то устанавливаем в нем битность, которая была сохранена на данный момент
        //Пример: возможно была установлена битность = 2, но при смене типа битность сбросилась, поэтому необходимо вернуть битность = 2
        if(this["Bit"] != null && selectedVariableType != VariableType.Logic) {
          _viewModel.Bit = model.Bit;

          SetPropertyError("Bit", null);
        }
        // Both functions reset to position 1 of the new lists, clamped, so a type with a single
        // write function gets that one.
        model.ReadFunction = GetReadFunctionFromIndex(1);
        model.WriteFunction = GetWriteFunctionFromIndex(1);

        FireTypeChanged();
        FireAddressChanged();

        // Runs after both events, so the register is rechecked against the type that is now set.
        EnforceRegisterAddressValidation();

        // The functions reset with the type: every property's change, the only one Mono's bindings take.
        OnPropertyChanged(string.Empty);
      }
    }

    /// <summary>
    /// The register count choice is shown only for UserType3 variables.
    /// </summary>
    public bool IsRegisterCountVisibled {
      get { return _viewModel.Model.Type == VariableType.UserType3; }
    }

    /// <summary>
    /// The getter returns -1 when the model's count is neither 1 nor 2.
    /// </summary>
    public int RegisterCountSelectedIndex {
      get {
        var registerCount = _viewModel.Model.GetRegisterCount();
        return GetRegisterCountValues().ToList().FindIndex(item => item == registerCount);
      }
      set {
        // Mono's binding writes back the box's index that it has just shown: the current one, or -1 for a count the list
        // lacks (no variable); only a user's change of the count reaches the model.
        if (value < 0 || value == RegisterCountSelectedIndex) return;
        // The index maps to a count of 1 or 2; after the model takes it, overlaps are rechecked
        // and the register is validated again against the new count.
        _viewModel.Model.SetRegisterCount(GetRegisterCountValues().ToList()[value]);

        FireAddressChanged();
        EnforceRegisterAddressValidation();

        OnPropertyChanged("RegisterCountSelectedIndex");
      }
    }

    internal VariableType VariableType {
      get { return _viewModel.Model.Type; }
    }


    /// <summary>
    /// Table row that mirrors this variable; it starts as Empty and the list presenter replaces it
    /// when the selection changes.
    /// </summary>
    internal VariableViewModelOfTable ViewModelOfTable { get; set; } = VariableViewModelOfTable.Empty;

    /// <summary>
    /// The comment has no validator, so it goes straight to the model and then to the row.
    /// </summary>
    public string Comment {
      get { return _viewModel.Model.Comment; }
      set {
        if(_viewModel != VariableViewModel.Empty) {
          _viewModel.Model.Comment = value;
          ViewModelOfTable.Comment = _viewModel.Model.Comment;
        }
        OnPropertyChanged(() => Comment);
      }
    }

    /// <summary>
    /// The bit editor is shown only for Logic variables.
    /// </summary>
    public bool IsBitVisibled {
      get { return _viewModel.Model.Type == VariableType.Logic; }
    }

    /// <summary>
    /// Offers no services; every requested type returns null.
    /// </summary>
    public object GetService(Type serviceType) {
      return null;
    }
  }
}
