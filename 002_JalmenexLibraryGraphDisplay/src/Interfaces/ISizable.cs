namespace Jalmenex.LibraryGraphDisplay.Interfaces
{
    /// <summary>
    /// Position is double while size is uint, so a width or height can never be negative.
    /// </summary>
    public interface ISizable
    {
        /// <summary>
        /// Gets or sets the x coordinate.
        /// </summary>
        /// <value>
        /// The x coordinate.
        /// </value>
        double CoordinateX { get; set; }

        /// <summary>
        /// Gets or sets the y coordinate.
        /// </summary>
        /// <value>
        /// The y coordinate.
        /// </value>
        double CoordinateY { get; set; }

        /// <summary>
        /// Gets or sets the height.
        /// </summary>
        /// <value>
        /// The height.
        /// </value>
        uint Height { get; set; }

        /// <summary>
        /// Gets or sets the width.
        /// </summary>
        /// <value>
        /// The width.
        /// </value>
        uint Width { get; set; }

        /// <summary>
        /// Gets the width of the screen.
        /// </summary>
        /// <value>
        /// The width of the screen.
        /// </value>
        uint ScreenWidth { get; }

        /// <summary>
        /// Gets the height of the screen.
        /// </summary>
        /// <value>
        /// The height of the screen.
        /// </value>
        uint ScreenHeight { get; }
    }
}
