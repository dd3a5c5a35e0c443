/*
 * Finds a free network register address, and for Char variables a free bit within it, for a new
 * variable on an RS485 device. GetNextAddress builds the candidate register range and strikes out
 * registers taken by the device's existing variables. It then scans what remains in ascending
 * order. GetVariableTypes supplies the display labels for the three selectable types.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.ExternalInterfaces;
using Jalmenex.InterfaceRs485.Models;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.InterfaceRs485
{
    public sealed class NetworkVariableAddressManager
    {
        /// <summary>
        /// Supplies the mode and the existing variables, both read afresh on each GetNextAddress
        /// call.
        /// </summary>
        private readonly BaseRs485DeviceModel _deviceModel;
        public const VariableType DefaultVariableType = VariableType.Char;

        internal NetworkVariableAddressManager(BaseRs485DeviceModel deviceModel)
        {
            _deviceModel = deviceModel;
        }

        /// <summary>
        /// Returns true with register and bit set to the first free slot, or false when the range
        /// has no usable slot. For non-Char types the bit stays 0, because their registers hold no
        /// variables after filtering.
        /// </summary>
        public bool GetNextAddress(int startRegister, int registerCount, VariableType variableType,
            out uint register, out uint bit)
        {
            register = 0;
            bit = 0;

            // In master mode a Char count is given in bits, so integer division turns it into
            // whole registers: 40 bits gives 2 registers, and the leftover 8 bits are dropped.
            if (_deviceModel.Mode == Rs485Mode.MasterDevice && variableType == VariableType.Char)
                registerCount = registerCount / 16;

            var registerList = new List<uint>();

            for (var i = (uint) startRegister; i < startRegister + registerCount; i++)
                registerList.Add(i);

            var usedVariables = _deviceModel.GetDeviceVariables().ToList();

            foreach (var variableInfo in usedVariables)
            {
                var variableSize = variableInfo.GetRegisterCount();
                var varType = variableInfo.Type;

                // Char variables share a register bit by bit, so a Char request is blocked only by
                // non-Char variables, while any other type is blocked by every variable. For
                // example, a variable at register 10 with a register count of 2 removes registers
                // 10 and 11.
                if (variableType == VariableType.Char)
                {
                    if (varType != VariableType.Char)
                        registerList.RemoveAll(r => r >= variableInfo.Register &&
                                                    r <= variableInfo.Register + variableSize - 1);
                }
                else
                {
                    registerList.RemoveAll(r => r >= variableInfo.Register &&
                                                r <= variableInfo.Register + variableSize - 1);
                }
            }

            if (registerList.Count == 0)
                return false;

            register = registerList[0];

            for (var i = 0; i < registerList.Count; i++)
            {
                var idx = i;
                // Non-Char values also need the following register free, so a register whose
                // successor is taken is skipped, and skipping the last candidate fails.
                if (variableType != VariableType.Char && !registerList.Contains(registerList[idx] + 1))
                {
                    if (i == registerList.Count - 1)
                        return false;
                    continue;
                }
                var registerBits =
                    new List<uint>(from v in usedVariables
                        where v.Type == VariableType.Char && v.Register == registerList[idx]
                        select v.Bit);

                // A register with 16 Char bits already in use is full, so the scan moves on and
                // fails if it was the last candidate.
                if (registerBits.Count > 15)
                {
                    if (i == registerList.Count - 1)
                        return false;
                }
                else
                {
                    register = registerList[i];
                    // Takes the lowest unused bit from 0 to 15: with bits 0, 1 and 3 taken, this
                    // gives bit 2.
                    for (uint bitNumber = 0; bitNumber <= 15; bitNumber++)
                        if (!registerBits.Exists(b => b == bitNumber))
                        {
                            bit = bitNumber;
                            return true;
                        }
                }
            }

            return true;
        }

        /// <summary>
        /// Char is labelled through the NetworkVariableAddressesTypeBit resource, matching its
        /// per-bit allocation above.
        /// </summary>
        public static Dictionary<VariableType, string> GetVariableTypes()
        {
            return new Dictionary<VariableType, string>
            {
                {VariableType.Char, Resources.NetworkVariableAddressesTypeBit},
                {VariableType.Int32, Resources.NetworkVariableAddressesTypeInt32},
                {VariableType.Float, Resources.NetworkVariableAddressesTypeFloat},
            };
        }
    }
}
