using System.Collections.Generic;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Provides functionality to describe variable in general aspects - type, description and so on.
    /// </summary>
    public interface IInputOutputDescription
    {
        string Title { get; }

        int VariableIndex { get; }

        VariableType PinType { get; }

        int ParameterId { get; }

        string Description { get; }

        string ParametersFileSource { get; }

        string ParameterTypesFileSource { get; }

        VariableType RealVariableType { get; }

        IEnumerable<ParameterExtension> Extensions { get; }

        bool? UsedBitMask { get; }
        
        IOCalibrationType CalibrationType { get; }
    }
}
