/*
 * Holds control elements and variable descriptors together. The constructor copies both sequences
 * into arrays, so later changes to the sources don't show here.
 */
using Jalmenex.ProgrammableRelay;
using System.Collections.Generic;
using System.Linq;

namespace Jalmenex.Visualization.ApplicationLayer
{
    public class ScreenDrawingDataObject
    {
        public ControlElement[] Elements { get; }
        public IVariableDescriptor[] Variables { get; }

        public ScreenDrawingDataObject(IEnumerable<ControlElement> elements, IEnumerable<IVariableDescriptor> variables)
        {
            Elements = elements.ToArray();
            Variables = variables.ToArray();
        }
    }
}
