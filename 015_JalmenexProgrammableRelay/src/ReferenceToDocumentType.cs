namespace Jalmenex.ProgrammableRelay
{
    public enum ReferenceToDocumentType
    {
        OwnerDocument = 0,

        OtherDocument = 1
    }
}
