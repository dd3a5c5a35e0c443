/*
 * Defines the immutable messages that pass through the CommandProcessor library between this
 * module and its host. It has data types for variables and resource files, criteria for choosing
 * variables, commands (derived from Command) with result types of matching names (derived from
 * CommandResult), and events (derived from Event) about variables, device parameters, building and
 * simulation. Each class copies its primary-constructor parameters into get-only properties, so a
 * message's properties cannot be reassigned after it is created. No class checks its arguments, so
 * nulls and empty values pass through unchanged.
 */
using System.Drawing;
using CommandProcessor;

namespace ProgramRelayFbd.Messages
{
    /// <summary>
    /// Variable types as the logic program names them.
    /// </summary>
    public enum VariableType
    {
        /// <summary>
        /// The members take the implicit values 0 to 4 in declaration order, so inserting or
        /// reordering members changes the number of every member after that point.
        /// </summary>
        Logic,
        Word,
        Dword,
        Float,
        Constant
    }

    /// <summary>
    /// A variable of the logic program.
    /// </summary>
    public sealed class VariableData(Guid uniqueId, string nameVariable, bool isEmpty, VariableType type)
    {
        /// <summary>
        /// Each property is set once from the constructor, and a null or empty name is accepted as
        /// given.
        /// </summary>
        public Guid UniqueId { get; } = uniqueId;
        public string NameVariable { get; } = nameVariable;
        public bool IsEmpty { get; } = isEmpty;
        public VariableType Type { get; } = type;
    }

    /// <summary>
    /// A file that the build writes to the device beside the program.
    /// </summary>
    public sealed class AdditionalResourceFile(uint address, byte[] data, string name)
    {
        public uint Address { get; } = address;
        /// <summary>
        /// Data holds the caller's array reference, not a copy, so later writes to that array show
        /// through this property.
        /// </summary>
        public byte[] Data { get; } = data;
        public string Name { get; } = name;
    }
}

namespace ProgramRelayFbd.Messages.Criteria
{
    /// <summary>
    /// A condition the variables offered for selection must meet.
    /// </summary>
    public abstract class BaseCriteria
    {
    }

    /// <summary>
    /// BaseCriteria declares no members, so a consumer has to test for this subtype before it can
    /// read VariableType.
    /// </summary>
    public sealed class VariableTypeCriteria(VariableType variableType) : BaseCriteria
    {
        public VariableType VariableType { get; } = variableType;
    }
}

namespace ProgramRelayFbd.Messages.Commands
{
    /// <summary>
    /// Lets the user pick one variable that meets all the criteria; Current is preselected.
    /// </summary>
    public sealed class SelectVariableCommand(Guid current, IList<Criteria.BaseCriteria> criteria) : Command
    {
        public Guid Current { get; } = current;
        /// <summary>
        /// The list object passed in is kept, not copied, so adding criteria to it after the
        /// command is sent changes what the command carries.
        /// </summary>
        public IList<Criteria.BaseCriteria> Criteria { get; } = criteria;
    }

    /// <summary>
    /// Has the same shape as SelectVariableCommand, but its answer, SelectVariablesResult, carries
    /// a sequence of variables instead of one.
    /// </summary>
    public sealed class SelectVariablesCommand(Guid current, IList<Criteria.BaseCriteria> criteria) : Command
    {
        public Guid Current { get; } = current;
        public IList<Criteria.BaseCriteria> Criteria { get; } = criteria;
    }

    /// <summary>
    /// Asks for the VariableData of one id; GetVariableDescriptorResult carries the answer.
    /// </summary>
    public sealed class GetVariableDescriptorCommand(Guid variableUniqueId) : Command
    {
        public Guid VariableUniqueId { get; } = variableUniqueId;
    }

    /// <summary>
    /// Opens a screen editor (a WPF element) in a document tab of the host.
    /// </summary>
    public sealed class ShowScreenEditorCommand(object editor, Guid documentUniqueId, Guid treeNodeUniqueId, float scaleValue) : Command
    {
        /// <summary>
        /// Editor is typed as object, so the receiver must cast it to the element type it expects.
        /// </summary>
        public object Editor { get; } = editor;
        public Guid DocumentUniqueId { get; } = documentUniqueId;
        public Guid TreeNodeUniqueId { get; } = treeNodeUniqueId;
        public float ScaleValue { get; } = scaleValue;
    }

