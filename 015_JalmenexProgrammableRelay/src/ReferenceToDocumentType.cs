namespace Jalmenex.ProgrammableRelay
{
    public enum ReferenceToDocumentType
    {
        OwnerDocument = 0,

        ProgrammableRelay = OwnerDocument, LocalDocument = OwnerDocument, // names 013 uses

        OtherDocument = 1,

        // Names 016 (screens) uses.
        ControlElement = 2,

        Own = OwnerDocument
    }
}
