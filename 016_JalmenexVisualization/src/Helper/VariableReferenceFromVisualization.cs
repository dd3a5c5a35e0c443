/*
 * Records that a visualization object uses a program variable through one of its properties,
 * either a control element on a screen or a transition to a screen. Each reference keeps the
 * target's identifiers and the property name, which are serialized, while the live object is not.
 * Equality, hashing and IsValid rely only on the identifiers; ClearReference, CopyTo and the
 * element path need the live object. ClearReference resets the property to its default, CopyTo
 * writes a new variable descriptor into it, and IsValid searches the facade's current screens for
 * the target.
 */
using System;
using System.Linq;
using System.Reflection;
using Nevron.Diagram;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.ProgrammableRelay;
using IVariableDescriptorContainer = Jalmenex.ProgrammableRelay.IVariableDescriptorContainer;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Presenters;

namespace Jalmenex.Visualization.Helper
{
    [Serializable]
    public abstract class BaseVariableRefFromVisualization : BaseReferenceToVariableDescriptor
    {
        /// <summary>
        /// Reports whether the referenced target still exists in the given facade's tree.
        /// </summary>
        public abstract bool IsValid(IVisualizationFacade visualFacade);

        protected BaseVariableRefFromVisualization(ReferenceToDocumentType referenceType, ReferenceAction referenceDirection)
            : base(referenceType, referenceDirection)
        {
        }
    }

    [Serializable]
    internal sealed class VariableReferenceFromControlElement : BaseVariableRefFromVisualization, ICopyVariableReferenceTo
    {
        /// <summary>
        /// Not serialized, so only the instance built by the constructor holds the element; a
        /// deserialized copy keeps just the identifiers below.
        /// </summary>
        [NonSerialized]
        private readonly ControlElement _element;
        private readonly string _propertyName;
        private readonly Guid _elementUniqueId;
        private readonly Guid _documentId;
        /// <summary>
        /// Captured at construction, so GetPath shows the title the element had at that moment.
        /// </summary>
        private readonly string _titleElement;

        public VariableReferenceFromControlElement(ControlElement element, string propertyName, ReferenceToDocumentType referenceType, ReferenceAction referenceDirection)
            : base(referenceType, referenceDirection)
        {
            _elementUniqueId = element.UniqueId;
            _documentId = element.Drawing.UniqueId;
            _element = element;
            _titleElement = element.Title;
            _propertyName = propertyName;
        }

        public override bool Equals(object? obj)
        {
            return obj is VariableReferenceFromControlElement element && Equals(element);
        }

        /// <summary>
        /// Equal when both name the same element in the same drawing through the same property
        /// name, compared ordinally; the title is not compared.
        /// </summary>
        private bool Equals(VariableReferenceFromControlElement other)
        {
            return _elementUniqueId.Equals(other._elementUniqueId)
                   && _documentId.Equals(other._documentId)
                   && string.Equals(_propertyName, other._propertyName);
        }

        public override int GetHashCode()
        {
            // Combines the three fields that Equals compares, using the multiplier 397, and lets
            // the arithmetic wrap instead of overflowing.
            unchecked
            {
                int hashCode = _elementUniqueId.GetHashCode();
                hashCode = (hashCode * 397) ^ _documentId.GetHashCode();
                hashCode = (hashCode * 397) ^ (_propertyName != null ? _propertyName.GetHashCode() : 0);

                return hashCode;
            }
        }

        public static bool operator ==(VariableReferenceFromControlElement left, VariableReferenceFromControlElement right)
        {
            // Static object.Equals handles null operands and otherwise calls the override above.
            return Equals(left, right);
        }

        public static bool operator !=(VariableReferenceFromControlElement left, VariableReferenceFromControlElement right)
        {
            return !Equals(left, right);
        }

        public override void ClearReference()
        {
            NDrawingDocument doc = _element.Drawing;
            var propElement = _element.GetProperty(_propertyName);

            // The property is set to its default value, and the drawing is marked modified only
            // when SetValue reports true.
            if (propElement.SetValue(propElement.DefaultValue, true))
                doc.IsModified = true;
        }

        public override string GetPath()
        {
            var screenTitle = ((ScreenDrawingDocument)_element.Drawing).ScreenDevice.Title;
            // Builds text of the form String82 "screen title" -> String84 "element title", reading
            // the screen title live from the drawing's screen device.
            return $@"{Properties.Resources.String82} ""{screenTitle}"" -> {Properties.Resources.String84} ""{_titleElement}""";
        }

