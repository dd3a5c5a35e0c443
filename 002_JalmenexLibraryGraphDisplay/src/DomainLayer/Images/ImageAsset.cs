/*
 * An image entity whose identity comes from a SHA-256 hash of its bytes. Both factories feed the
 * private constructor. FromBitmap re-encodes the Bitmap as BMP and hashes those bytes, while
 * FromByteArray decodes the given bytes only to read the size and then hashes them as supplied.
 * GetUniqueAttribute returns the hash, so two assets with identical bytes share the same attribute
 * whatever their ImagePath.
 */
using System.Drawing;
using System.IO;
using System.Security.Cryptography;
using Jalmenex.General;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer.Images;

public sealed class ImageAsset : Entity<string>
{
    internal static ImageAsset FromBitmap(string imagePath, Bitmap sourceImage)
    {
        ImageSize originalSize = new(sourceImage.Width, sourceImage.Height);

        using MemoryStream memoryStream = new MemoryStream();
        // The stored bytes and the hash come from this BMP encoding, not from whatever format the
        // source image was loaded from.
        sourceImage.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Bmp);
        byte[] generatedDataBytes = memoryStream.ToArray();
        string hash = CalculateHash(generatedDataBytes);

        return new ImageAsset(imagePath, originalSize, generatedDataBytes, hash);
    }

    internal static ImageAsset FromByteArray(string imagePath, byte[] dataBytes)
    {
        using var imageStream = new MemoryStream(dataBytes);
        // Constructing the Bitmap throws if the bytes are not a readable image, so no asset is
        // created from such data.
        using var generatedImage = new Bitmap(imageStream);
        ImageSize originalSize = new(generatedImage.Width, generatedImage.Height);

        string hash = CalculateHash(dataBytes);

        return new ImageAsset(imagePath, originalSize, dataBytes, hash);
    }

    private ImageAsset(string imagePath, ImageSize originalSize, byte[] dataBytes, string hash)
    {
        ImagePath = imagePath;
        OriginalSize = originalSize;
        DataBytes = dataBytes;
        Hash = hash;
    }

    private static string CalculateHash(byte[] dataBytes)
    {
        using SHA256 sha256 = SHA256.Create();
        // Turns the 32-byte digest into 64 uppercase hex characters, with the dashes removed.
        return BitConverter.ToString(sha256.ComputeHash(dataBytes)).Replace("-", string.Empty);
    }

    internal string ImagePath { get; }
    internal ImageSize OriginalSize { get; }
    /// <summary>
    /// In FromByteArray this is the caller's own array, stored as given.
    /// </summary>
    internal byte[] DataBytes { get; }
    internal string Hash { get; }

    protected override string GetUniqueAttribute()
    {
        return Hash;
    }
}
