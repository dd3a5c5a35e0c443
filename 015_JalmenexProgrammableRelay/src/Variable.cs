/*
 * Holds one variable's template, ID, address, Value and a simulator value. Setting Value also
 * copies it into the simulator value unless IsSettingOutside is true. The simulator setter
 * converts both values to bytes by template type and raises ValueSimulatorChanged only when those
 * bytes differ.
 */
namespace Jalmenex.ProgrammableRelay {
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalmenex.General;
    using Jalmenex.General.Interfaces;


    public class Variable : IRealVariable {
        private object value;

        public event EventHandler ValueSimulatorChanged;


        /// <summary>
        /// Size comes from the template's value type through Architecture, so it follows the target
        /// architecture.
        /// </summary>
        public int GetSize()
        {
            VariableType valueType = this.template.ValueType;
            
            return Architecture.SizeOf(valueType);
        }

        //true when Variable.Value changed outside this Variable class
        private bool settingOutside;

        public bool IsSettingOutside {
            set { this.settingOutside = value; }
        }

        /// <summary>
        /// Stays -1 when the single-argument constructor is used.
        /// </summary>
        private int id = -1;

        public int Id {
            get {
                return this.id;
            }
        }

        /// <summary>
        /// -1 until an allocator assigns an address.
        /// </summary>
        private int address = -1;

        public int Address {
            get {
                return this.address;
            }

            set {
                this.address = value;
            }
        }

        public object Value {
            get {
                return this.value;
            }

            set {
                this.value = value;

                if (!this.settingOutside) {
                    this.ValueSimulator = value;
                }
            }
        }

        /// <summary>
        /// Starts as boxed int 0, which the setter's first comparison converts using the template
        /// type.
        /// </summary>
        private object valueSimulator = 0;

        /// <summary>
        /// If the converted bytes match, the stored object is kept and no event fires, even when
        /// the boxed types differ.
        /// </summary>
        public object ValueSimulator {
            // Set new valueSimulator if it is really another one. 
            set {
                VariableType type = this.template.ValueType;
                VariableValueConverter converter = VariableValueConverter.Instance;
                var valueSimulatorBytes = converter.ConvertFrom(value, type).ComplementBytes(4);
                var newValueSimulatorBytes = converter.ConvertFrom(valueSimulator, type).ComplementBytes(4);
                if (valueSimulatorBytes.SequenceEqual(newValueSimulatorBytes))
                    return;

                this.valueSimulator = value;

                if (this.ValueSimulatorChanged != null)
                    ValueSimulatorChanged(this, EventArgs.Empty);
            }
            
            get {
                return this.valueSimulator;
            }
        }

        public void SetSimulationValue(byte[] newValue) {
            // Raw bytes are turned into a typed object by template type before the change check.
            this.ValueSimulator = VariableValueConverter.Instance.ConvertTo(newValue, this.template.ValueType);
        }

        public void SetSimulationValue<TPrimitive>(TPrimitive newValue) {
            this.ValueSimulator = newValue;
        }

        public void SetSimulationValue(string newValue) {
            // The string is converted by template type and then passed to another
            // SetSimulationValue overload.
            this.SetSimulationValue(VariableValueConverter.Instance.ConvertFrom(newValue, this.template.ValueType));
        }

        private VariableTemplate template;
        public VariableTemplate Template {
            get {
                return template;
            }

            set {
                template = value;
            }
        }

        public Variable(VariableTemplate template) {
            this.template = template;
        }

        public Variable(VariableTemplate template, int id)
            : this(template) {
            this.id = id;
        }

        /// <summary>
        /// The address prints as at least two hex digits, so an unassigned -1 appears as
        /// 0xFFFFFFFF.
        /// </summary>
        public override string ToString() {
            return string.Format(
                "Address=0x{0:X2}, StorageType={1}, VariableType={2}",
                this.address,
                this.template.StorageType,
                this.template.ValueType);
        }
    }
}
