namespace Jalmenex.ProgrammableRelay
{
    public enum ReferenceToDocumentType
    {
        OwnerDocument = 0,

        ProgrammableRelay = OwnerDocument, LocalDocument = OwnerDocument, // names 013 uses

        OtherDocument = 1,

        // Name 016 uses: a screen element's reference, which the element drops as an external one.
        ControlElement = OtherDocument,

        Own = OwnerDocument
    }
}
