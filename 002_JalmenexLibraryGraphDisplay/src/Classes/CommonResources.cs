/*
 * Bundles three image repositories for backgrounds, elements and rendered images into one
 * serializable object that the property grid view models take as shared resources. The references
 * are stored as given, null included, and are never replaced.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    [Serializable]
    public class CommonResources
    {
        private readonly ImagesRepository _backgroundImages;
        private readonly ImagesRepository _elementImages;
        private readonly ImagesRepository _renderedImages;

        public CommonResources(ImagesRepository background, ImagesRepository elements, ImagesRepository rendered)
        {
            _backgroundImages = background;
            _elementImages = elements;
            _renderedImages = rendered;
        }

        public ImagesRepository BackgroundImages => _backgroundImages;

        public ImagesRepository ElementImages => _elementImages;

        public ImagesRepository RenderedImages => _renderedImages;
    }
}
