/*
 * Variable reference that also records the name of the property it comes from; the document kind
 * and action pass to the base unchanged.
 */
namespace Jalmenex.ProgrammableRelay
{
    public abstract class BaseVariableReferenceFromProperty : BaseReferenceToVariableDescriptor
    {
        public string PropertyName { get; }

        protected BaseVariableReferenceFromProperty(
            string propertyName, ReferenceToDocumentType referenceType, ReferenceAction referenceDirection)
            : base(referenceType, referenceDirection)
        {
            this.PropertyName = propertyName;
        }
    }
}
