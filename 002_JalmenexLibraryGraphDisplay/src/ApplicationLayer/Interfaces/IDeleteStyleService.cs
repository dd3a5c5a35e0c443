/*
 * Deletes a style by id within a visualization root, reporting the outcome as a bool.
 */
using Jalmenex.GraphicInterfaces;
using System;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces
{
    internal interface IDeleteStyleService
    {
        bool DeleteStyle(Guid styleId, IVisualizationRoot visualizationRoot);
    }
}
