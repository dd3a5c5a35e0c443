/*
 * Provides one shared ISelectableElement with an empty Title and a null property object, usable
 * where a selectable element is needed but none exists.
 */
using Jalmenex.General.Interfaces;

namespace Jalmenex.General
{
    public sealed class EmptySelectableElement : ISelectableElement
    {
        public static ISelectableElement Instance { get { return _instance; } }
        private static readonly ISelectableElement _instance = new EmptySelectableElement();

        /// <summary>
        /// Private, so Instance is the only object of this type.
        /// </summary>
        private EmptySelectableElement() { }

        #region ISelectableElement Members

        public string Title
        {
            get { return string.Empty; }
        }

        public object GetSelectableElementProperty()
        {
            return null;
        }

        #endregion
    }
}
