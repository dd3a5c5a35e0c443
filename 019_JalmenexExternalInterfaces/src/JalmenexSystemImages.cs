/*
 * Three 32-pixel icons are read from embedded manifest resources on first access and cached in
 * static fields. Later reads return the same Bitmap instance. A resource that cannot be found
 * throws ArgumentException.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using Jalmenex.ExternalInterfaces.Properties;

namespace Jalmenex.ExternalInterfaces;

public class JalmenexSystemImages
{
    private static Bitmap _information;
    private static Bitmap _exclamation;
    private static Bitmap _error;

    public static Bitmap Exclamation => _exclamation ?? (_exclamation = GetBitmap("Exclamation_32.png"));
    public static Bitmap Information => _information ?? (_information = GetBitmap("Information_32.png"));
    public static Bitmap Error => _error ?? (_error = GetBitmap("Error_32.png"));

    private static Bitmap GetBitmap(string resourceName)
    {
        // The manifest name is the namespace plus the file name, e.g. "Error_32.png" becomes
        // "Jalmenex.ExternalInterfaces.Error_32.png".
        var fullResourceName = $"{nameof(Jalmenex)}.{nameof(ExternalInterfaces)}.{resourceName}";
        using Stream resFileStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(fullResourceName) ?? throw new ArgumentException(Resources.ImageResourceNotFound, resourceName);
        using Bitmap loaded = new(resFileStream);
        // Copying detaches the result from the stream, which GDI+ needs kept open for a
        // stream-created bitmap; the stream and the first bitmap can then be disposed.
        return new(loaded);
    }
}
