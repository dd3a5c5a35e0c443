/*
 * Builds the descriptor for one functional block instance from three things: a type number from
 * the device family, the packed address of each instance variable, and the count of those
 * variables.
 */
using System;
using System.Linq;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.LowLevelStructures;

namespace Jalmenex.ProgrammableRelay
{
    internal class InstanceMapBuilder : BaseInstanceMapBuilder
    {
        #region Overrides of BaseInstanceMapBuilder
        private const int MaxAllowedInstructionSize = 2;
        private const int MinAllowedPointerSize = 4;
        
        protected internal override InstanceDescriptor CreateInstanceDescriptor(FunctionalBlockInstance fbInstance, DeviceDescription deviceDescription, IVariableAddressPacker descriptorAddressPacker)
        {
            // Only architectures with an instruction size of at most 2 and a pointer size of at
            // least 4 are accepted; any other throws before any variable is read.
            if (deviceDescription.Architecture.InstructionSize > MaxAllowedInstructionSize ||
                deviceDescription.Architecture.PointerSize < MinAllowedPointerSize)
            {
                throw new InvalidOperationException();
            }

            // The variables are materialized once, so the packed list and ParametersCount come
            // from the same variables, in GetVariables order.
            var variables = fbInstance.GetVariables().ToList();
            var result = new InstanceDescriptorEx
            {
                type = (byte)deviceDescription.DeviceFamily.GetNumber(fbInstance.Template.Id),
                parameters = variables.Select(item => descriptorAddressPacker.PackAddress(item.Address, item.Template.StorageType)).ToArray(),
                ParametersCount = (ushort)variables.Count
            };

            return result;
        }
        #endregion
    }
}
