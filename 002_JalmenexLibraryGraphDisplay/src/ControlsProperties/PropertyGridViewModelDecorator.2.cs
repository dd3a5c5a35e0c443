/*
 * Presents a wrapped BasePropertyGridViewModel to a property grid through ICustomTypeDescriptor,
 * drawing on two sources. Property descriptors come from the wrapped model's
 * GetPropertyDescriptorCollection, while the class name, events, editors, attributes and property
 * owner come from the supplied descriptor. Identity, validation, notification and dependency
 * lookup are forwarded to the wrapped model. When the wrapped model raises a change, this
 * decorator raises one too, so bindings on the decorator refresh. Subclasses add their own
 * services to GetDependency and fall back to this one.
 */
using System.ComponentModel;
using System.Reflection;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties;
public class PropertyGridViewModelDecorator : BasePropertyGridViewModel, ICustomTypeDescriptor
{
    private readonly BasePropertyGridViewModel _basePropertyGridViewModel;
    private readonly ICustomTypeDescriptor _customTypeDescriptor;

    public PropertyGridViewModelDecorator(BasePropertyGridViewModel basePropertyGridViewModel, ICustomTypeDescriptor customTypeDescriptor, IHostProject hostProject)
    {
        HostProject = hostProject ?? throw new ArgumentNullException(nameof(hostProject));
        _basePropertyGridViewModel = basePropertyGridViewModel ?? throw new ArgumentNullException(nameof(basePropertyGridViewModel));
        _customTypeDescriptor = customTypeDescriptor ?? throw new ArgumentNullException(nameof(customTypeDescriptor));


        // Subscribes only when the wrapped model raises change events; Dispose later detaches this
        // handler before disposing the wrapped model.
        if (_basePropertyGridViewModel is INotifyPropertyChanged notifyModel)
            notifyModel.PropertyChanged += OnPropertyValueChangedNotifyHost;
    }

    /// <summary>
    /// An empty property name tells INotifyPropertyChanged listeners that every property may have
    /// changed, so the grid rereads all values rather than one.
    /// </summary>
    private void OnPropertyValueChangedNotifyHost(object sender, PropertyChangedEventArgs e) =>
        OnPropertyChanged(string.Empty);

    public IHostProject HostProject { get; }

    public string GetClassName() => _customTypeDescriptor.GetClassName();

    public string GetComponentName() => _customTypeDescriptor.GetComponentName();

    public EventDescriptor GetDefaultEvent() => _customTypeDescriptor.GetDefaultEvent();

    public TypeConverter GetConverter() => _customTypeDescriptor.GetConverter();

    /// <summary>
    /// The attribute filter is not applied here: both overloads return the wrapped model's full
    /// descriptor collection.
    /// </summary>
    public PropertyDescriptorCollection GetProperties(Attribute[] attributes) => 
        _basePropertyGridViewModel.GetPropertyDescriptorCollection();

    public PropertyDescriptorCollection GetProperties() => 
        _basePropertyGridViewModel.GetPropertyDescriptorCollection();

    public EventDescriptorCollection GetEvents(Attribute[] attributes) => _customTypeDescriptor.GetEvents(attributes);

    public EventDescriptorCollection GetEvents() => _customTypeDescriptor.GetEvents();

    public object GetPropertyOwner(PropertyDescriptor pd) => _customTypeDescriptor.GetPropertyOwner(pd);

    public object GetEditor(Type editorBaseType) => _customTypeDescriptor.GetEditor(editorBaseType);

    public PropertyDescriptor GetDefaultProperty() => _customTypeDescriptor.GetDefaultProperty();

    public AttributeCollection GetAttributes() => _customTypeDescriptor.GetAttributes();

    public override void VerifyValue(ref object value, IPropertyValidator validator) =>
        _basePropertyGridViewModel.VerifyValue(ref value, validator);


    public override Guid Id => _basePropertyGridViewModel.Id;
    public override IEnumerable<IElementProperty> Properties => _basePropertyGridViewModel.Properties;
    public override string Title => _basePropertyGridViewModel.Title;
    public override string Name => _basePropertyGridViewModel.Name;
    public override bool IsSetsVariableBindingToReadonly => _basePropertyGridViewModel.IsSetsVariableBindingToReadonly;

    /// <summary>
    /// Disposing the decorator also disposes the wrapped model, so the decorator owns it and the
    /// model must not be used afterwards.
    /// </summary>
    public override void Dispose()
    {
        _basePropertyGridViewModel.PropertyChanged -= OnPropertyValueChangedNotifyHost;
        _basePropertyGridViewModel.Dispose();
    }


    public override void Notify(bool affectsProgram = true) =>
        _basePropertyGridViewModel.Notify(affectsProgram);

    public override PropertyDescriptorCollection GetPropertyDescriptorCollection() =>
        _basePropertyGridViewModel.GetPropertyDescriptorCollection();

    /// <summary>
    /// Falls back to the wrapped model's lookup; the subclasses call this after their own
    /// dictionaries miss.
    /// </summary>
    public override T GetDependency<T>()
    {
        if (_basePropertyGridViewModel is null)
            throw new InvalidOperationException();

        return _basePropertyGridViewModel.GetDependency<T>();
    }
}
