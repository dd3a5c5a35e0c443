using System;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay
{
    /// <summary>
    /// A link of a chain of property validators: each checks (and may correct) the value, then
    /// hands it to the next.
    /// </summary>
    [Serializable]
    public abstract class BasePropertyValidator : IPropertyValidator
    {
        private readonly BasePropertyValidator _next;

        protected BasePropertyValidator(BasePropertyValidator next)
        {
            _next = next;
        }

        public void Validate(ref object value, IControl parent)
        {
            CheckValue(ref value, parent);
            _next?.Validate(ref value, parent);
        }

        protected abstract void CheckValue(ref object newValue, IControl parent);
    }
}
