using System;
using System.Drawing;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Images;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Images;

namespace Jalmenex.Tests.LibraryGraphDisplayInfrastructure
{
    public class ImageRepositoryTests
    {
        [Fact]
        public void AnImageIsStoredOncePerHash()
        {
            var repository = new ImageRepository();
            using var bitmap = new Bitmap(2, 2);
            var image = ImageAsset.FromBitmap("a.bmp", bitmap);

            repository.StoreImage(image);

            Assert.Same(image, repository.LoadImageByHash(image.Hash));
            // The same bitmap gives the same hash, even under another file name. Storing a second
            // image with a hash already present throws.
            Assert.Throws<InvalidOperationException>(() => repository.StoreImage(ImageAsset.FromBitmap("b.bmp", bitmap)));
        }
    }
}
