/*
 * Declares a contract that turns a visualization root into a sequence of bytes.
 */
namespace Jalmenex.General.Interfaces {
    using System.Collections.Generic;

    public interface IVisualizationFormatAdapter {
        IEnumerable<byte> BuildVisualizationRoot(IVisualizationRoot root);
    }
}
