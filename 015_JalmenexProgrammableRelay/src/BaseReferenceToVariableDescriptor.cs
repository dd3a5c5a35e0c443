/*
 * Abstract base for a reference to a variable. Its document kind, internal or external, is fixed
 * at construction, and its ReferenceAction can be changed only by subclasses. Subclasses supply
 * the clearing, the path text used by ToString, and target matching. The virtual hooks default to
 * doing nothing, refusing type changes and allowing retain.
 */
using System;

namespace Jalmenex.ProgrammableRelay
{
    [Serializable()]
    public abstract class BaseReferenceToVariableDescriptor
    {
        #region Static & Constant Fields

        /// <summary>
        /// Set once; IsInternal and IsExternal each test it against a single enum value.
        /// </summary>
        private readonly ReferenceToDocumentType _referenceType;
        private ReferenceAction _referenceAction;

        #endregion

        #region Methods

        public abstract void ClearReference();

        public abstract string GetPath();

        public abstract bool EqualsTarget(object target);

        #endregion

        #region Properties

        public ReferenceAction ReferenceAction
        {
            get { return _referenceAction; }
            protected set { _referenceAction = value; }
        }

        #endregion

        #region Constructors

        protected BaseReferenceToVariableDescriptor(
            ReferenceToDocumentType referenceType,
            ReferenceAction referenceDirection)
        {
            _referenceType = referenceType;
            _referenceAction = referenceDirection;
        }

        #endregion

        #region Virtual Methods

        /// <summary>
        /// Может ли ссылка на переменную изменить тип переменной.
        /// </summary>
        /// <param name="newType">Новый тип переменной.</param>
        public virtual bool CanChangeVariableType(VariableType newType)
        {
            // Default refuses any type change; subclasses override to allow one.
            return false;
        }

        /// <summary>
        /// Внутренняя ссылка на переменную в текущем документе.
        /// </summary>
        public bool IsInternal()
        {
            return _referenceType == ReferenceToDocumentType.OwnerDocument;
        }

        /// <summary>
        /// Ссылка указывает на поле в другом ресурсе.
        /// </summary>
        public bool IsExternal()
        {
            return _referenceType == ReferenceToDocumentType.OtherDocument;
        }

        /// <summary>
        /// Empty here; subclasses can override both hooks to act on the given variable id.
        /// </summary>
        public virtual void OnRemovedFromVariable(Guid variableUniqueId)
        {
        }

        public virtual void OnAddedToVariable(Guid variableUniqueId)
        {
        }

        #endregion

        public override string ToString()
        {
            // The subclass's GetPath decides the text.
            return GetPath();
        }

        public virtual bool IsRetainSupported()
        {
            return true;
        }
    }
}
