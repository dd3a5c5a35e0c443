/*
 * Carries an image resource's raw bytes with its path, hash, width and height, tagged with
 * resource discriminator 1. Unlike ImageDataValueStoreModel, unset bytes and strings default to
 * empty rather than null.
 */
using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Serialization.StoreModels
{
    internal sealed class ImageStoreModel : BaseResourceStoreModel
    {
        public byte[] ImageBytes { get; init; } = Array.Empty<byte>();
        public string ImagePath { get; init; } = string.Empty;
        public string Hash { get; init; } = string.Empty;
        public int Width { get; init; }
        public int Height { get; init; }

        public override int Discriminator => 1;
    }
}
