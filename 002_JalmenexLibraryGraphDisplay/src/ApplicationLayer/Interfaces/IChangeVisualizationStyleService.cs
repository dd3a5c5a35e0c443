/*
 * Changes either a style's parameters or a single control style; each call takes an expected
 * modification label and returns a Guid.
 */
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IChangeVisualizationStyleService
    {
        Guid ChangeStyleParameters(Guid expectedModificationLabel, StyleParameters parameters);

        Guid ChangeControlStyle(Guid expectedModificationLabel, ControlStyle controlStyle);
    }
}