    /// <summary>
    /// Asks the host for the object that drag-and-drop data carries.
    /// </summary>
    public sealed class GetRealObjectFromDropDataCommand(object data) : Command
    {
        public object Data { get; } = data;
    }

    public sealed class DisplayWarningCommand : Command
    {
        /// <summary>
        /// The constructor is private, so FromException is the only way to create this command.
        /// </summary>
        private DisplayWarningCommand(Exception exception)
        {
            Exception = exception;
        }

        /// <summary>
        /// The exception is stored as given; a null argument is not rejected.
        /// </summary>
        public static DisplayWarningCommand FromException(Exception exception) => new DisplayWarningCommand(exception);

        public Exception Exception { get; }
    }

    /// <summary>
    /// Carries no data; the message type alone is the request.
    /// </summary>
    public sealed class BuildProjectCommand : Command
    {
    }
}

namespace ProgramRelayFbd.Messages.Commands.Simulator
{
    public sealed class UpdateSimulationVariableCommand(Guid variableUniqueId, string value) : Command
    {
        public Guid VariableUniqueId { get; } = variableUniqueId;
        /// <summary>
        /// The new value is sent as text, so converting it to the variable's type is left to the
        /// receiver.
        /// </summary>
        public string Value { get; } = value;
    }

    /// <summary>
    /// Adds a button to the simulator toolbar; position -1 appends it.
    /// </summary>
    public sealed class AddSimulationToolbarButtonCommand(string description, Image image, Guid uniqueId, int position) : Command
    {
        public string Description { get; } = description;
        public Image Image { get; } = image;
        public Guid UniqueId { get; } = uniqueId;
        public int Position { get; } = position;
    }

    public sealed class RemoveSimulationToolbarButtonCommand(Guid uniqueId) : Command
    {
        /// <summary>
        /// Carries only the button id, with no position, description or image.
        /// </summary>
        public Guid UniqueId { get; } = uniqueId;
    }
}

namespace ProgramRelayFbd.Messages.CommandResults
{
    public sealed class SelectVariableResult(VariableData selectedVariable) : CommandResult
    {
        public VariableData SelectedVariable { get; } = selectedVariable;
    }

    public sealed class SelectVariablesResult(IEnumerable<VariableData> selectedVariables) : CommandResult
    {
        /// <summary>
        /// The sequence is stored as given; if it is a deferred query, each enumeration runs it
        /// again.
        /// </summary>
        public IEnumerable<VariableData> SelectedVariables { get; } = selectedVariables;
    }

    public sealed class GetVariableDescriptorResult(VariableData variableDescriptor) : CommandResult
    {
        public VariableData VariableDescriptor { get; } = variableDescriptor;
    }

    public sealed class GetRealObjectFromDropDataResult(object realObject) : CommandResult
    {
        /// <summary>
        /// Typed as object, so the receiver must cast it, just as with
        /// GetRealObjectFromDropDataCommand.Data.
        /// </summary>
        public object RealObject { get; } = realObject;
    }
}

namespace ProgramRelayFbd.Messages.Events
{
    /// <summary>
    /// A variable was deleted from the program; its link to the target is gone.
    /// </summary>
    public sealed class VariableReferenceRemoved(Guid variableUniqueId, Guid targetUniqueId) : Event
    {
        /// <summary>
        /// Has the same two ids as ImpossibilityOfVariableLinkingEvent; only the event type tells
        /// the two cases apart.
        /// </summary>
        public Guid VariableUniqueId { get; } = variableUniqueId;
        public Guid TargetUniqueId { get; } = targetUniqueId;
    }

    public sealed class VariableNameChangedEvent(Guid variableUniqueId, string name) : Event
    {
        public Guid VariableUniqueId { get; } = variableUniqueId;
        public string Name { get; } = name;
    }

    /// <summary>
    /// The program could not link the variable to the target.
    /// </summary>
    public sealed class ImpossibilityOfVariableLinkingEvent(Guid variableUniqueId, Guid targetUniqueId) : Event
    {
        public Guid VariableUniqueId { get; } = variableUniqueId;
        public Guid TargetUniqueId { get; } = targetUniqueId;
    }

