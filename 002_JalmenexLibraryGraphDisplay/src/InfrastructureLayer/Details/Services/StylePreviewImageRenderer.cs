/*
 * Renders a preview image of a visualization style. The style is converted to a view model and
 * laid out on a canvas by a panel builder. The canvas is placed in a borderless window so WPF lays
 * it out, then captured into a 320 by 240 bitmap. That WPF bitmap is encoded as PNG and decoded
 * back as a System.Drawing image for callers that use GDI+.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.ApplicationLayer.Interfaces;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Styles;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Converters;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Preview;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Styles;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Services
{
    internal sealed class StylePreviewImageRenderer : IStylePreviewImageRenderer
    {
        /// <summary>
        /// A WPF device-independent unit is 1/96 inch, so at this resolution one unit equals one
        /// pixel in the captured bitmap.
        /// </summary>
        private const double PixelsPerInch = 96;
        private readonly StyleViewModelConverter _styleViewModelConverter;

        public StylePreviewImageRenderer(
            IVisualizationRoot visualizationRoot,
            Jalmenex.LibraryGraphDisplay.DomainLayer.Styles.IControlDisplayDataProvider controlDisplayData,
            IDialogMessageService dialogMessageService)
        {
            // All three arguments are checked for null here, before the converter is built.
            _styleViewModelConverter = new StyleViewModelConverter(
                visualizationRoot ?? throw new ArgumentNullException(nameof(visualizationRoot)),
                controlDisplayData ?? throw new ArgumentNullException(nameof(controlDisplayData)),
                dialogMessageService ?? throw new ArgumentNullException(nameof(dialogMessageService)));
        }

        public System.Drawing.Image Render(VisualizationStyle style)
        {
            if (style == null)
            {
                throw new ArgumentNullException(nameof(style));
            }

            var renderTarget = RenderWithHiddenWindowHost(
                StylePreviewPanelBuilder.Build(_styleViewModelConverter.Convert(style)));

            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(renderTarget));
            using var stream = new MemoryStream();
            encoder.Save(stream);

            // A separate stream stays open because a GDI+ image decoded from a stream needs that
            // stream for its whole lifetime. The first stream is disposed when this method
            // returns.
            var copy = new MemoryStream(stream.ToArray());
            return System.Drawing.Image.FromStream(copy);
        }

        private static RenderTargetBitmap RenderWithHiddenWindowHost(Canvas root)
        {
            var host = new Window
            {
                WindowStyle = WindowStyle.None,
                ShowInTaskbar = false,
                ShowActivated = false,
                SizeToContent = SizeToContent.WidthAndHeight,
                Visibility = Visibility.Hidden,
                Content = root
            };

            host.Show();
            // Forces the measure and arrange pass before capture, so the canvas has its final size
            // and positions.
            root.UpdateLayout();

            try
            {
                // The size is fixed, so content past 320 by 240 pixels is clipped, and a smaller
                // panel leaves transparent area.
                var target = new RenderTargetBitmap(320, 240, PixelsPerInch, PixelsPerInch,
                    System.Windows.Media.PixelFormats.Pbgra32);
                target.Render(root);
                return target;
            }
            finally
            {
                // Closing in finally releases the window even if rendering throws. The captured
                // pixels stay in the returned bitmap.
                host.Close();
            }
        }
    }
}
