/*
 * Describes a screen workspace: a settable title, a read-only width, height and background, the
 * control elements it holds, and one settable selected element.
 */
using System.Collections.Generic;
using Jalmenex.General;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Models;

namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    /// <summary>
    /// Interface that determines the screen.
    /// </summary>
    public interface IWorkSpace
    {
        string Title { get; set; }

        /// <summary>
        /// Screen width
        /// </summary>
        int Width { get; }

        /// <summary>
        /// Screen height
        /// </summary>
        int Height { get; }        

        IControlElement SelectedElement { get; set; }

        ScreenBackground Background { get; }
        
        /// <summary>
        /// Returns the control elements as a sequence, while visual controls are added and deleted
        /// through VisualElementModel objects.
        /// </summary>
        IEnumerable<IControlElement> GetControlElements();

        void AddVisualControl(VisualElementModel visualElementModel);

        void DeleteVisualControl(VisualElementModel visualElementModel);

        /// <summary>
        /// Hands the workspace a CommonResources instance.
        /// </summary>
        void InitResources(CommonResources resources);
    }
}
