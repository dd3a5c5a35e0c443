namespace Jalmenex.ProgrammableRelay
{
    public enum ReferenceAction
    {
        None = 0,

        Read = ReadOnly, Write = WriteOnly, Use = ReadOnly, Change = WriteOnly, // names 013 uses

        ReadOnly = 1,

        WriteOnly = 2,

        ReadWrite = 3,

        /// <summary>
        /// Flags of a reference that a control element holds (016): its variable may not be moved or deleted.
        /// </summary>
        PreventDisplacement = 4,

        PreventDeletion = 8,

        // Name 016 uses for a transition's reference.
        Writing = 16
    }
}
