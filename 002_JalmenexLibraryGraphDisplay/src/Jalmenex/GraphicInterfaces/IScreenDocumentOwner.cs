/*
 * Contract for a type that exposes its screen documents as a sequence.
 */
using Jalmenex.General;
using System.Collections.Generic;

namespace Jalmenex.GraphicInterfaces
{
    public interface IScreenDocumentOwner
    {
        IEnumerable<IScreenDocument> GetVisualEditorModels();
    }
}
