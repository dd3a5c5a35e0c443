/*
 * Wraps one property grid view model so that a property grid can describe it through
 * ICustomTypeDescriptor while the wrapped model keeps doing the work. The view model members (Id,
 * Title, Properties, VerifyValue, Notify, dependencies) forward to the wrapped model, and the
 * property list the grid shows also comes from the wrapped model's
 * GetPropertyDescriptorCollection. The other descriptor queries (class name, events, editors,
 * attributes, converter, default members, owner) forward to the separate descriptor. The
 * constructor subscribes to the wrapped model's change event and re-raises it from the decorator,
 * so a grid bound to the decorator refreshes; Dispose removes that subscription and then disposes
 * the wrapped model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties
{
    /// <summary>
    /// Derived decorators extend GetDependency with their own services and fall back to this class,
    /// which asks the wrapped model.
    /// </summary>
    public class PropertyGridViewModelDecorator : InfrastructureLayer.Adapters.ViewModels.BasePropertyGridViewModel, ICustomTypeDescriptor
    {
        /// <summary>
        /// Owned by the decorator: it is disposed in Dispose and is the source of the view model
        /// members and of the property list.
        /// </summary>
        private readonly BasePropertyGridViewModel _basePropertyGridViewModel;
        /// <summary>
        /// Answers every descriptor query except GetProperties; it is never disposed here.
        /// </summary>
        private readonly ICustomTypeDescriptor _customTypeDescriptor;

        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyGridViewModelDecorator"/> class.
        /// </summary>
        /// <param name="basePropertyGridViewModel">The base property grid view model.</param>
        /// <param name="customTypeDescriptor">The custom type descriptor.</param>
        /// <param name="hostProject">The host project.</param>
        public PropertyGridViewModelDecorator(BasePropertyGridViewModel basePropertyGridViewModel, ICustomTypeDescriptor customTypeDescriptor, IHostProject hostProject)
        {
            this.HostProject = hostProject ?? throw new ArgumentNullException(nameof(hostProject));
            _basePropertyGridViewModel = basePropertyGridViewModel ?? throw new ArgumentNullException(nameof(basePropertyGridViewModel));
            // The wrapped model must implement INotifyPropertyChanged; the cast in the next
            // statement throws InvalidCastException otherwise.
            _customTypeDescriptor = customTypeDescriptor ?? throw new ArgumentNullException(nameof(customTypeDescriptor));

            ((INotifyPropertyChanged)_basePropertyGridViewModel).PropertyChanged += OnPropertyValueChangedNotifyHost;
        }

        /// <summary>
        /// Any change in the wrapped model, whatever its property name, is re-raised with an empty
        /// name, which under the INotifyPropertyChanged convention means all properties may have
        /// changed, so listeners refresh the whole grid.
        /// </summary>
        private void OnPropertyValueChangedNotifyHost(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(string.Empty);
        }

        public IHostProject HostProject { get; }

        #region ICustomTypeDescriptor Members

        public string GetClassName()
        {
            return _customTypeDescriptor.GetClassName();
        }

        public string GetComponentName()
        {
            return _customTypeDescriptor.GetComponentName();
        }

        public EventDescriptor GetDefaultEvent()
        {
            return _customTypeDescriptor.GetDefaultEvent();
        }

        public TypeConverter GetConverter()
        {
            return _customTypeDescriptor.GetConverter();
        }

        /// <summary>
        /// Both overloads take the list from the wrapped model rather than from the descriptor, and
        /// the attributes argument is not passed on.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return _basePropertyGridViewModel.GetPropertyDescriptorCollection();
        }

        public PropertyDescriptorCollection GetProperties()
        {
            return _basePropertyGridViewModel.GetPropertyDescriptorCollection();
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return _customTypeDescriptor.GetEvents(attributes);
        }

        public EventDescriptorCollection GetEvents()
        {
            return _customTypeDescriptor.GetEvents();
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return _customTypeDescriptor.GetPropertyOwner(pd);
        }

        public object GetEditor(Type editorBaseType)
        {
            return _customTypeDescriptor.GetEditor(editorBaseType);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return _customTypeDescriptor.GetDefaultProperty();
        }

        public AttributeCollection GetAttributes()
        {
            return _customTypeDescriptor.GetAttributes();
        }

        #endregion

        public override void VerifyValue(ref object value, IPropertyValidator validator)
        {
            _basePropertyGridViewModel.VerifyValue(ref value, validator);
        }

        public override Guid Id => _basePropertyGridViewModel.Id;

        public override IEnumerable<IElementProperty> Properties => _basePropertyGridViewModel.Properties;

        public override string Title => _basePropertyGridViewModel.Title;

        public override string Name => _basePropertyGridViewModel.Name;

        public override bool IsSetsVariableBindingToReadonly => _basePropertyGridViewModel.IsSetsVariableBindingToReadonly;

        /// <summary>
        /// Unsubscribes first so that change events raised while the wrapped model is being
        /// disposed no longer reach this decorator.
        /// </summary>
        public override void Dispose()
        {
            ((INotifyPropertyChanged)_basePropertyGridViewModel).PropertyChanged -= OnPropertyValueChangedNotifyHost;

            _basePropertyGridViewModel.Dispose();
        }

        public override void Notify(bool affectsProgram = true)
        {
            _basePropertyGridViewModel.Notify(affectsProgram);
        }

        public override PropertyDescriptorCollection GetPropertyDescriptorCollection()
        {
            return _basePropertyGridViewModel.GetPropertyDescriptorCollection();
        }

        /// <summary>
        /// Resolves services only through the wrapped model; the derived decorators check their own
        /// tables first and end here.
        /// </summary>
        public override T GetDependency<T>()
        {
            if (_basePropertyGridViewModel is null)
            {
                throw new InvalidOperationException();
            }

            return _basePropertyGridViewModel.GetDependency<T>();
        }
    }
}
