// Stand-in for Nevron GraphicsCore: fill, stroke and text styles kept as plain data.
using System;
using System.Drawing;

namespace Nevron.GraphicsCore
{
    /// <summary>A colour as the styles keep it.</summary>
    [Serializable]
    public struct NArgbColor
    {
        private readonly int argb;
        public NArgbColor(Color color) { argb = color.ToArgb(); }
        public Color ToColor() => Color.FromArgb(argb);
    }

    [Serializable]
    public abstract class NFillStyle : ICloneable, IDisposable
    {
        public virtual void Dispose() { }
        public abstract NArgbColor GetPrimaryColor();
        public virtual object Clone() => MemberwiseClone();
    }

    [Serializable]
    public class NColorFillStyle : NFillStyle
    {
        public NColorFillStyle() : this(Color.White) { }
        public NColorFillStyle(Color color) { Color = color; }
        public Color Color { get; set; }
        public override NArgbColor GetPrimaryColor() => new NArgbColor(Color);
    }

    public enum MapLayout { Stretched, Centered, Tiled, Fit }

    [Serializable]
    public class NTextureMappingStyle
    {
        public MapLayout MapLayout { get; set; }
    }

    [Serializable]
    public class NImageFillStyle : NFillStyle
    {
        public NImageFillStyle(Image image) { Image = image; }
        public Image Image { get; set; }
        public Bitmap Bitmap => Image as Bitmap;
        public NTextureMappingStyle TextureMappingStyle { get; } = new NTextureMappingStyle();
        public override NArgbColor GetPrimaryColor() => new NArgbColor(Color.White);
    }

    [Serializable]
    public class NStrokeStyle : ICloneable
    {
        public NStrokeStyle() : this(1, Color.Black) { }
        public NStrokeStyle(float width, Color color) { Width = new NLength(width, NGraphicsUnit.Pixel); Color = color; }
        public NLength Width { get; set; }
        public Color Color { get; set; }
        public object Clone() => MemberwiseClone();
    }

    [Serializable]
    public class NFontStyle : ICloneable
    {
        public NFontStyle() : this("Arial", 9) { }
        public NFontStyle(string name, float size) { Name = name; EmSize = new NLength(size); }
        public string Name { get; set; }
        public NLength EmSize { get; set; }
        public FontStyle Style { get; set; }
        /// <summary>Makes a GDI+ font of this style; the converter gives the resolution.</summary>
        public Font CreateFont(NMeasurementUnitConverter converter)
            => new Font(Name, EmSize.MeasurementUnit == NGraphicsUnit.Pixel ? EmSize.Value * 72f / converter.DpiY : EmSize.Value, Style);
        public object Clone() => MemberwiseClone();
    }

    public enum VertAlign { Top, Center, Bottom }

    [Serializable]
    public class NStringFormatStyle
    {
        public VertAlign VertAlign { get; set; } = VertAlign.Center;
    }

    [Serializable]
    public class NTextStyle : ICloneable
    {
        public NFontStyle m_FontStyle = new NFontStyle();
        public NTextStyle() { }
        public NTextStyle(NFontStyle fontStyle, Color color) { m_FontStyle = fontStyle; FillStyle = new NColorFillStyle(color); }
        public NFontStyle FontStyle { get => m_FontStyle; set => m_FontStyle = value; }
        public NFillStyle FillStyle { get; set; } = new NColorFillStyle(Color.Black);
        public NStringFormatStyle StringFormatStyle { get; set; } = new NStringFormatStyle();
        public object Clone() => MemberwiseClone();
    }

    /// <summary>What a painted element gets: the GDI+ surface to draw on.</summary>
    public class NPaintContext
    {
        public NPaintContext(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; }
    }

    public class NGraphics
    {
        public NGraphics(NPaintContext context) { DeviceGraphics = context.Graphics; }
        public Graphics DeviceGraphics { get; }
        public float DpiX => DeviceGraphics.DpiX;
        public float DpiY => DeviceGraphics.DpiY;
    }
}
