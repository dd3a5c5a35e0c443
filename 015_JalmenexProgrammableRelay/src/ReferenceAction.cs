namespace Jalmenex.ProgrammableRelay
{
    public enum ReferenceAction
    {
        None = 0,

        Read = ReadOnly, Write = WriteOnly, Use = ReadOnly, Change = WriteOnly, // names 013 uses

        ReadOnly = 1,

        WriteOnly = 2,

        ReadWrite = 3
    }
}
