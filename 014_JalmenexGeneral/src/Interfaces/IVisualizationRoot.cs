/*
 * Declares a contract that exposes the screens of a visualization root.
 */
namespace Jalmenex.General.Interfaces {
    using System.Collections.Generic;

    public interface IVisualizationRoot {
        IEnumerable<IScreen> GetScreens();
    }
}
