using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Event generated on variable replacing.
    /// </summary>
    public class VariableReplacedEvent : DomainEvent
    {
        /// <summary>
        /// Variable being replaced.
        /// </summary>
        public IVariableDescriptor OldVariable { get; }

        /// <summary>
        /// New variable.
        /// </summary>
        public IVariableDescriptor NewVariable { get; }

        /// <summary>
        /// Initializes new instance of <see cref="VariableReplacedEvent"/>.
        /// </summary>
        /// <param name="oldVariable"><see cref="OldVariable"/>.</param>
        /// <param name="newVariable"><see cref="NewVariable"/>.</param>
        public VariableReplacedEvent(IVariableDescriptor oldVariable, IVariableDescriptor newVariable)
        {
            // The event only carries the two descriptors; nothing here checks them for null or for
            // being different.
            OldVariable = oldVariable;
            NewVariable = newVariable;
        }
    }
}
