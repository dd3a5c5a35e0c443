/*
 * Chooses between the default loading image and a user-supplied one, each labeled with a
 * localizable description key.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums
{
    public enum LoadingImageType
    {
        [LocalizableDescription("DefaultLoadingImage")]
        DefaultImage,

        [LocalizableDescription("UserLoadingImage")]
        UserImage
    }
}
