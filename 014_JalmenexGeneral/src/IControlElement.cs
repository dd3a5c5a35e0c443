/*
 * Defines a control element that lists its properties and checks values through a given validator.
 */
using System.Collections.Generic;
using Jalmenex.General.Interfaces;

namespace Jalmenex.General
{
    public interface IControlElement : IVisualizationItem, ISelectableElement
    {
        IEnumerable<IElementProperty> GetElementProperties();
        /// <summary>
        /// By ref, so the check can replace the value.
        /// </summary>
        void VerifyValue(ref object value, IPropertyValidator validator);
    }
}
