/*
 * Holds a copy of an InOutDescription's raw field values. CreateSnapshot produces it, and the
 * InOutDescription constructor and InOutDescriptionStoreModel.From read it back. The properties
 * are get-only, and the two sequences are copied into new arrays, so later changes to the source
 * list do not reach the snapshot. The array elements, the parameter location and the identificator
 * are passed through as given.
 */
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General;
using Jalmenex.ProgrammableRelay.ContainersVer2;
using Jalmenex.ProgrammableRelay.ContainersVer2.InputOutputDescriptions;

namespace Jalmenex.ProgrammableRelay
{
    public sealed class InOutDescriptionSnapshot
    {
        public string Title { get; }
        public int VariableIndex { get; }
        /// <summary>
        /// Holds the template pin type, which InOutDescription keeps in _typeAnaloguePin and
        /// exposes as PinType.
        /// </summary>
        public VariableType AnalogPinType { get; }
        public string Description { get; }
        public string ModuleName { get; }
        public string Company { get; }
        public int ParameterId { get; }
        public string ParameterFileSource { get; }
        public string ParameterTypesFileSource { get; }
        public string GroupName { get; }
        /// <summary>
        /// Holds the raw value: None when no real type was set, not the PinType fallback.
        /// </summary>
        public VariableType RealVariableType { get; }
        public string[] ExtensionReferences { get; }
        public ParameterExtension[] Extensions { get; }
        public string ContainerName {get;}
        public ParameterLocation ParameterLocation {get;}
        public InputOutputIdentificator Identificator {get;}
        public IOCalibrationType CalibrationType { get; }

        public InOutDescriptionSnapshot(string title, int variableIndex, VariableType analogPinType,
            string description, string moduleName, string company, 
            int parameterId, string parameterFileSource, string parameterTypesFileSource,
            string groupName, VariableType realVariableType,
            IEnumerable<string> extensionReferences,
            IEnumerable<ParameterExtension> extensions,
            string containerName,
            ParameterLocation parameterLocation,
            InputOutputIdentificator identificator,
            IOCalibrationType calibrationType)
        {
            Title = title;
            VariableIndex = variableIndex;
            AnalogPinType = analogPinType;
            Description = description;
            ModuleName = moduleName;
            Company = company;
            ParameterId = parameterId;
            ParameterFileSource = parameterFileSource;
            ParameterTypesFileSource = parameterTypesFileSource;
            GroupName = groupName;
            RealVariableType = realVariableType;
            // A null sequence stays null rather than becoming an empty array.
            ExtensionReferences = extensionReferences?.ToArray();
            Extensions = extensions?.ToArray();
            ContainerName = containerName;
            ParameterLocation = parameterLocation;
            Identificator = identificator;
            CalibrationType = calibrationType;
        }
    }
}
