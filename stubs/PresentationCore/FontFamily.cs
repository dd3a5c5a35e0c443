// Stand-in for System.Windows.Media.FontFamily of WPF's PresentationCore (run time under Mono only): classes
// that hold one (002's VisualizationAdapter) load; no font is drawn.
namespace System.Windows.Media
{
    public class FontFamily
    {
    }
}
