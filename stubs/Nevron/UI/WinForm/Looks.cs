// Stand-in for Nevron UI.WinForm.Controls: palette, border, fill and tooltip settings kept as data.
using System.ComponentModel;
using System.Drawing;
using Nevron.GraphicsCore;
using Nevron.UI;

namespace Nevron.UI.WinForm.Controls
{
    public enum ColorScheme
    {
        Custom, Blue, Silver, Autumn, Lavender, Lily, Brown, Metro, HighlightWhite, Office2003, Office2010Blue,
        OfficeXP, VistaBlue, VisualStudio2005_Office2003
    }

    public enum FillStyle { Solid, SolidFill, Transparent, Gradient }

    public enum BackgroundType { Solid, Transparent, Gradient, GradientFill, GlossyStandard, Group, Shadow }

    public enum GroupBoxStyle { Default, Flat, Office2003 }

    public enum ShowArrowStyle { Always, ArrowOnHover, InDropDownMode, WhenRequired }

    public enum PredefinedFrame { None, Flat, Metro }

    /// <summary>Controls that carry a palette.</summary>
    public interface NControlBase
    {
        NPalette Palette { get; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NPalette
    {
        public ColorScheme BaseScheme { get; set; }
        public BlendStyle BlendStyle { get; set; }
        public Color Window { get; set; } = SystemColors.Window;
        public Color Control { get; set; } = SystemColors.Control;
        public Color ControlDark { get; set; } = SystemColors.ControlDark;
        public Color SelectedBorder { get; set; } = SystemColors.Highlight;
        public Color HighlightDark { get; set; } = SystemColors.Highlight;
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NBorderInfo
    {
        public BorderStyle3D Style { get; set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NFillInfo
    {
        public bool Draw { get; set; }
        public Color Color { get; set; }
        public Color Gradient2 { get; set; }
        public FillStyle FillStyle { get; set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NDrawInfo
    {
        public bool Draw { get; set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NTooltipInfo
    {
        public string CaptionText { get; set; }
        public string ContentText { get; set; }
        public string FooterText { get; set; }
        public Image CaptionImage { get; set; }
        public int InitialDelay { get; set; }
        public int VisibleDuration { get; set; }
        public Image ContentImage { get; set; }
        public NSize ContentImageSize { get; set; }
        public NPadding Padding { get; set; }
        public TextRenderMode CaptionTextRenderMode { get; set; }
        public TextRenderMode ContentTextRenderMode { get; set; }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NButtonProperties
    {
        public NTooltipInfo TooltipInfo { get; } = new NTooltipInfo();
        public int BorderOffset { get; set; }
        public bool ShowFocusRect { get; set; } = true;
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class NListProperties
    {
        public bool ColumnOnLeft { get; set; }
    }

    /// <summary>Frame look of the windows; it changes nothing visible.</summary>
    public class NUIManagerController : Component, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
        public NMenuOptions MenuOptions { get; } = new NMenuOptions();
        public NPalette Palette { get; } = new NPalette();
        public PredefinedFrame PredefinedFrame { get; set; }
        public global::System.Windows.Forms.Control TopLevelControl { get; set; }
    }

    public class NMenuOptions
    {
        public Font DefaultFont { get; set; }
    }

    public static class NUIManager
    {
        public static NPalette Palette { get; } = new NPalette();
    }

    public sealed class NSkinManager
    {
        public static NSkinManager Instance { get; } = new NSkinManager();
        public NSkin Skin { get; } = new NSkin();
    }

    public sealed class NSkin
    {
        public NPalette Palette { get; } = new NPalette();
    }
}
