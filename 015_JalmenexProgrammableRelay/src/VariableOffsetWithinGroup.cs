namespace Jalmenex.ProgrammableRelay
{
    /// <summary>
    /// Descibes offset of variable inside of memory group.
    /// </summary>
    public readonly struct VariableOffsetWithinGroup
    {
        /// <summary>
        /// Memory group name.
        /// </summary>
        public string GroupName { get; }

        /// <summary>
        /// Offset of variable inside of <see cref="GroupName"/>.
        /// </summary>
        public int Offset { get; }

        /// <summary>
        /// Initializes new instance of <see cref="VariableOffsetWithinGroup"/>.
        /// </summary>
        /// <param name="groupName">Variable group name.</param>
        /// <param name="offset">Offset of variable inside of <paramref name="groupName"/>.</param>
        public VariableOffsetWithinGroup(string groupName, int offset)
        {
            // Offset is stored as given; no range or sign check is done.
            GroupName = groupName;
            Offset = offset;
        }
    }
}
