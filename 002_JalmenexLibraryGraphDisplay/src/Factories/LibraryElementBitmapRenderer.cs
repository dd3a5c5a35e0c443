/*
 * Renders a visual element model to a System.Drawing bitmap. Each method builds the model's view
 * model through ViewModelFactory and lays out its WPF view at the view model's Width and Height.
 * It renders that view into a RenderTargetBitmap while the view is hosted in a temporary
 * HwndSource, then converts the result to a GDI+ Bitmap through an in-memory PNG. Create draws
 * that image, fitted and centred, into caller-supplied icon and thumbnail images. RenderView
 * returns a new bitmap with the same fitting, and RenderControlView returns one stretched to the
 * full size. The methods share no state, and each repeats the whole pipeline on its own.
 */
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Serialization;
using Jalmenex.LibraryGraphDisplay.Editors.Graphic;
using System.Drawing;
using Color = System.Drawing.Color;
using Image = System.Drawing.Image;
using Rectangle = System.Drawing.Rectangle;
using RectangleF = System.Drawing.RectangleF;
using Size = System.Windows.Size;
using UserControl = System.Windows.Controls.UserControl;

namespace Jalmenex.LibraryGraphDisplay.Factories
{
    public static class LibraryElementBitmapRenderer
    {
        /// <summary>
        /// Writes into the two images the caller passes in and returns nothing. Either image may be
        /// null, and that target is then skipped.
        /// </summary>
        public static void Create(VisualElementModel model, Image iconImage, Image thumbnailImage)
        {
            // An unrecognised model type makes the factory throw ArgumentException here, before
            // any WPF object is touched.
            var visual = ViewModelFactory.CreateViewModel(model);

            var userControl = visual.View;
            userControl.DataContext = visual;
            userControl.BeginInit();
            // Width and Height are truncated to whole units. At the 96 DPI used below, one unit is
            // one pixel, so the rendered bitmap has the same pixel size as this layout.
            userControl.Measure(new Size((int)visual.Width, (int)visual.Height));
            userControl.Arrange(new Rect(userControl.DesiredSize));
            var bmp = new RenderTargetBitmap((int)visual.Width, (int)visual.Height, 96, 96, PixelFormats.Pbgra32);
            // Setting the view as RootVisual gives it a presentation source while EndInit and
            // Render run. The source is disposed as soon as rendering is done.
            using (var hwndSource = new HwndSource(new HwndSourceParameters()) { RootVisual = userControl })
            {
                userControl.EndInit();
                bmp.Render(userControl);
            }

            // Encoding to PNG and reading the result back with System.Drawing turns the WPF bitmap
            // into a GDI+ Bitmap and keeps its alpha. A Bitmap built from a stream needs that
            // stream to stay open for the Bitmap's lifetime, so memStm is disposed only after
            // controlImage.
            var memStm = new MemoryStream();
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            encoder.Save(memStm);
            var controlImage = new Bitmap(memStm);

            var color = new SolidBrush(System.Drawing.Color.Transparent);
            if (iconImage != null)
            {
                // Example: a 200x100 control gives ratio 0.5. For a 64x64 icon, the else branch
                // gives nw 64, nh 32 and y 16, a centred band. A 100x200 control gives ratio 2, so
                // nh is 64, nw is 32 and x is 16.
                var ratio = (float)controlImage.Height / controlImage.Width;

                var nw = 1;
                var nh = 1;
                int x = 0, y = 0;
                // A taller-than-wide image fills the full height and is centred horizontally. Any
                // other image, square ones included, fills the full width and is centred
                // vertically.
                if (ratio > 1)
                {
                    nh = iconImage.Height;
                    nw = (int)(iconImage.Width / ratio);
                    x = (iconImage.Width - nw) / 2;
                }
                else
                {
                    nw = iconImage.Width;
                    nh = (int)(iconImage.Height * ratio);
                    y = (iconImage.Height - nh) / 2;
                }

                using (Graphics graph = Graphics.FromImage(iconImage))
                {
                    // The whole target is filled with a transparent brush before the control image
                    // is drawn over the computed rectangle.
                    graph.FillRectangle(color, new RectangleF(0, 0, iconImage.Width, iconImage.Height));
                    graph.DrawImage(controlImage, new Rectangle(x, y, nw, nh));
                }
            }
            // Repeats the icon's fitting for the thumbnail, using the thumbnail's own dimensions.
            if (thumbnailImage != null)
            {
                var ratio = (float)controlImage.Height / controlImage.Width;

                var nw = 1;
                var nh = 1;
                int x = 0, y = 0;
                if (ratio > 1)
                {
                    nh = thumbnailImage.Height;
                    nw = (int)(thumbnailImage.Width / ratio);
                    x = (thumbnailImage.Width - nw) / 2;
                }
                else
                {
                    nw = thumbnailImage.Width;
                    nh = (int)(thumbnailImage.Height * ratio);
                    y = (thumbnailImage.Height - nh) / 2;
                }

                using (Graphics graph = Graphics.FromImage(thumbnailImage))
                {
                    graph.FillRectangle(color, new RectangleF(0, 0, thumbnailImage.Width, thumbnailImage.Height));
                    graph.DrawImage(controlImage, new Rectangle(x, y, nw, nh));
                }
            }
            // The Bitmap is disposed before the stream that backs it.
            controlImage.Dispose();
            memStm.Dispose();
            color.Dispose();
        }

