/*
 * Collects Modbus variables one at a time into a ModbusRequestGroup whose registers run
 * contiguously and stay within a per-request register limit. The caller first picks read or write
 * mode. For each variable it calls CanAddVariable, and on false it calls Build and Clear before
 * AddVariable starts the next group. The mode sets three delegates that decide which function code
 * sets the limit, which extra conditions split a group and which side of the group is filled.
 */
using System;
using System.Collections.Generic;

namespace Jalmenex.ProgrammableRelay.Series200
{
    /// <summary>
    /// Строитель ModbusRequestGroup
    /// </summary>
    internal sealed class ModbusRequestGroupBuilder
    {
        /// <summary>
        /// Gives the protocol cap for a function code; the effective cap is the smaller of this and
        /// _userMaxRegisterCount.
        /// </summary>
        private readonly IModbusRegisterLimitByProtocol _registerLimitByProtocol;
        private readonly ushort _userMaxRegisterCount;

        /// <summary>
        /// IDs in the current group; HasVariables tests this list, and Build copies it so Clear can
        /// reuse it.
        /// </summary>
        private readonly List<Guid> _variableIds;
        private IModbusVariableInfo _firstVariable;
        private int _currentRegisterCount;
        /// <summary>
        /// Register number of the last added variable; null while the group is empty, so HasGap is
        /// skipped for the first variable.
        /// </summary>
        private uint? _previousRegisterOrBit;

        /// <summary>
        /// Null until SetReadMode or SetWriteMode runs; CanAddVariable on a non-empty group and
        /// Build both call them.
        /// </summary>
        private Func<IModbusVariableInfo, bool> _isNewGroupNeeded;
        private Func<ModbusRequestGroup> _buildGroup;
        private Func<IModbusVariableInfo, byte> _getCurrentFunction; // Для конкретного резкима

        private bool HasVariables => _variableIds.Count > 0;

        internal ModbusRequestGroupBuilder(ushort userMaxRegisterCount, IModbusRegisterLimitByProtocol registerLimitByProtocol)
        {
            _userMaxRegisterCount = userMaxRegisterCount;
            _registerLimitByProtocol = registerLimitByProtocol;
            _variableIds = new List<Guid>();
        }

        internal void SetReadMode()
        {
            _getCurrentFunction = v => v.GetReadFunction();
            _isNewGroupNeeded = variable => HasStartReadingDescriptorChanged(variable) || 
                                            HasReadFunctionCodeChanged(variable);
            // The group takes its descriptor and function from its first variable; the write side
            // stays empty, with a null descriptor, function 0 and false.
            _buildGroup = () => CreateGroup(
                _firstVariable.StartReadingVariableDescriptor, null,
                false,
                _firstVariable.GetReadFunction(), 0);
        }

        internal void SetWriteMode()
        {
            _getCurrentFunction = v => v.GetWriteFunction();
            // Because of IsSingleWriteFunctionCode, every variable with function OxO5 or OxO6 ends
            // up alone in its own group.
            _isNewGroupNeeded = variable => HasStartWritingDescriptorChanged(variable) || 
                                            HasWriteFunctionCodeChanged(variable) || 
                                            IsSingleWriteFunctionCode(variable) || 
                                            HasWritingTypeChanged(variable);
            // Mirrors the read builder: the read descriptor is null and the read function is 0.
            _buildGroup = () => CreateGroup(
                null, _firstVariable.StartWritingVariableDescriptor,
                _firstVariable.WritedVariableToChanged,
                0, _firstVariable.GetWriteFunction());
        }

        /// <summary>
        /// No checks are made here; callers must get true from CanAddVariable first, which is
        /// always the case for the first variable of a group.
        /// </summary>
        internal void AddVariable(IModbusVariableInfo variable)
        {
            // The first variable fixes the group's type, register count, descriptors and function,
            // and every later variable is compared against them.
            if (!HasVariables)
            {
                _firstVariable = variable;
            }

            int regCount = variable.GetRegisterCount();
            uint regNumber = variable.GetRegisterNumber();

            void UpdateState()
            {
                _currentRegisterCount += regCount;
                _previousRegisterOrBit = regNumber;
            }

            UpdateState();

            _variableIds.Add(variable.VariableId);
        }

