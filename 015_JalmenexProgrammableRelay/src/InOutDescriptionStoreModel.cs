/*
 * Flat, init-only copy of a snapshot that holds only plain data and extension file references,
 * built by From. Extensions, ParameterLocation and the identificator are left out of it.
 */
namespace Jalmenex.ProgrammableRelay
{
    public sealed class InOutDescriptionStoreModel
    {
        public string Title { get; init; }
        public int VariableIndex { get; init; }
        public VariableType AnalogPinType { get; init; }
        public string Description { get; init; }
        public string ModuleName { get; init; }
        public string Company { get; init; }
        public int ParameterId { get; init; }
        public string ParameterFileSource { get; init; }
        public string ParameterTypesFileSource { get; init; }
        public string GroupName { get; init; }
        public VariableType RealVariableType { get; init; }
        /// <summary>
        /// This is the same array instance as the snapshot's, not a copy, and it may be null.
        /// </summary>
        public string[] ExtensionReferences { get; init; }
        public string ContainerName { get; init; }
        public IOCalibrationType CalibrationType { get; init; }

        /// <summary>
        /// RealVariableType and Description keep the snapshot's raw values, so None and resource
        /// keys are stored as is.
        /// </summary>
        public static InOutDescriptionStoreModel From(InOutDescriptionSnapshot snapshot)
        {
            return new InOutDescriptionStoreModel
            {
                Title = snapshot.Title,
                VariableIndex = snapshot.VariableIndex,
                AnalogPinType = snapshot.AnalogPinType,
                Description = snapshot.Description,
                ModuleName = snapshot.ModuleName,
                Company = snapshot.Company,
                ParameterId = snapshot.ParameterId,
                ParameterFileSource = snapshot.ParameterFileSource,
                ParameterTypesFileSource = snapshot.ParameterTypesFileSource,
                GroupName = snapshot.GroupName,
                RealVariableType = snapshot.RealVariableType,
                ExtensionReferences = snapshot.ExtensionReferences,
                ContainerName = snapshot.ContainerName,
                CalibrationType = snapshot.CalibrationType
            };
        }
    }
}
