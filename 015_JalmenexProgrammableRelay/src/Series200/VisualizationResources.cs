/*
 * Holds two resource file names and opens embedded resources from the executing assembly.
 */
using System.IO;
using Jalmenex.General;

namespace Jalmenex.ProgrammableRelay.Series200
{
    public class VisualizationResources
    {
        public string VisualObjectsResourceFileName { get; }

        public string ButtonEventsResourceFileName { get; }

        public VisualizationResources(string visualObjectsResourceFileName, string buttonEventsResourceFileName)
        {
            VisualObjectsResourceFileName = visualObjectsResourceFileName;
            ButtonEventsResourceFileName = buttonEventsResourceFileName;
        }

        public Stream GetResource(string resourceName)
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // Manifest names are prefixed with the assembly's simple name, so resource X in
            // assembly A is looked up as A.X; a missing resource throws FileNotFoundException
            // instead of returning null.
            var fullName = assembly.GetName().Name + "."+ resourceName;
            return assembly.GetManifestResourceStream(fullName) ?? throw new FileNotFoundException(resourceName);
        }
    }
}
