using System;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters;

/// <summary>
/// The value of an image property in older projects: the picture was kept under the id of its
/// control; on load it is moved into the image repository and replaced by an ImageData.
/// </summary>
[Serializable]
public sealed class ImageControlData
{
    public Guid ControlId { get; set; }
}
