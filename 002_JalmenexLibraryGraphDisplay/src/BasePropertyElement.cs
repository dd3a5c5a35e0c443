using System;
using System.ComponentModel;
using Jalmenex.GraphicInterfaces;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events.EventArgs;

namespace Jalmenex.LibraryGraphDisplay
{
    /// <summary>
    /// Свойство элемента управления: имя, тип, значение и значение по умолчанию, проверка значения
    /// и события его изменения. Наследники задают отображение значения в окне свойств.
    /// </summary>
    [Serializable]
    public abstract class BasePropertyElement : IElementProperty, IFormatterType, ICloneable
    {
        protected object _value;
        protected object _defaultValue;
        protected FormatterType _formatterType;

        protected BasePropertyElement(string name, VariableType typeProperty)
        {
            Name = name;
            TypeProperty = typeProperty;
            Id = Guid.NewGuid();
        }

        /// <summary>
        /// Копия другого свойства (значение и описание) со своим идентификатором.
        /// </summary>
        protected BasePropertyElement(BasePropertyElement other)
        {
            Name = other.Name;
            TypeProperty = other.TypeProperty;
            Id = Guid.NewGuid();
            DisplayName = other.DisplayName;
            Description = other.Description;
            Category = other.Category;
            Validator = other.Validator;
            _formatterType = other._formatterType;
            _defaultValue = other._defaultValue;
            _value = other._value;
        }

        [field: NonSerialized]
        public event EventHandler<ValueChangingEventArgs> ValueChanging;

        [field: NonSerialized]
        public event EventHandler<PropertyValueEventArgs> ValueChanged;

        [Browsable(false)]
        public Guid Id { get; }

        [Browsable(false)]
        public string Name { get; }

        [Browsable(false)]
        public VariableType TypeProperty { get; set; }

        [Browsable(false)]
        public string DisplayName { get; set; }

        [Browsable(false)]
        public string Description { get; set; }

        [Browsable(false)]
        public string Category { get; set; }

        [Browsable(false)]
        public BasePropertyValidator Validator { get; private set; }

        [Browsable(false)]
        public FormatterType FormatterType
        {
            get => _formatterType;
            set => _formatterType = value;
        }

        public virtual object Value
        {
            get => _value;
            set => SetValue(value);
        }

        [Browsable(false)]
        public virtual object DefaultValue
        {
            get => _defaultValue;
            set => _defaultValue = value;
        }

        public virtual bool IsReadWriteBinding => true;

        public virtual bool IsValueDefault() => Equals(Value, DefaultValue);

        /// <summary>
        /// Puts the default value back (the loading picture's coordinates when it returns to the
        /// stock picture).
        /// </summary>
        internal void InitializeByDefaultValue(bool affectsHistory) => SetValue(DefaultValue, true, affectsHistory);

        public virtual bool ShouldSerializeValue() => !IsValueDefault();

        /// <summary>
        /// A copy through the copy constructor that every property type declares.
        /// </summary>
        public object Clone() => Activator.CreateInstance(GetType(), this);

        /// <summary>
        /// The property grid reads a member of this property (Value, or another one a descendant shows).
        /// </summary>
        internal void OnPropertyGetValue(Classes.PropertySpecEventArgs args)
        {
            args.Value = args.Property.GetValue(this);
        }

        internal void OnPropertySetValue(Classes.PropertySpecEventArgs args)
        {
            args.Property.SetValue(this, args.Value);
        }

        public void SetValidator(BasePropertyValidator validator)
        {
            Validator = validator;
        }

        /// <summary>
        /// Stores the value unless a ValueChanging listener cancels it or it equals the current one;
        /// true when it was stored.
        /// </summary>
        internal virtual bool SetValue(object newValue, bool isRaisingEvents = true, bool affectsHistory = true)
        {
            var eventArgs = new ValueChangingEventArgs(newValue);
            RaiseValueChanging(eventArgs);
            if (eventArgs.Canceled)
            {
                return false;
            }

            object oldValue = _value;
            if (Equals(oldValue, newValue))
            {
                return false;
            }

            _value = newValue;
            DomainEvents.RaiseWithDeferredCreation(() => new ElementPropertyChangedEvent());

            if (isRaisingEvents)
            {
                RaiseValueChanged(oldValue, affectsHistory);
            }

            return true;
        }

        protected void RaiseValueChanging(ValueChangingEventArgs eventArgs)
        {
            ValueChanging?.Invoke(this, eventArgs);
        }

        protected void RaiseValueChanged(object oldValue, bool affectsHistory)
        {
            ValueChanged?.Invoke(this, new PropertyValueEventArgs(oldValue, affectsHistory));
        }
    }
}
