using System;
using System.Drawing;
using Jalmenex.LibraryGraphDisplay.ControlsProperties;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Models;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Events;
using Jalmenex.LibraryGraphDisplay.Editors;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Models
{
    /// <summary>
    /// Represents a visual control model together with its image.
    /// </summary>
    public sealed class ImageControlModel : ControlModel
    {
        /// <summary>
        /// Gets the control model.
        /// </summary>
        public VisualControlModel Model { get; }

        /// <summary>
        /// Gets the control image.
        /// </summary>
        public Bitmap Image { get; }

        /// <summary>
        /// Gets the control identifier.
        /// </summary>
        public Guid ControlId { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageControlModel" /> class.
        /// </summary>
        /// <param name="model">The control model.</param>
        /// <param name="image">The control image.</param>
        /// <param name="controlId">The control identifier.</param>
        public ImageControlModel(VisualControlModel model, Bitmap image, Guid controlId)
            : base(model.Type, model.Title, new PropertyCollection())
        {
            // The base class gets an empty property collection. The properties of the wrapped
            // model are reachable only through Model.
            Model = model;
            Image = image;
            ControlId = controlId;
        }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        /// <returns>The newly created copy.</returns>
        public override object Clone()
        {
            // ReSharper disable once RedundantNameQualifier
            return new ImageControlModel(Model.Clone() as VisualControlModel, Image.Clone() as System.Drawing.Bitmap, ControlId);
        }
    }
}
