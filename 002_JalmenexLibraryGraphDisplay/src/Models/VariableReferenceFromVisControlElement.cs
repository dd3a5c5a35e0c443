using System;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Models.Properties;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    /// <summary>
    /// Describes a reference to a property belonging to a currently loaded document.
    /// </summary>
    internal class VariableReferenceFromVisControlElement : BaseReferenceToVariableDescriptor
    {
        #region Fields

        /// <summary>
        /// The id is kept separately because _element is not serialized; EqualsTarget relies only
        /// on this id.
        /// </summary>
        private readonly Guid _elementUniqueId;

        private readonly string _propertyName;

        [NonSerialized]
        private readonly IControlElement _element;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a variable referencing a property from an element on the current document.
        /// </summary>
        /// <param name="element">Element whose property will get referenced.</param>
        /// <param name="propertyName">Name of the property to be referenced.</param>
        /// <param name="referenceType">Type of the referenced document</param>
        public VariableReferenceFromVisControlElement(IControlElement element, string propertyName,
            ReferenceToDocumentType referenceType, ReferenceAction referenceAction)
            : base(referenceType, referenceAction)
        {
            _element = element;
            // element must not be null; it is dereferenced here.
            _elementUniqueId = element.UniqueId;
            _propertyName = propertyName;
        }

        #endregion Constructors

        #region Public methods

        public override void ClearReference()
        {
            var bpe = (_element as VisualElementModel)?.GetProperty(_propertyName);
            // Resets the property to its default; only elements that are VisualElementModel and
            // have the property are affected, others are left untouched.
            bpe?.SetValue(bpe.DefaultValue, true);
        }

        public override string GetPath()
        {
            // Uses the live element, so this fails when _element is absent, as after
            // deserialization.
            return Resources.VariableReferenceMessage + " " + _element.Name + " " + _propertyName;
        }

        public override bool EqualsTarget(object target)
        {
            var e = target as IControlElement;

            // Matches by unique id, so a clone of the element with a new id does not match.
            return e != null && _elementUniqueId == e.UniqueId;
        }

        public override void MoveTo(IVariableDescriptor variableDescriptor)
        {
            var container = _element as IVariableDescriptorContainer;
            // Moving requires the element to hold variable descriptors; other elements cannot be
            // retargeted.
            if (container == null) throw new InvalidOperationException();

            container.SetVariableDescriptor(_propertyName, variableDescriptor);
        }

        #endregion Public methods
    }
}