        public override bool EqualsTarget(object target)
        {
            // Matches by element identifier alone, unlike Equals, which also checks the document
            // and the property.
            return target is ControlElement element && _elementUniqueId == element.UniqueId;
        }

        public void CopyTo(IVariableDescriptor variableDescriptor)
        {
            // The element must implement IVariableDescriptorContainer; otherwise
            // InvalidOperationException is thrown.
            IVariableDescriptorContainer element = _element as IVariableDescriptorContainer ?? throw new System.InvalidOperationException();
            element.SetVariableDescriptor(_propertyName, variableDescriptor);
        }

        public override bool IsValid(IVisualizationFacade visualFacade)
        {
            // Collects the document of every screen view model in the facade's tree and finds the
            // one with the stored document identifier. It must be a screen document that still
            // contains a control element with the stored element identifier.
            var documents = visualFacade.GetTreeNodeDescriptions().GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().Select(item => item.GetDocument());
            var document = documents
                .FirstOrDefault(item => item!.UniqueId == _documentId) as IScreenDocument;

            return (document != null) && document.GetControlElements().Any(item => item.UniqueId == _elementUniqueId);
        }
    }

    [Serializable]
    internal sealed class VariableReferenceFromTransition : BaseVariableRefFromVisualization, ICopyVariableReferenceTo
    {
        /// <summary>
        /// Like the control element field, held only by the constructed instance and left out of
        /// serialized data.
        /// </summary>
        [NonSerialized]
        private readonly TransitionToScreen _transition;
        private readonly string _propertyName;
        private readonly Guid _transitionId;

        public VariableReferenceFromTransition(TransitionToScreen transition, string propertyName, ReferenceToDocumentType referenceType, ReferenceAction referenceDirection)
            : base(referenceType, referenceDirection)
        {
            _transitionId = transition.UniqueId;
            _transition = transition;
            _propertyName = propertyName;
        }

        public override void ClearReference()
        {
            // The property is looked up by name through reflection on the transition's runtime
            // type; an unknown name leaves everything unchanged.
            PropertyInfo pi = _transition.GetType().GetProperty(_propertyName);

            if (pi == null)
                return;

            //Для какого объекта есть такое свойство
            if (pi.GetValue(_transition, null) is BasePropertyElement propElement)
            {
                // Only a property whose value is a BasePropertyElement is reset to its default.
                propElement.SetValue(propElement.DefaultValue, true);
            }
        }

        public override string GetPath()
        {
            var screen = (ScreenBaseShape)_transition.ParentListTransitions.Owner;
            // The owner of the transition's parent list is cast to ScreenBaseShape to reach the
            // screen title, and the transition itself is formatted through ToString.
            return $@"{Properties.Resources.String82} ""{screen.ScreenProperty.Screen.Title}"" -> {Properties.Resources.TransitionToScreen} ""{_transition}""";
        }

        public override bool EqualsTarget(object target)
        {
            return target is TransitionToScreen screen && _transitionId == screen.UniqueId;
        }

        public void CopyTo(IVariableDescriptor variableDescriptor)
        {
            TransitionToScreen element = _transition;
            if (element == null)
                throw new System.InvalidOperationException();

            element.SetVariableDescriptor(_propertyName, variableDescriptor);
        }

        public override bool Equals(object? obj)
        {
            // Equal when the transition identifier and the ordinally compared property name both
            // match.
            return obj is VariableReferenceFromTransition other && Equals(other._transitionId, _transitionId)
                   && string.Equals(other._propertyName, _propertyName, StringComparison.Ordinal);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                int hashCode = _transitionId.GetHashCode();
                hashCode = (hashCode * 397) ^ (_propertyName != null ? _propertyName.GetHashCode() : 0);

                return hashCode;
            }
        }

        public static bool operator ==(VariableReferenceFromTransition left, VariableReferenceFromTransition right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(VariableReferenceFromTransition left, VariableReferenceFromTransition right)
        {
            return !Equals(left, right);
        }

        public override bool IsValid(IVisualizationFacade visualFacade)
        {
            return FindTransition(visualFacade) != null; ;
        }

        private TransitionToScreen FindTransition(IVisualizationFacade visualFacade)
        {
            // Searches the transitions of every screen view model and returns the first with the
            // stored identifier, or null when none matches.
            return visualFacade.GetTreeNodeDescriptions().GetAllTreeNodeDescriptions().OfType<ScreenViewModel>().SelectMany(item => item.GetScreenTransitions()).FirstOrDefault(item => item!.UniqueId == _transitionId)!;
        }
    }
}
