/*
 * Chooses between the built-in loading image and one supplied by the user, each with a localized
 * display name.
 */
using Jalmenex.LibraryGraphDisplay.Classes;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

public enum LoadingImageType
{
    [LocalizableDescription(nameof(LocalizationStrings.DefaultLoadingImage))]
    DefaultImage,
    [LocalizableDescription(nameof(LocalizationStrings.UserLoadingImage))]
    UserImage
}