        /// <summary>
        /// Returns a new bitmap at the view model's size, which the caller owns and must dispose.
        /// </summary>
        public static Bitmap RenderView(VisualElementModel model, Color color)
        {
            var visual = ViewModelFactory.CreateViewModel(model);

            var userControl = visual.View;
            userControl.DataContext = visual;
            userControl.BeginInit();
            userControl.Measure(new Size((int)visual.Width, (int)visual.Height));
            userControl.Arrange(new Rect(userControl.DesiredSize));
            var bmp = new RenderTargetBitmap((int)visual.Width, (int)visual.Height, 96, 96, PixelFormats.Pbgra32);
            using (var hwndSource = new HwndSource(new HwndSourceParameters()) { RootVisual = userControl })
            {
                userControl.EndInit();
                bmp.Render(userControl);
            }

            var memStm = new MemoryStream();
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            encoder.Save(memStm);
            var controlImage = new Bitmap(memStm);

            var colorTran = new SolidBrush(System.Drawing.Color.Transparent);

            // The target has the same size as the rendered control. The fit below still scales
            // against this bitmap's own width and height.
            Bitmap bmp1 = new Bitmap((int)visual.Width, (int)visual.Height);
            var ratio = (float)controlImage.Height / controlImage.Width;

            var nw = 1;
            var nh = 1;
            int x = 0, y = 0;
            if (ratio > 1)
            {
                nh = bmp1.Height;
                nw = (int)(bmp1.Width / ratio);
                x = (bmp1.Width - nw) / 2;
            }
            else
            {
                nw = bmp1.Width;
                nh = (int)(bmp1.Height * ratio);
                y = (bmp1.Height - nh) / 2;
            }

            using (Graphics graph = Graphics.FromImage(bmp1))
            {
                graph.FillRectangle(colorTran, new RectangleF(0, 0, bmp1.Width, bmp1.Height));
                graph.DrawImage(controlImage, new Rectangle(x, y, nw, nh));
            }
            controlImage.Dispose();
            memStm.Dispose();
            colorTran.Dispose();
            return bmp1;
        }


        /// <summary>
        /// Unlike RenderView, this arranges the view at the view model's size and stretches the
        /// rendered image over the whole bitmap without fitting.
        /// </summary>
        public static Bitmap RenderControlView(VisualElementModel model, Color color)
        {
            var visual = ViewModelFactory.CreateViewModel(model);

            var userControl = visual.View;
            userControl.DataContext = visual;
            userControl.BeginInit();
            userControl.Measure(new Size((int)visual.Width, (int)visual.Height));
            // The view is arranged at the view model's Width and Height instead of at its
            // DesiredSize.
            userControl.Arrange(new Rect(new Size(visual.Width, visual.Height)));
            var bmp = new RenderTargetBitmap((int)visual.Width, (int)visual.Height, 96, 96, PixelFormats.Pbgra32);
            using (var hwndSource = new HwndSource(new HwndSourceParameters()) { RootVisual = userControl })
            {
                userControl.EndInit();
                bmp.Render(userControl);
            }

            var memStm = new MemoryStream();
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            encoder.Save(memStm);
            var controlImage = new Bitmap(memStm);

            var colorTran = new SolidBrush(System.Drawing.Color.Transparent);

            Bitmap bmp1 = new Bitmap((int)visual.Width, (int)visual.Height);

            using (Graphics graph = Graphics.FromImage(bmp1))
            {
                graph.FillRectangle(colorTran, new RectangleF(0, 0, bmp1.Width, bmp1.Height));
                // The drawn rectangle covers the entire bitmap, so no centring offsets are needed.
                graph.DrawImage(controlImage, new Rectangle(0, 0, (int) visual.Width, (int)visual.Height));
            }
            controlImage.Dispose();
            memStm.Dispose();
            colorTran.Dispose();
            return bmp1;
        }
    }
}
