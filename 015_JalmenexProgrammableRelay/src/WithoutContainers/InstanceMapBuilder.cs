/*
 * Builds the instance descriptor for a functional block. The type byte is the device family's
 * number for the block template. The parameters are the packed addresses of the block's variables,
 * kept in the order GetVariables returns them.
 */
using System.Linq;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.LowLevelStructures;

namespace Jalmenex.ProgrammableRelay.WithoutContainers
{
    /// <summary>
    /// Represent functional block instance map settings builder.
    /// </summary>
    public sealed class InstanceMapBuilder : BaseInstanceMapBuilder
    {
        /// <inheritdoc/>
        protected internal override InstanceDescriptor CreateInstanceDescriptor(
            FunctionalBlockInstance fbInstance,
            DeviceDescription deviceDescription,
            IVariableAddressPacker descriptorAddressPacker)
        {
            // Each address is packed together with its storage type, so the same address packs
            // differently for different storage types. The family number is cast to byte.
            var descriptor = new SimpleInstanceDescriptor
            {
                type = (byte)deviceDescription.DeviceFamily.GetNumber(fbInstance.Template.Id),
                parameters = fbInstance.GetVariables()
                    .Select(item => descriptorAddressPacker.PackAddress(item.Address, item.Template.StorageType))
                    .ToArray()
            };

            return descriptor;
        }
    }
}
