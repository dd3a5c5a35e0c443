using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;

/// <summary>
/// Draws the preview picture of a style that its export stores with the metadata.
/// </summary>
internal interface IStylePreviewImageRenderer
{
    System.Drawing.Image Render(VisualizationStyle style);
}
