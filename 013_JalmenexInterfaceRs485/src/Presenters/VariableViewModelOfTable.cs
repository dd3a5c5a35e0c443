/*
 * One row of an RS-485 variable table, bindable through property-change notifications. From copies
 * the name, type, register and comment of an IRs485VariableInfo into fields once. Later edits
 * change only this row, not VariableModel. Empty is a shared instance with no model.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using MVP;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.InterfaceRs485.Properties;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.InterfaceRs485.Presenters
{
    public sealed class VariableViewModelOfTable : BaseViewModel
    {
        public string Name
        {
            // A null name reads as an empty string.
            get => _name ?? string.Empty;
            internal set
            {
                _name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        [Browsable(false)]
        public Guid VariableUId => VariableModel?.VariableId ?? Guid.Empty;

        [TypeConverter(typeof(EnumTypeConverter))]
        public VariableType TypeVariable
        {
            get => _variableType;
            internal set
            {
                // TypeVariable and Register skip notification when the value is unchanged. Name
                // and Comment always notify.
                if (_variableType == value)
                    return;

                _variableType = value;
                OnPropertyChanged(nameof(TypeVariable));
            }
        }

        public uint Register
        {
            get => _register;
            internal set
            {
                if (_register == value)
                    return;

                _register = value;
                OnPropertyChanged(nameof(Register));
            }
        }

        public string Comment
        {
            get => _comment;
            internal set
            {
                _comment = value;
                OnPropertyChanged(nameof(Comment));
            }
        }

        /// <summary>
        /// Only settable in an object initializer, so it is fixed once From creates the row.
        /// </summary>
        public IRs485VariableInfo VariableModel { get; private init; }

        /// <summary>
        /// A null argument throws before any field is read. Fields are set directly, so no change
        /// notifications fire during creation.
        /// </summary>
        internal static VariableViewModelOfTable From(IRs485VariableInfo variableInfo) => new()
        {
            VariableModel = variableInfo ?? throw new ArgumentNullException(nameof(variableInfo)),
            _name = variableInfo.Name,
            _variableType = variableInfo.Type,
            _register = variableInfo.Register,
            _comment = variableInfo.Comment
        };

        private string _name;
        private VariableType _variableType;
        private uint _register;
        private string _comment;

        public VariableViewModelOfTable()
        {
        }

        /// <summary>
        /// A single instance is shared by all callers, so an internal setter used on it changes
        /// what every user of Empty sees.
        /// </summary>
        public static VariableViewModelOfTable Empty { get; } = new();
    }
}
