/*
 * Bundles parallel lists of properties with their old and new values, where index i in each list
 * describes one change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;

namespace Jalmenex.LibraryGraphDisplay.Messages
{
    internal sealed class MultiplePropertiesChangedMessage
    {
        public IReadOnlyList<BasePropertyElement> Properties { get; }

        public IReadOnlyList<object> OldValues { get; }

        public IReadOnlyList<object> NewValues { get; }

        public MultiplePropertiesChangedMessage(IEnumerable<BasePropertyElement> properties, IEnumerable<object> oldValues, IEnumerable<object> newValues)
        {
            Properties = properties.ToArray();
            OldValues = oldValues.ToArray();
            NewValues = newValues.ToArray();

            // The lists must line up index by index; for example, two properties with three new
            // values throws InvalidOperationException after all inputs are enumerated.
            if (Properties.Count != OldValues.Count || Properties.Count != NewValues.Count)
            {
                throw new InvalidOperationException();
            }
        }
    }
}