    /// <summary>
    /// A device parameter is to be written to the relay; with WritingChecking the write is read back.
    /// </summary>
    public sealed class JalmenexParameterIsReadyToWriteEvent(ushort hashCode, string typeParameter, bool hasIndex, int index, string value,
                                                             bool writingChecking, string failureMessage) : Event
    {
        /// <summary>
        /// This is a ushort property, separate from the inherited object.GetHashCode() method,
        /// which it neither overrides nor calls.
        /// </summary>
        public ushort HashCode { get; } = hashCode;
        public string TypeParameter { get; } = typeParameter;
        public bool HasIndex { get; } = hasIndex;
        /// <summary>
        /// Index is stored next to HasIndex, but nothing here ties them together, so Index holds a
        /// value even when HasIndex is false.
        /// </summary>
        public int Index { get; } = index;
        public string Value { get; } = value;
        public bool WritingChecking { get; } = writingChecking;
        public string FailureMessage { get; } = failureMessage;
    }

    /// <summary>
    /// A device parameter is to be read and compared with ComparisonValues.
    /// </summary>
    public sealed class JalmenexParameterIsReadyToCheckValueEvent(ushort hashCode, string typeParameter, bool hasIndex, int index,
                                                                  IEnumerable<string> comparisonValues, string failureMessage) : Event
    {
        public ushort HashCode { get; } = hashCode;
        public string TypeParameter { get; } = typeParameter;
        public bool HasIndex { get; } = hasIndex;
        public int Index { get; } = index;
        /// <summary>
        /// The expected values arrive as strings, so comparing them with the value read from the
        /// device depends on a matching text format.
        /// </summary>
        public IEnumerable<string> ComparisonValues { get; } = comparisonValues;
        public string FailureMessage { get; } = failureMessage;
    }
}

namespace ProgramRelayFbd.Messages.Events.ProjectBuilding
{
    public sealed class BuildProcessCompletedEvent(byte[] projectData) : Event
    {
        public byte[] ProjectData { get; } = projectData;
    }

    /// <summary>
    /// Adds ResourceFiles next to ProjectData; BuildProcessCompletedEvent carries only the project
    /// bytes, and both event types exist side by side.
    /// </summary>
    public sealed class BuildProcessCompletedVer2Event(byte[] projectData, IEnumerable<AdditionalResourceFile> resourceFiles) : Event
    {
        public byte[] ProjectData { get; } = projectData;
        public IEnumerable<AdditionalResourceFile> ResourceFiles { get; } = resourceFiles;
    }

    public sealed class BuildProcessFailedEvent(string errorMessage) : Event
    {
        public string ErrorMessage { get; } = errorMessage;
    }
}

namespace ProgramRelayFbd.Messages.Events.DeviceSettings
{
    public sealed class DeviceInstanceNumberChangedEvent(Guid deviceInstanceUId) : Event
    {
        public Guid DeviceInstanceUId { get; } = deviceInstanceUId;
    }
}

namespace ProgramRelayFbd.Messages.Events.Simulator
{
    public enum SimulationMode
    {
        /// <summary>
        /// The four modes take the implicit values 0 to 3 in this order.
        /// </summary>
        Started,
        Stopping,
        Ended,
        Reset
    }

    /// <summary>
    /// The simulator opened; its window owns the simulation views.
    /// </summary>
    public sealed class SimulationModeStartedEvent(nint ownerFormHandle) : Event
    {
        /// <summary>
        /// nint is pointer-sized, so the window handle keeps its full width in both 32-bit and
        /// 64-bit processes.
        /// </summary>
        public nint OwnerFormHandle { get; } = ownerFormHandle;
    }

    public sealed class SimulationModeChangedEvent(SimulationMode mode) : Event
    {
        public SimulationMode Mode { get; } = mode;
    }

    public sealed class StepWasRunEvent : Event
    {
    }

    /// <summary>
    /// Is not an Event itself; VariableValueChangedEvent carries a batch of these, and Value is an
    /// untyped object that the receiver must cast.
    /// </summary>
    public sealed class VariableValue(Guid variableUniqueId, object value)
    {
        public Guid VariableUniqueId { get; } = variableUniqueId;
        public object Value { get; } = value;
    }

    public sealed class VariableValueChangedEvent(IEnumerable<VariableValue> values) : Event
    {
        /// <summary>
        /// The sequence is stored as given, not copied.
        /// </summary>
        public IEnumerable<VariableValue> Values { get; } = values;
    }
}
