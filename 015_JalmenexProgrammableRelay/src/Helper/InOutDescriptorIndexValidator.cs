/*
 * Checks each InOutDescription for a VariableIndex this instance has already seen, then passes it
 * to an optional next validator in a chain. Seen indices are never cleared, so one instance covers
 * one device's descriptions.
 */
using System;
using System.Collections.Generic;
using Jalmenex.ProgrammableRelay.Interfaces;
using Jalmenex.ProgrammableRelay.Properties;

namespace Jalmenex.ProgrammableRelay.Helper
{
    public sealed class InOutDescriptorIndexValidator : IInOutDescriptorValidator
    {
        private readonly Dictionary<int, InOutDescription> _indexDictionary;
        private readonly DeviceDescription _deviceDescription;
        private readonly IInOutDescriptorValidator _next;

        public InOutDescriptorIndexValidator(DeviceDescription deviceDescription, IInOutDescriptorValidator next = null)
        {
            _deviceDescription = deviceDescription;
            _next = next;
            _indexDictionary = new Dictionary<int, InOutDescription>();
        }

        public void Validate(InOutDescription description)
        {
            // A duplicate throws before anything is recorded or the next validator runs.
            if (_indexDictionary.ContainsKey(description.VariableIndex))
                throw new InvalidOperationException(string.Format(Resources.InOutVariableIndexAlreadyExists, description.VariableIndex, description.Title, _deviceDescription.Name));
            // The index is recorded before the chained call, so it stays taken even if a later
            // validator throws.
            _indexDictionary.Add(description.VariableIndex, description);
            _next?.Validate(description);
        }
    }
}
