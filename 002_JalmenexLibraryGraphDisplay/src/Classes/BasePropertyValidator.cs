/*
 * Chains property validators: each link checks or rewrites the value passed by reference, then
 * hands the possibly changed value to the next link, so later validators see earlier adjustments.
 */
using System;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    [Serializable]
    public abstract class BasePropertyValidator : IPropertyValidator
    {
        private readonly BasePropertyValidator _next;

        protected BasePropertyValidator(BasePropertyValidator next)
        {
            _next = next;
        }

        #region Implementation of IPropertyValidator

        public void Validate(ref object value, IControlElement parent)
        {
            // A parent that is not a VisualElementModel arrives in CheckValue as null.
            CheckValue(ref value, parent as VisualElementModel);

            if (_next != null)
            {
                _next.Validate(ref value, parent);
            }
        }

        #endregion

        protected abstract void CheckValue(ref object newValue, VisualElementModel parent);
    }

}
