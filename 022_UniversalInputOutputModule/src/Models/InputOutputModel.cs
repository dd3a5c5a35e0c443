using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;
using UniversalInputOutputModule.Helper;

namespace UniversalInputOutputModule.Models
{
  /// <summary>
  /// Model of an input/output module described by its parameter and type descriptions.
  /// </summary>
  [Serializable]
  internal sealed class InputOutputModel : IModelInfo
  {
    private readonly List<ParameterModel> _parameterModels;
    private readonly List<ParameterTypeDescription> _parameterTypes;
    private readonly ParameterTypeProxy _typeProxy;

    public InputOutputModel(IEnumerable<ParameterModel> parameterModels, IEnumerable<ParameterTypeDescription> parameterTypes)
    {
      _parameterModels = parameterModels.ToList();
      _parameterTypes = parameterTypes.ToList();
      _typeProxy = new ParameterTypeProxy(_parameterTypes);
    }

    /// <summary>
    /// The module that the description's parameter and parameter-type files describe (xml lists, paths from the program's folder):
    /// a parameter's index is its place in the list, its value starts at its default.
    /// </summary>
    public static InputOutputModel Load(IInputOutputDescription description)
    {
      var parameters = Read<List<ParameterDescription>>(description.ParametersFileSource);
      for (var index = 0; index < parameters.Count; index++)
        parameters[index].Index = index;
      var model = new InputOutputModel(parameters.Select(item => new ParameterModel(item, null)), Read<List<ParameterTypeDescription>>(description.ParameterTypesFileSource));
      foreach (var item in model._parameterModels.Where(item => item.ParameterDescriptor.DefaultValue != null))
        item.ParameterValue = model.GetTypeConverter(item.ParameterDescriptor.TypeName).ConvertFromInvariantString(item.ParameterDescriptor.DefaultValue);
      return model;
    }

    private static T Read<T>(string fileName)
    {
      using var stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName));
      return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
    }

    public string Comment { get; set; }

    public bool IsModified { get; set; }

    public IModelInfo ParentModelInfo => null;

    public Jalmenex.ExternalInterfaces.Interfaces.INodeContainer CreateNodeContainer(Jalmenex.ExternalInterfaces.Interfaces.IModuleHost host) => null;

    public IList<IModelInfo> GetModelChildren() => new List<IModelInfo>();

    public IEnumerable<ParameterModel> GetParameterModels() => _parameterModels;

    public TypeConverter GetTypeConverter(string typeName) => _typeProxy.GetTypeConverter(typeName);

    /// <summary>
    /// The type's display name, or its name when the library gives none.
    /// </summary>
    public string GetTypeDisplayName(string typeName) =>
      _parameterTypes.FirstOrDefault(item => string.Equals(item.Name, typeName, StringComparison.InvariantCultureIgnoreCase))?.DisplayName ?? typeName;

    /// <summary>
    /// The parameters written to the device: every one but the virtual ones.
    /// </summary>
    public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory) =>
      _parameterModels.Where(item => !item.ParameterDescriptor.IsVirtual).Select(item => CreateParameter(parameterFactory, item));

    /// <summary>
    /// The module's whole structure: every parameter, virtual ones too.
    /// </summary>
    public IEnumerable<IParameter> GetDeviceStructureParameters(IDeviceParameterFactory parameterFactory) =>
      _parameterModels.Select(item => CreateParameter(parameterFactory, item));

    public InputOutputModelSnapshot CreateSnapshot() =>
      new(Comment, _parameterModels.Select(item => new KeyValuePair<string, object>(item.Name, item.ParameterValue)).ToArray());

    private IParameter CreateParameter(IDeviceParameterFactory parameterFactory, ParameterModel model)
    {
      var descriptor = model.ParameterDescriptor;
      var parameter = parameterFactory.Create(descriptor.Name, typeof(string), descriptor.Index, descriptor.Description, descriptor.IsReadOnly);
      parameter.WriteOnly = descriptor.IsWriteOnly;
      parameter.Value = GetTypeConverter(descriptor.TypeName).ConvertToString(null, CultureInfo.InvariantCulture, model.ParameterValue);
      return parameter;
    }
  }

  /// <summary>
  /// The module's comment and parameter values by name.
  /// </summary>
  internal sealed record InputOutputModelSnapshot(string Comment, KeyValuePair<string, object>[] ParameterValues);
}
