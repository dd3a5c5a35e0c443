/*
 * Describes a selectable picture: its bitmap, name, resolution text and WPF stretch mode, plus a
 * Guid generated for each instance. A shared default entry uses the built-in control image and
 * default name, with Guid.Empty as its id; ToString returns Name.
 */
using System;
using System.Drawing;
using System.Windows.Media;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Models
{
    [Serializable]
    public class ImageInfo
    {
        #region Private Fields

        private static ImageInfo _defaultImageInfo;
        private Guid _id;

        #endregion

        #region Constructors

        public ImageInfo(Bitmap image, string name, string resolution, Stretch stretch)
        {
            Image = image;
            Name = name;
            Resolution = resolution;
            Stretch = stretch;
            _id = Guid.NewGuid();
        }

        #endregion

        #region Instance Properties

        public Bitmap Image { get; set; }

        public string Name { get; set; }

        public string Resolution { get; }

        public Stretch Stretch { get; set; }

        public Guid Id
        {
            get => _id;

            private set => _id = value;
        }

        #endregion
        #region Static Properties

        /// <summary>
        /// Built on first access and then reused, so every caller gets the same instance, which is
        /// recognizable by Id equal to Guid.Empty.
        /// </summary>
        public static ImageInfo GetDefaultImageInfo => _defaultImageInfo ?? (_defaultImageInfo = 
            new ImageInfo(Resources.ControlImage, Resources.DefaultImageName, String.Empty, Stretch.UniformToFill) { Id = Guid.Empty });

        #endregion
        #region Other Methods

        public override string ToString() => Name;

        #endregion
    }
}
