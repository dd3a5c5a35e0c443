/*
 * Shows an input/output model in a property grid as a dynamic set of properties: each parameter
 * model gets a view model, each view model becomes a grid property, and the Comment property comes
 * last. Setting Model rebuilds the view models. After binary deserialization, OnDeserialized must
 * run, because the view model list and JSON options are not serialized. The class also copies the
 * comment and parameter values to another instance by position, raises data errors through an
 * event, and serializes a model snapshot to JSON.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.Visualization.Infrastructure.Adapters.JsonConverters;
using UniversalInputOutputModule.Helper;
using UniversalInputOutputModule.Models;
using UniversalInputOutputModule.Serialization;
using UniversalInputOutputModule.ViewModels;
using UniversalInputOutputModule.PropertyGrid.Attributes;

namespace UniversalInputOutputModule.PropertyGrid
{
  [Serializable]
  internal sealed class UniversalModuleProperties : IDynamicElementProperties,
                                     ICustomTypeDescriptor,
                                     ICloneable,
                                     IDataErrorPublisher,
                                     IGetDeviceStructureParameters,
                                     ICopyable,
                                     IModelSerializable
  {
    /// <summary>
    /// All property and parameter queries forward to this model, and it is the only field kept by
    /// binary serialization.
    /// </summary>
    private InputOutputModel _model;
    [NonSerialized]
    private List<ParameterViewModel> _parameterViewModels;

    [NonSerialized]
    private Lazy<System.Text.Json.JsonSerializerOptions> _serializerOptions;

    /// <summary>
    /// Leaves all fields null: the grid needs Model set first, and Serialize needs options from
    /// OnDeserialized or the other constructor.
    /// </summary>
    public UniversalModuleProperties() { }

    public UniversalModuleProperties(IModelInfo model, System.Text.Json.JsonSerializerOptions serializerOptions)
    {
      _serializerOptions = new Lazy<System.Text.Json.JsonSerializerOptions>(() => serializerOptions);
      Model = model;
    }

    /// <summary>
    /// The backing field is excluded from serialization, so handlers must be attached again after
    /// deserialization.
    /// </summary>
    [field: NonSerialized]
    public event Action<object, string> DataError;

    public void Publish(string message)
    {
      DataError?.Invoke(this, message);
    }

    [MyCategory("Misc"), MyDisplayName("Comment"), MyDescription("CommentDescription")]
    [Editor(typeof(Jalmenex.InputOutputModule.ElementProperties.Editors.MultilineTextEditor), typeof(System.Drawing.Design.UITypeEditor))]
    [TypeConverter(typeof(Jalmenex.InputOutputModule.ElementProperties.Converters.EditablePropertyTypeConverter))]
    public string Comment
    {
      get => _model.Comment;
      set => _model.Comment = value;
    }

    /// <summary>
    /// With the ShouldSerialize pattern returning false, the grid treats Comment as never changed:
    /// it is not shown in bold and designer serialization does not write it.
    /// </summary>
    private bool ShouldSerializeComment() => false;

    [Browsable(false)]
    public IModelInfo Model
    {
      get => _model;
      set
      {
        // Only an InputOutputModel is accepted; any other IModelInfo, or null, throws before the
        // view models are rebuilt.
        _model = value as InputOutputModel ?? throw new ArgumentException(nameof(Model));
        Initialize();
      }
    }

    public IEnumerable<IParameterModel> GetParameterModels() => _model.GetParameterModels();

    public IEnumerable<IParameter> GetDeviceParameters(IDeviceParameterFactory parameterFactory) => _model.GetDeviceParameters(parameterFactory);

    [Obsolete]
    public void OnDeserialized(IDynamicElement parentElement)
    {
      // Builds its own options with ObjectToInferredTypesConverter, because options passed to the
      // constructor do not survive serialization.
      _serializerOptions = new Lazy<System.Text.Json.JsonSerializerOptions>(() =>
        new System.Text.Json.JsonSerializerOptions { Converters = { new ObjectToInferredTypesConverter() } });
      Initialize();
    }

    private void Initialize()
    {
      // Makes one view model per parameter model, in model order, each with the converter and
      // display name found by the parameter's type name.
      _parameterViewModels = _model.GetParameterModels().Select(item =>
        new ParameterViewModel(item, _model.GetTypeConverter(item.ParameterDescriptor.TypeName), _model.GetTypeDisplayName(item.ParameterDescriptor.TypeName))).ToList();
    }

    public AttributeCollection GetAttributes()
    {
      return TypeDescriptor.GetAttributes(this, true);
    }

    public string GetClassName()
    {
      return TypeDescriptor.GetClassName(this, true);
    }

    public string GetComponentName()
    {
      return TypeDescriptor.GetComponentName(this, true);
    }

    public TypeConverter GetConverter()
    {
      return TypeDescriptor.GetConverter(this, true);
    }

    public EventDescriptor GetDefaultEvent()
    {
      return TypeDescriptor.GetDefaultEvent(this, true);
    }

    /// <summary>
    /// Returning null means the grid preselects no property.
    /// </summary>
    public PropertyDescriptor GetDefaultProperty()
    {
      return null;
    }

    public object GetEditor(Type editorBaseType)
    {
      return TypeDescriptor.GetEditor(this, editorBaseType, true);
    }

    public EventDescriptorCollection GetEvents()
    {
      return TypeDescriptor.GetEvents(this, true);
    }

    public EventDescriptorCollection GetEvents(Attribute[] attributes)
    {
      return TypeDescriptor.GetEvents(this, attributes, true);
    }

    public PropertyDescriptorCollection GetProperties()
    {
      return GetProperties(Array.Empty<Attribute>());
    }

    /// <summary>
    /// The attribute filter is ignored, and the descriptors are rebuilt on every call, so
    /// visibility reflects the current parameter values.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
    {
      return new(GetPropertyDescriptors().ToArray());
    }

    private IEnumerable<PropertyDescriptor> GetPropertyDescriptors()
    {
      var result = new List<PropertyDescriptor>();

      foreach (var parameter in _parameterViewModels)
      {
        // RefreshProperties.All makes the grid ask for all properties again after any edit, which
        // reruns the visibility check for every parameter.
        var parameterAttributes = new List<Attribute>
        {
          new CategoryAttribute(parameter.GroupName),
          new DisplayNameAttribute(parameter.DisplayName),
          new DescriptionAttribute(parameter.Description),
          new ReadOnlyAttribute(parameter.IsReadOnly),
          new RefreshPropertiesAttribute(RefreshProperties.All),
        };
        // Each parameter is checked against all the others, so changing one value can hide or show
        // a different parameter.
        parameterAttributes.AddRange(BuildAdditionalAttributes(parameter, _parameterViewModels.Except(new[] { parameter })));

        // Each descriptor wraps the view model's ParameterValue property; the property name comes
        // from the lambda rather than from a string literal.
        result.Add(new ParameterPropertyDescriptor(parameter, typeof(ParameterViewModel).GetProperty(MVP.BaseViewModel.GetPropertyName<object>(() => parameter.ParameterValue)), parameterAttributes.ToArray(), this));
      }

      // Passing true skips this class's own ICustomTypeDescriptor, which avoids recursing into
      // GetProperties and yields the reflected Comment descriptor with its category, editor and
      // converter attributes.
      var comment = TypeDescriptor.GetProperties(this, true).Cast<PropertyDescriptor>().Select(pd => pd).FirstOrDefault(item => item.Name.Equals("Comment"));
      if (comment != null)
      {
        result.Add(comment);
      }

      return result;
    }

    private IEnumerable<Attribute> BuildAdditionalAttributes(ParameterViewModel parameter, IEnumerable<ParameterViewModel> otherParameters)
    {
      // A rejected parameter is hidden from the grid rather than removed, so it keeps its value.
      if (!ParameterUsageFiltration.ShouldParameterBeUsed(parameter.Model, otherParameters.Select(p => p.Model), _model.GetTypeConverter))
      {
        return new Attribute[] { new BrowsableAttribute(false) };
      }

      return Enumerable.Empty<Attribute>();
    }

    public object GetPropertyOwner(PropertyDescriptor pd)
    {
      return this;
    }

    /// <summary>
    /// Returns the same instance, so the clone shares its model with the original.
    /// </summary>
    public object Clone() => this;

    public IEnumerable<IParameter> GetStructureParameters(IDeviceParameterFactory parameterFactory)
    {
      return _model.GetDeviceStructureParameters(parameterFactory);
    }

    public void CopyTo(object other)
    {
      // Only another UniversalModuleProperties can receive the copy; any other object throws.
      if (other is not UniversalModuleProperties properties)
        throw new InvalidOperationException();

      properties.Comment = Comment;

      // Values are copied by position, so both models must list their parameters in the same
      // order; for example, three source values go to the target's first, second and third
      // parameters.
      var values = _model.GetParameterModels().Select(item => item.ParameterValue).ToArray();
      // A different parameter count throws, but the comment has already been copied by this point.
      if (values.Length != properties._model.GetParameterModels().Count())
      {
        throw new InvalidOperationException();
      }

      foreach (var (item, value) in properties._model.GetParameterModels().ToArray().Zip(values, (item, value) => (item, value)))
      {
        item.ParameterValue = value;
      }
    }

    public string Serialize()
    {
      // Takes a snapshot of the model, converts it to the store model, then serializes it with the
      // options this instance holds.
      return System.Text.Json.JsonSerializer.Serialize(InputOutputStoreModel.From(_model.CreateSnapshot()), _serializerOptions.Value);
    }
  }
}
