/*
 * Describes an ellipse shape, which can be a sector bounded by a begin angle and an end angle.
 */
using System;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;

namespace Jalmenex.LibraryGraphDisplay.DomainLayer;

[Serializable]
public class EllipseData : IEllipse
{
    public EllipseType Type { get; set; }

    public ushort SectorBeginAngle { get; set; }

    public ushort SectorEndAngle { get; set; }

    /// <summary>
    /// The angles only matter when this is true.
    /// </summary>
    public bool IsSector => Type == EllipseType.Sector;
}
