/*
 * Drives the RS-485 variables table. It keeps VariableViewModels in step with the device model's
 * VariableAdded and VariableRemoved events, hands the selected row and its VariableViewModel to
 * the single-variable presenter, and recomputes IntersectedVariables whenever that presenter
 * reports an address change. After either presenter's external variable selector returns, it
 * copies names, comments and registers from the models back into the rows and the settings form.
 * Add, remove, replicate and rename requests go to the device presenter. Dispose detaches the
 * device model handlers and both selector handlers.
 */
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.InterfaceRs485.Application;
using Jalmenex.InterfaceRs485.InfrastructureLayer.Adapters;
using Jalmenex.InterfaceRs485.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Jalmenex.InterfaceRs485.Presenters {

  public sealed class Rs485VariablesPresenter: MVP.BaseViewModel, IDisposable {
    private readonly Rs485DevicePresenter _devicePresenter;
    private readonly Rs485VariablePresenter _variableSettingsPresenter;
    /// <summary>
    /// Holds Empty rather than null when nothing is selected; RemoveVariableCommandEnabled and
    /// RemoveSelectedVariables compare against it.
    /// </summary>
    private VariableViewModelOfTable _selectedVariableOfTable = VariableViewModelOfTable.Empty;
    /// <summary>
    /// Rows that the device presenter reports with address errors; null until the first check.
    /// </summary>
    private List<VariableViewModelOfTable> _intersectedVariables;
    private readonly RenameVariablesService _renameVariablesService;
    public SourceList<VariableViewModelOfTable> VariableViewModels { get; }

    public NCommand RemoveVariableCommand { get; set; }

    public bool RemoveVariableCommandEnabled {
      get { return SelectedVariableOfTable != VariableViewModelOfTable.Empty; }
    }


    /// <summary>
    /// While the list is unset, the getter hands out a fresh empty list, so callers can call Any
    /// without a null check.
    /// </summary>
    public List<VariableViewModelOfTable> IntersectedVariables {
      get { return _intersectedVariables ?? new List<VariableViewModelOfTable>(); }
      set {
        _intersectedVariables = value;
        OnPropertyChanged("IntersectedVariables");
      }
    }

    /// <summary>
    /// Null is turned into Empty, and the row goes to the settings presenter so its edits write
    /// through to this row.
    /// </summary>
    public VariableViewModelOfTable SelectedVariableOfTable {
      get { return _selectedVariableOfTable; }
      set {
        var item = value ?? VariableViewModelOfTable.Empty;

        _selectedVariableOfTable = item;

        _variableSettingsPresenter.ViewModelOfTable = item;

        OnPropertyChanged("SelectedVariableOfTable");
        // RemoveVariableCommandEnabled follows the selection: an empty name tells every property's change, the only
        // change that Mono's bindings take through a BindingSource.
        OnPropertyChanged(string.Empty);
      }
    }

    /// <summary>
    /// Setting this reloads the settings presenter's function lists through its ViewModel setter.
    /// </summary>
    public VariableViewModel SelectedVariableViewModel {
      get { return _variableSettingsPresenter.ViewModel ?? VariableViewModel.Empty; }
      set {
        _variableSettingsPresenter.ViewModel = value;

        OnPropertyChanged("SelectedVariableViewModel");
      }
    }

    /// <summary>
    /// The device presenter's model must be a BaseRs485DeviceModel, or the cast below throws.
    /// </summary>
    public Rs485VariablesPresenter(Rs485DevicePresenter devicePresenter, Rs485VariablePresenter variableSettingsPresenter) {
      _devicePresenter = devicePresenter;
      _variableSettingsPresenter = variableSettingsPresenter;

      _devicePresenter.ExternalVariableEditorOpened += OnExternalVariableEditorOpened;
      _variableSettingsPresenter.ExternalVariableEditorOpened += OnExternalVariableEditorOpened;


      _renameVariablesService = new RenameVariablesService(new VariableNameFormatter());
      VariableViewModels = new SourceList<VariableViewModelOfTable>();

      variableSettingsPresenter.AddressChanged += OnVariableAddressChanged;

      var deviceModel = (BaseRs485DeviceModel)_devicePresenter.Model;

      deviceModel.VariableAdded += OnDeviceModelVariableAdded;
      deviceModel.VariableRemoved += OnDeviceModelVariableRemoved;
    }

    /// <summary>
    /// Does nothing without a selected variable; the device presenter does the copy, and the owner
    /// window is passed on to it.
    /// </summary>
    internal void ReplicateVariable(IWin32Window owner) {
      var viewModel = SelectedVariableViewModel;

      if(viewModel == VariableViewModel.Empty) return;

      _devicePresenter.ReplicateVariable(viewModel.Model, owner);
    }

    internal void RefreshIntersectedVariables() {
      OnPropertyChanged("IntersectedVariables");
    }

    /// <summary>
    /// Removes the currently selected row, not a row matched to e.Value; RemoveSelectedVariables
    /// removes the selected variable, so the two agree.
    /// </summary>
    private void OnDeviceModelVariableRemoved(object sender, ActionEventArgs<IRs485VariableInfo> e) {
      VariableViewModels.Remove(SelectedVariableOfTable);

      _devicePresenter.Model.IsModified = true;
    }
    /// <summary>
    /// Each added variable gets a new row, and the device is marked modified.
    /// </summary>
    private void OnDeviceModelVariableAdded(object sender, ActionEventArgs<IRs485VariableInfo> e) {
      var viewModel = VariableViewModelOfTable.From(e.Value);

      VariableViewModels.Add(viewModel);

      _devicePresenter.Model.IsModified = true;
    }

    private void OnVariableAddressChanged(object sender, EventArgs eventArgs) {
      CheckVariablesAddress();
    }

    /// <summary>
    /// Every row copies its model's name, comment and register. Then, if a variable with a
    /// non-empty id is selected, the model's values go back through the settings presenter's
    /// setters, each only when it differs, so unchanged fields raise no notifications or rechecks.
    /// </summary>
    private void OnExternalVariableEditorOpened(object sender, EventArgs e) {
      foreach(var viewModel in VariableViewModels) {
        var variableModel = viewModel.VariableModel;

        if(viewModel.Name != variableModel.Name) viewModel.Name = variableModel.Name;
        if(viewModel.Comment != variableModel.Comment) viewModel.Comment = variableModel.Comment;
        if(viewModel.Register != variableModel.Register) viewModel.Register = variableModel.Register;

      }

      var model = _variableSettingsPresenter.ViewModel.Model;

      if(model.VariableId == Guid.Empty) return;

      if(_variableSettingsPresenter.NameVariable != model.Name) {
        _variableSettingsPresenter.NameVariable = model.Name;
      }
      if(_variableSettingsPresenter.Register != model.Register) {
        _variableSettingsPresenter.Register = model.Register;
      }
      if(_variableSettingsPresenter.Bit != model.Bit) {
        _variableSettingsPresenter.Bit = model.Bit;
      }
      if(_variableSettingsPresenter.ReadFunctions[_variableSettingsPresenter.ReadFunctionsSelectedIndex] != model.ReadFunction) {
        _variableSettingsPresenter.ReadFunctionsSelectedIndex = _variableSettingsPresenter.ReadFunctions.IndexOf(model.ReadFunction);
      }
      if(_variableSettingsPresenter.WriteFunctions[_variableSettingsPresenter.WriteFunctionsSelectedIndex] != model.WriteFunction) {
        _variableSettingsPresenter.WriteFunctionsSelectedIndex = _variableSettingsPresenter.WriteFunctions.IndexOf(model.WriteFunction);
      }
      if(_variableSettingsPresenter.Comment != model.Comment) {
        _variableSettingsPresenter.Comment = model.Comment;
      }
    }

    /// <summary>
    /// Builds one row for each IRs485VariableInfo among the device's variables and skips other
    /// kinds.
    /// </summary>
    internal void InitializeItemCollection() {
      foreach(var model in ((BaseRs485DeviceModel)_devicePresenter.Model).GetDeviceVariables().OfType<IRs485VariableInfo>()) {
        VariableViewModels.Add(VariableViewModelOfTable.From(model));
      }
    }

    /// <summary>
    /// A row without a model yields Empty. Otherwise the model must be an Rs485VariableModel, since
    /// the as-cast would give null and the VariableViewModel constructor throws on null.
    /// </summary>
    internal VariableViewModel CreateVariableViewModel(VariableViewModelOfTable viewModelOfTable) {
      var variableModel = viewModelOfTable.VariableModel;

      if(variableModel != null) {
        return new VariableViewModel(variableModel as Rs485VariableModel, _devicePresenter);
      }

      return VariableViewModel.Empty;
    }

    internal void AddNewVariable() {
      _devicePresenter.AddVariable();
    }

    internal void RemoveSelectedVariables() {
      //Если выбранная переменная является пустой и не имеет порядкового номера (на основе нее создается таблица) - нужно вернуться назад
      if(SelectedVariableOfTable.VariableUId == Guid.Empty) return;

      // The device model's VariableRemoved then drops the selected row; errors are cleared and
      // overlaps rechecked afterwards.
      _devicePresenter.RemoveVariable(SelectedVariableOfTable.VariableModel);

      _variableSettingsPresenter.ClearAllErrors();

      CheckVariablesAddress();
    }

    /// <summary>
    /// Assigning the list raises IntersectedVariables, so the bound table can redraw the rows that
    /// are in error.
    /// </summary>
    private void CheckVariablesAddress() {
      IntersectedVariables = _devicePresenter.GetViewModelsWithError(VariableViewModels).ToList();
    }

    /// <summary>
    /// Rechecks overlaps first; an error is any overlapping row or a non-empty Error on the
    /// selected variable.
    /// </summary>
    internal bool IsError() {
      CheckVariablesAddress();

      return IntersectedVariables.Any() || !string.IsNullOrEmpty(SelectedVariableViewModel.Error);
    }

    internal string GetVariableNamesPrefix() {
      return ((BaseRs485DeviceModel)_devicePresenter.Model).VariableNamesPrefix;
    }

    internal string GetVariableNamesPostfix() {
      return ((BaseRs485DeviceModel)_devicePresenter.Model).VariableNamesPostfix;
    }

    /// <summary>
    /// The service renames the models. The rows and the settings form hold their own copies of the
    /// names, so they copy the new ones afterwards.
    /// </summary>
    internal void RenameVariables(string prefix, string postfix) {
      var deviceModel = (BaseRs485DeviceModel)_devicePresenter.Model;

      _renameVariablesService.RenameVariables(deviceModel, prefix, postfix);

      foreach(var item in VariableViewModels) {
        item.Name = item.VariableModel.Name;
      }

      if(_variableSettingsPresenter.ViewModel == null) return;

      _variableSettingsPresenter.NameVariable = _variableSettingsPresenter.ViewModel.Model.Name;
      OnPropertyChanged("Name");
    }

    public void Dispose() {
      var deviceModel = (BaseRs485DeviceModel)_devicePresenter.Model;

      deviceModel.VariableAdded -= OnDeviceModelVariableAdded;
      deviceModel.VariableRemoved -= OnDeviceModelVariableRemoved;

      _devicePresenter.ExternalVariableEditorOpened -= OnExternalVariableEditorOpened;
      _variableSettingsPresenter.ExternalVariableEditorOpened -= OnExternalVariableEditorOpened;
    }
  }
}
