using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.ExternalVariables;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.ViewModels;
using Jalmenex.LibraryGraphDisplay.UndoRedo;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.ViewModels
{
    /// <summary>
    /// The property panel's view of a control: a row for each property that is neither hidden nor
    /// collapsed. An edit is checked by the property's validators, recorded in the screen history and
    /// reported to the host; the variable bindings it adds or removes go out as messages.
    /// </summary>
    public class ViewModelForPropertyGrid : BasePropertyGridViewModel
    {
        private readonly IControl _decoratedControl;
        private readonly IHostProject _host;
        private readonly ScreenHistoryManager _screenHistoryManager;
        private readonly IHostVariableManager _variableManager;
        private readonly HashSet<string> _propertiesToHide;
        private readonly bool _canUndo;

        public ViewModelForPropertyGrid(IControl decoratedControl, IHostProject host, ScreenHistoryManager screenHistoryManager,
            IHostVariableManager variableManager, IEnumerable<string> propertiesToHide, bool canUndo)
        {
            _decoratedControl = decoratedControl ?? throw new ArgumentNullException(nameof(decoratedControl));
            _host = host;
            _screenHistoryManager = screenHistoryManager;
            _variableManager = variableManager;
            _propertiesToHide = new HashSet<string>(propertiesToHide ?? Enumerable.Empty<string>());
            _canUndo = canUndo;

            foreach (var property in _decoratedControl.Properties.OfType<BasePropertyElement>())
            {
                property.ValueChanged += OnPropertyValueChanged;
            }
        }

        public override IEnumerable<IElementProperty> Properties => _decoratedControl.Properties;

        public override string Title => _decoratedControl.Title;

        public override string Name => _decoratedControl.Name;

        public override bool IsSetsVariableBindingToReadonly => _decoratedControl.IsSetsVariableBindingToReadonly;

        public override Guid Id => _decoratedControl.Id;

        public override void VerifyValue(ref object value, IPropertyValidator validator)
        {
            _decoratedControl.VerifyValue(ref value, validator);
        }

        /// <summary>
        /// One descriptor for each writable, browsable member of each shown property (Value, or the
        /// member a property type shows instead); attributes on the member win over the property's own
        /// category, name and description.
        /// </summary>
        public override PropertyDescriptorCollection GetPropertyDescriptorCollection()
        {
            var descriptors = new List<PropertyDescriptor>();
            foreach (var property in _decoratedControl.Properties.OfType<BasePropertyElement>())
            {
                if (_propertiesToHide.Contains(property.Name) || (_decoratedControl as ControlModel)?.IsPropertyCollapsed(property.Name) == true)
                {
                    continue;
                }

                var propertyAttributes = new Attribute[]
                {
                    new CategoryAttribute(property.Category), new DisplayNameAttribute(property.DisplayName ?? property.Name), new DescriptionAttribute(property.Description)
                };
                foreach (var member in property.GetType().GetProperties().Where(member => member.CanWrite && member.GetCustomAttribute<BrowsableAttribute>()?.Browsable != false))
                {
                    var attributes = member.GetCustomAttributes(true).Cast<Attribute>()
                        .Concat(propertyAttributes.Where(attribute => !Attribute.IsDefined(member, attribute.GetType())))
                        .ToArray();
                    descriptors.Add(new VerifyingPropertyDescriptor(this, property, member, attributes));
                }
            }

            return new PropertyDescriptorCollection(descriptors.ToArray());
        }

        /// <summary>
        /// The host project, the screen history and the variable manager this panel was built with.
        /// </summary>
        public override T? GetDependency<T>() where T : class => _host as T ?? _screenHistoryManager as T ?? _variableManager as T;

        public override void Notify(bool affectsProgram = true)
        {
            _host?.NotifyOnVisualizationChanges(affectsProgram);
        }

        public override void Dispose()
        {
            foreach (var property in _decoratedControl.Properties.OfType<BasePropertyElement>())
            {
                property.ValueChanged -= OnPropertyValueChanged;
            }
        }

        private void OnPropertyValueChanged(object sender, PropertyValueEventArgs e)
        {
            var property = (BasePropertyElement)sender;
            if (_canUndo && e.AffectsHistory)
            {
                _screenHistoryManager?.PushNewCommand(property is PropertyVariable
                    ? new PropertyVariableChangedHistoryCommand(property, e.OldValue, property.Value, _variableManager)
                    : new PropertyChangedHistoryCommand(property, e.OldValue, property.Value));
            }

            // The variables references manager tells the host of each binding, with the property's full path.
            if (property is IVariableProperty variableProperty)
            {
                var oldIds = variableProperty.GetVariableIdsFromOldValue(e.OldValue).ToList();
                var newVariables = variableProperty.SelectNotEmptyVariables().ToList();
                foreach (var variableId in oldIds.Except(newVariables.Select(variable => variable.Id)))
                {
                    Messenger.Send(new ReferenceToVariableRemovedMessage(variableId, property.Id));
                }

                foreach (var variable in newVariables.Where(variable => !oldIds.Contains(variable.Id)))
                {
                    Messenger.Send(new ReferenceToVariableAddedMessage(variable, property.Id, variableProperty.IsVariableReadOnly(_decoratedControl)));
                }
            }

            Notify(e.AffectsProgram);
            OnPropertyChanged(property.Name);
        }

        /// <summary>
        /// Passes the entered value through the property's validators, which may correct it or throw,
        /// before it is written.
        /// </summary>
        private sealed class VerifyingPropertyDescriptor : ElementPropertyDescriptor
        {
            private readonly ViewModelForPropertyGrid _owner;

            public VerifyingPropertyDescriptor(ViewModelForPropertyGrid owner, BasePropertyElement property, PropertyInfo member, Attribute[] attributes)
                : base(property, member, property.DefaultValue, attributes)
            {
                _owner = owner;
            }

            /// <summary>
            /// Every property shows its Value, so the row is named after the property (and the member
            /// where a property shows another one); the panel tells its rows apart by name.
            /// </summary>
            public override string Name => base.Name == nameof(BasePropertyElement.Value) ? PropertyElement.Name : $"{PropertyElement.Name}.{base.Name}";

            public override void SetValue(object component, object value)
            {
                _owner.VerifyValue(ref value, PropertyElement.Validator);
                base.SetValue(component, value);
            }
        }
    }
}
