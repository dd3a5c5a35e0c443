namespace Jalmenex.ProgrammableRelay
{
    public enum ReferenceAction
    {
        None = 0,

        ReadOnly = 1,

        WriteOnly = 2,

        ReadWrite = 3
    }
}
