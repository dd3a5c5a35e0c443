/*
 * Holds a variable's template, its id and address, and two values: the program value and the
 * simulator value. Setting Value copies it into the simulator value too, unless IsSettingOutside
 * has been set, and that copy raises no events. The SetSimulationValue overloads convert their
 * input through VariableValueConverter and compare it with the current simulator value. Only when
 * they differ do they assign through the private ValueSimulator setter, which raises
 * ValueSimulatorChanged and a VariableValueChangedEvent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.ProgrammableRelay.Interfaces;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Базовый класс переменной.
    /// </summary>
    public abstract class BaseVariable : IRealVariable
    {
        /// <summary>
        /// -1 marks an id or address not yet assigned; only the two-argument constructor sets the
        /// id.
        /// </summary>
        private int _id = -1;
        private int _address = -1;
        private object _value;
        /// <summary>
        /// Starts as a boxed int 0 and keeps it when the template has no default value.
        /// </summary>
        private object _valueSimulator = 0;
        
        /// <summary>
        /// Идентификатор.
        /// </summary>
        public int Id => _id;

        /// <summary>
        /// Адрес размещения.
        /// </summary>
        public virtual int Address
        {
            get { return _address; }
            set { _address = value; }
        }

        /// <summary>
        /// Значение переменной.
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;

                // Привязка значения симулятора к значению переменной, пока не выстанвленно иное значение.
                if (_settingOutside == false)
                {
                    // A direct field write, so no ValueSimulatorChanged or domain event fires for
                    // this copy.
                    _valueSimulator = value;
                }
            }
        }

        /// <summary>
        /// Значение симулятора.
        /// </summary>
        public object ValueSimulator
        {
            get
            {
                return _valueSimulator;
            }
            private set 
            {
                _valueSimulator = value;

                this.ValueSimulatorChanged?.Invoke(this, EventArgs.Empty);

                // The domain event is passed as a factory lambda rather than a built object.
                DomainEvents.RaiseWithDeferredCreation(() => new VariableValueChangedEvent(this, _valueSimulator));
            }
        }

        /// <summary>
        /// Данные о переменной.
        /// </summary>
        public VariableTemplate Template
        {
            get 
            { 
                return _template; 
            }
            set
            {
                _template = value;
            }
        }

        private VariableTemplate _template;

        public event EventHandler ValueSimulatorChanged;
        
        private bool _settingOutside;
        
        /// <summary>
        /// Переменная задается извне через <see cref="Value"/>, вместо <see cref="ValueSimulator"/>.
        /// </summary>
        public bool IsSettingOutside
        {
            // Write-only; once true, later Value assignments leave the simulator value alone until
            // it is set false again.
            set
            {
                _settingOutside = value;
            }
        }

        protected BaseVariable(VariableTemplate template)
        {
            _template = template;
            _value = template.DefaultValue;

            if (template.DefaultValue != null)
            {
                _valueSimulator = template.DefaultValue;
            }
        }
        
        protected BaseVariable(VariableTemplate template, int id) : this(template)
        {
            _id = id;
        }

        /// <summary>
        /// Устанавливает новое значение симулятора, если оно отличается от существующего.
        /// </summary>
        /// <param name="newValue">Новое значение.</param>
        public void SetSimulationValue(byte[] newValue)
        {
            // Skips the conversion and both events when the bytes match the current simulator
            // value.
            if (this.IsSimulationValueNotChanged(newValue))
            {
                return;
            }

            this.ValueSimulator = VariableValueConverter.Instance.ConvertTo(newValue, _template.ValueType);
        }

        /// <summary>
        /// Устанавливает новое значение симулятора, если оно отличается от существующего.
        /// </summary>
        /// <param name="newValue">Новое значение.</param>
        public void SetSimulationValue<TPrimitive>(TPrimitive newValue)
        {
            // Array values are compared with their own Equals against the current simulator value;
            // other values are converted to bytes first.
            if (newValue is VariableValueAsArray newArrayValue)
            {
                if (newArrayValue.Equals(this.ValueSimulator))
                {
                    return;
                }
            }
            else if (this.IsSimulationValueNotChanged(VariableValueConverter.Instance.ConvertFrom(newValue, _template.ValueType)))
            {
                return;
            }

            this.ValueSimulator = newValue;
        }

        /// <summary>
        /// Устанавливает новое значение симулятора, если оно отличается от существующего.
        /// </summary>
        /// <param name="newValue">Новое значение.</param>
        public void SetSimulationValue(string newValue)
        {
            // The string is converted to the byte form of the template's type and handed to
            // another overload, which does the comparison.
            this.SetSimulationValue(
                VariableValueConverter.Instance.ConvertFrom(newValue, _template.ValueType));
        }

        /// <summary>
        /// Размер объекта.
        /// </summary>
        public int GetSize()
        {
            // Arrays: element count times the size of the first element's type, so Elements must
            // be non-empty; e.g. 10 UInt elements give 20 bytes. Otherwise Architecture.SizeOf,
            // which throws ArchitectureException for types it does not list.
            return this._template is VariableArrayTemplate arrayTemplate
                ? arrayTemplate.Elements.Count * (Architecture.SizeOf(arrayTemplate.Elements[0].ValueType))
                : Architecture.SizeOf(_template.ValueType);
        }

        public override string ToString()
        {
            return $"{this.GetType().Name} [Id={Id}, Address=0x{this._address:X2}, StorageType={_template.StorageType}, VariableType={_template.ValueType}]";
        }

        private bool IsSimulationValueNotChanged(IEnumerable<byte> newValue)
        {
            // Both sides go through ComplementBytes(4) before SequenceEqual, so they are compared
            // in the same form.
            var valueAsBytes = VariableValueConverter.Instance
                .ConvertFrom(this._valueSimulator, this._template.ValueType)
                .ComplementBytes(4);
            
            return newValue.ComplementBytes(4).SequenceEqual(valueAsBytes);
        }
    }
}
