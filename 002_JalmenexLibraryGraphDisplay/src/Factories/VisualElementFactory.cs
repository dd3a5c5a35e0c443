/*
 * Builds a control model for a library element from serialized settings: the display type selects
 * a slot or graphic model, and the element's type name, resolved title and property factories are
 * passed to its constructor.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using Jalmenex.LibraryGraphDisplay.Editors.Slot;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Properties;
using System.Resources;

namespace Jalmenex.LibraryGraphDisplay.Factories
{
    [Serializable]
    public sealed class VisualElementFactory
    {
        public List<PropertyElementFactory> FactoryProperties { set; get; }
        public string TypeNameElement { set; get; }
        public string GroupNameElement { set; get; }
        public string LibraryElementTitle { get; set; }
        public string LibraryControlImageName { get; set; }
        public string TypeGroup { get; set; }
        /// <summary>
        /// Тултип
        /// </summary>
        public string LibraryElementDescription { get; set; }

        public ControlModel CreateElement(DisplayTypes displayType) {
            // The title is looked up in the resource table only when AddToLibrary is true, and a
            // missing resource throws instead of yielding null; otherwise the title is empty.
            string title = AddToLibrary
                ? Resources.ResourceManager.GetString(LibraryElementTitle.RemoveHiddenSymbols()) ?? throw new ArgumentNullException(nameof(LibraryElementTitle))
                : string.Empty;
            // Only the Slot model also receives TypeGroup, and any other display type throws.
            return displayType switch
            {
                DisplayTypes.Slot => new SlotControlModel(TypeNameElement, 
                    title, 
                    TypeGroup, FactoryProperties),
                DisplayTypes.Graphic => new VisualControlModel(TypeNameElement, 
                    title,
                    FactoryProperties),
                _ => throw new ArgumentException(Resources.ErrorScreenConfigurationNotSupported)
            };
        }
        /// <summary>
        /// Defaults to true, so CreateElement needs a resolvable LibraryElementTitle unless this is
        /// set to false.
        /// </summary>
        public bool AddToLibrary { get; set; } = true;
    }
}
