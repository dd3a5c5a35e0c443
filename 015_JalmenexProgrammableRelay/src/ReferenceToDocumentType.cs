namespace Jalmenex.ProgrammableRelay
{
    public enum ReferenceToDocumentType
    {
        OwnerDocument = 0,

        ProgrammableRelay = OwnerDocument, LocalDocument = OwnerDocument, // names 013 uses

        OtherDocument = 1
    }
}