        internal bool CanAddVariable(IModbusVariableInfo variable)
        {
            if (!HasVariables)
            {
                return true;
            }

            int regCount = variable.GetRegisterCount();
            uint regNumber = variable.GetRegisterNumber();

            bool ExceedsMaxRegisterCount()
            {
                // Example: RTU function Ox1O caps at 123 and the user max is 100, so the limit is
                // 100; with 98 registers held, a 2-register variable fits (100) but a 4-register
                // one does not (102).
                return _currentRegisterCount + regCount > 
                       Math.Min(GetMaxRegistersCountByProtocol(), _userMaxRegisterCount);
            }

            ushort GetMaxRegistersCountByProtocol()
            {
                return _registerLimitByProtocol.GetMaxRegisterCountByFunction(_getCurrentFunction(_firstVariable));
            }

            // With the previous variable at register 10, a 2-register variable must start at 12. A
            // lower register wraps the unsigned difference to a large value and counts as a gap.
            // So does the same register, for any non-zero register count.
            bool HasGap() => _previousRegisterOrBit is uint prevReg && regNumber - prevReg != regCount;

            bool HasStatusDescriptorChanged() => 
                HasDescriptorChanged(_firstVariable.RwStatusVariableDescriptor, variable.RwStatusVariableDescriptor);

            bool TypesAreIncompatible()
            {
                // Every member must have the first variable's register count, which keeps HasGap's
                // use of the new variable's count valid.
                if (_firstVariable.GetRegisterCount() != regCount)
                {
                    return true;
                }

                var firstType = _firstVariable.Type;
                var nextType = variable.Type;
                if (firstType == nextType)
                {
                    return false;
                }

                // Different types are accepted only for the Long and Float pair, in either order.
                return !(firstType == VariableType.Long && nextType == VariableType.Float ||
                         firstType == VariableType.Float && nextType == VariableType.Long);
            }

            // Путь короткого замыкания. 
            // Нужно соблюдать именное такой порядок проверок.
            return !ExceedsMaxRegisterCount() &&
                   !HasGap() &&
                   !HasStatusDescriptorChanged() &&
                   !TypesAreIncompatible() &&
                   !_isNewGroupNeeded(variable);
        }

        internal ModbusRequestGroup Build()
        {
            // Building with no variables added is refused with InvalidOperationException.
            if (_firstVariable == null) throw new InvalidOperationException();

            return _buildGroup();
        }

        internal void Clear()
        {
            // The mode delegates and limits are kept, so the next group continues in the same
            // mode.
            _currentRegisterCount = 0;
            _previousRegisterOrBit = null;
            _firstVariable = null;
            _variableIds.Clear();
        }

        private ModbusRequestGroup CreateGroup(IVariableDescriptor startReadingDescriptor, 
                                               IVariableDescriptor startWritingDescriptor,
                                               bool writedVariableToChanged,
                                               byte readFunction,
                                               byte writeFunction)
        {
            // The IDs are copied to an array, so the built group is unaffected when Clear empties
            // the list.
            return new ModbusRequestGroup(
                    firstVariable: _firstVariable,
                    variableIds: _variableIds.ToArray(),
                    startReadingVariableDescriptor: startReadingDescriptor,
                    startWritingVariableDescriptor: startWritingDescriptor,
                    writedVariableToChanged: writedVariableToChanged,
                    readFunction: readFunction,
                    writeFunction: writeFunction);
        }

        #region Проверки для группирования

        private static bool HasDescriptorChanged(IVariableDescriptor firstVarDescriptor, IVariableDescriptor nextVarDescriptor)
        {
            // A null descriptor and one flagged IsEmpty are treated alike.
            bool IsEmpty(IVariableDescriptor i) => i == null || i.IsEmpty;

            // Нет смысла проверять "неизменность"
            if (IsEmpty(firstVarDescriptor) && IsEmpty(nextVarDescriptor))
            {
                return false;
            }

            // Equals handles nulls, so a missing descriptor compares as a null UniqueId.
            return !Equals(firstVarDescriptor?.UniqueId, nextVarDescriptor?.UniqueId);
        }

        private bool HasStartReadingDescriptorChanged(IModbusVariableInfo v) 
            => HasDescriptorChanged(_firstVariable.StartReadingVariableDescriptor, v.StartReadingVariableDescriptor);

        /// <summary>
        /// A first function of 0 never splits.
        /// </summary>
        private bool HasReadFunctionCodeChanged(IModbusVariableInfo v) 
            => _firstVariable.GetReadFunction() != 0 && _firstVariable.GetReadFunction() != v.GetReadFunction();

        private bool HasStartWritingDescriptorChanged(IModbusVariableInfo v) 
            => HasDescriptorChanged(_firstVariable.StartWritingVariableDescriptor, v.StartWritingVariableDescriptor);

        private bool HasWriteFunctionCodeChanged(IModbusVariableInfo v) 
            => _firstVariable.GetWriteFunction() != 0 && _firstVariable.GetWriteFunction() != v.GetWriteFunction();

        internal static bool IsSingleWriteFunctionCode(IModbusVariableInfo v)
        {
            var writeFunction = v.GetWriteFunction();
            return writeFunction == (byte)Rs485WriteFunction.OxO5 ||
                   writeFunction == (byte)Rs485WriteFunction.OxO6;
        }

        /// <summary>
        /// Variables written on change and those that are not never share a group.
        /// </summary>
        private bool HasWritingTypeChanged(IModbusVariableInfo v)
            => _firstVariable.WritedVariableToChanged != v.WritedVariableToChanged;

        #endregion
    }
}
