/*
 * Represents the creation of an extra named file as a domain event. The constructor rejects a
 * blank name or a null byte sequence, and stores the bytes as an array.
 */
namespace Jalmenex.ExternalInterfaces.InternalVisualization.Messages.Events
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalmenex.General;

    public sealed class AdditionalFileCreatedEvent : DomainEvent
    {
        #region Public Properties

        public string Name
        {
            get;
        }

        public byte[] Data
        {
            get;
        }

        #endregion

        #region Constructors and Destructors

        public AdditionalFileCreatedEvent(string fileName, IEnumerable<byte> fileData)
        {
            // Null, empty and whitespace-only names all fail here, before any property is
            // assigned.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                throw new ArgumentException(nameof(fileName));
            }

            this.Name = fileName;

            // ToArray reads the sequence once, so a lazy enumerable is evaluated here. A null
            // sequence turns into null through the ?. operator and is rejected below.
            var source = fileData?.ToArray();
            if (source == null)
            {
                throw new ArgumentNullException(nameof(fileData));
            }

            this.Data = source;
        }

        #endregion
    }
}
