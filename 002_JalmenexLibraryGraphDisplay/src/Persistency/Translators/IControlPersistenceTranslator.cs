/*
 * Converts a ControlModel to a PersistenceControl, with or without a screen name, and back; the
 * reverse direction needs a ScreenNamesMapper and the visualization root.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.Persistency.Translators
{
    internal interface IControlPersistenceTranslator
    {
        PersistenceControl ToPersistenceControl(ControlModel model);

        PersistenceControl ToPersistenceControl(ControlModel model, string screenName);

        ControlModel ToControlModel(PersistenceControl persistenceControl, ScreenNamesMapper screenNamesMapper, IVisualizationRoot visualizationRoot);
    }
}
