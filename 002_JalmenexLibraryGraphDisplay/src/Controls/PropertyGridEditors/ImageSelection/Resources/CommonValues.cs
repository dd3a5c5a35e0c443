/*
 * Fixed image preview size: 125 wide by 75 high.
 */
namespace Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ImageSelection.Resources
{
    public static class CommonValues
    {
        public const int ImagePreviewWidth = 125;

        public const int ImagePreviewHeight = 75;
    }
}
