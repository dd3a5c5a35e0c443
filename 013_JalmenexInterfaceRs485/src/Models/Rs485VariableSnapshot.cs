/*
 * Holds the saved state of one RS-485 variable as values fixed in the constructor. Links to other
 * variables and to the owning device are kept as Guids, and Guid.Empty means "no link".
 * Rs485VariableModel.CreateSnapshot fills it and Rs485VariableModel.FromSnapshot reads it back.
 * The second class packs the details of one variable-to-variable reference so that FromSnapshot
 * can rebuild that reference.
 */
using System;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.DomainEvents;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Events;

namespace Jalmenex.InterfaceRs485.Models
{
    public class Rs485VariableSnapshot
    {
        public Guid UniqueId { get; }
        public string Name { get; }
        public VariableType DataType { get; }
        public uint Register { get; }
        /// <summary>
        /// Holds the count computed for the data type when the snapshot was made. On restore it is
        /// used only for master-mode devices.
        /// </summary>
        public int RegisterCount { get; }
        public uint BitNumber { get; }
        public Rs485ReadFunction ReadFunction { get; }
        public Rs485WriteFunction WriteFunction { get; }
        public Guid StartReadingVariable { get; }
        public Guid StartWritingVariable { get; }
        public Guid RwStatusVariable { get; }
        public string Comment { get; }

        /// <summary>
        /// The Guid of the device that owns the variable. When it is not Guid.Empty, FromSnapshot
        /// raises an event to reconnect the variable to this device.
        /// </summary>
        public Guid OwnerDevice { get; }

        /// <summary>
        /// Nullable so that a missing value can be told apart from false. The model reports null as
        /// false.
        /// </summary>
        public bool? WritedVariableToChanged { get; }

        public Rs485VariableSnapshot(
            Guid uniqueId, 
            string name, 
            VariableType dataType, 
            uint register, 
            int registerCount, 
            uint bitNumber, 
            Rs485ReadFunction readFunction, 
            Rs485WriteFunction writeFunction, 
            Guid startReadingVariable, 
            Guid startWritingVariable, 
            Guid rwStatusVariable, 
            string comment,
            Guid ownerDeviceId,
            bool? writedVariableToChanged)
        {
            UniqueId = uniqueId;
            Name = name;
            DataType = dataType;
            Register = register;
            RegisterCount = registerCount;
            BitNumber = bitNumber;
            ReadFunction = readFunction;
            WriteFunction = writeFunction;
            StartReadingVariable = startReadingVariable;
            StartWritingVariable = startWritingVariable;
            RwStatusVariable = rwStatusVariable;
            Comment = comment;
            OwnerDevice = ownerDeviceId;
            WritedVariableToChanged = writedVariableToChanged;
        }
        

    }
    /// <summary>
    /// Bundles the variable that makes a reference, the property it refers through, the owner
    /// device's Guid, the document type and the direction (read or write). FromSnapshot passes one
    /// of these to VariableReferenceFromVariable.FromSnapshot for each link it restores.
    /// </summary>
    public sealed class VariableReferenceFromVariableSnapshot
    {
        public IRs485VariableInfo VariableInfo { get; }
        public string PropertyName { get; }
        public Guid OwnerDevice { get; }
        public ReferenceToDocumentType ReferenceType { get; }
        public ReferenceAction ReferenceDirection { get; }

        public VariableReferenceFromVariableSnapshot(IRs485VariableInfo variableInfo, string propertyName, Guid ownerDevice, ReferenceToDocumentType referenceType, ReferenceAction referenceDirection)
        {
            VariableInfo = variableInfo;
            PropertyName = propertyName;
            OwnerDevice = ownerDevice;
            ReferenceType = referenceType;
            ReferenceDirection = referenceDirection;
        }
    }
}
