/*
 * Wraps one Rs485VariableModel for editing with data-annotation validation. DataType, Name,
 * Register and Bit each keep the last entered value in a field but copy it into the model only
 * when Validate accepts it, so the model holds the last valid values while errors stay readable
 * through the indexer. IsValidated checks all four and ignores Bit unless the type is Logic. Empty
 * is a shared instance over a None-typed model with a blank name and comment and no read or write
 * function.
 */
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.InterfaceRs485.Properties;
using System;
using System.ComponentModel.DataAnnotations;

namespace Jalmenex.InterfaceRs485.Presenters {
  public sealed class VariableViewModel: MVP.BaseViewModelWithDataAnnotation, IServiceProvider {

    private readonly Rs485VariableModel _variableModel;
    private readonly IServiceProvider _serviceProvider;
    private uint _register;
    private uint _bit;
    private string _name;
    private ProgrammableRelay.VariableType _dataType;

    internal Rs485VariableModel Model {
      get { return _variableModel; }
    }

    [Validators.VariableTypeValidation]
    public ProgrammableRelay.VariableType DataType {
      get { return _dataType; }
      set {
        if(Validate(value)) {
          _variableModel.Type = value;
        }

        _dataType = value;
      }
    }

    [Required(AllowEmptyStrings = false, ErrorMessageResourceType = typeof(Resources), ErrorMessageResourceName = "NameVariableIsEmpty")]
    public string Name {
      get { return _name; }
      set {
        if(Validate(value)) {
          _variableModel.Name = value;
        }

        _name = value;
      }
    }

    [Validators.RegisterValidation]
    public uint Register {
      get { return _register; }
      set {
        if(Validate(value)) {
          _variableModel.Register = value;
        }

        _register = value;
        // Of the four validated properties, only Register raises its own change notification.
        OnPropertyChanged("Register");
      }
    }

    [Validators.BitValidation]
    public uint Bit {
      get { return _bit; }
      set {
        if(Validate(value))
          _variableModel.Bit = value;

        _bit = value;
      }
    }

    /// <summary>
    /// The fields start from the model, so a new view model and its model agree; a null model
    /// throws.
    /// </summary>
    public VariableViewModel(Rs485VariableModel variableModel, IServiceProvider serviceProvider)
      : base(serviceProvider) {
      _variableModel = variableModel ?? throw new ArgumentNullException("variableModel");
      _serviceProvider = serviceProvider;
      _register = variableModel.Register;
      _name = variableModel.Name;
      _bit = variableModel.Bit;
      _dataType = variableModel.Type;
    }

    public object GetService(Type serviceType) {
      return _serviceProvider?.GetService(serviceType);
    }

    internal bool IsValidated() {
      // A null indexer result means no error; the bit counts only for Logic variables.
      return (_dataType != ProgrammableRelay.VariableType.Logic || this["Bit"] == null) && this["Register"] == null && this["Name"] == null && this["DataType"] == null;
    }

    internal static VariableViewModel Empty { get; } = new VariableViewModel(new Rs485VariableModel(ProgrammableRelay.VariableType.None, null) { Name = string.Empty, Comment = string.Empty, ReadFunction = ProgrammableRelay.Rs485ReadFunction.ReadNone, WriteFunction = ProgrammableRelay.Rs485WriteFunction.WriteNone }, null);
  }
}
