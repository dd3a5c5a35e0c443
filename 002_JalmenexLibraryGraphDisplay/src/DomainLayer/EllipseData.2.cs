/*
 * Mutable ellipse settings. IsSector is worked out from Type each time rather than stored.
 */
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
public class EllipseData : IEllipse
{
    public EllipseType Type { get; set; }

    /// <summary>
    /// The angles are kept even when Type is not Sector.
    /// </summary>
    public ushort SectorBeginAngle { get; set; }

    public ushort SectorEndAngle { get; set; }

    public bool IsSector => Type == EllipseType.Sector;
}
