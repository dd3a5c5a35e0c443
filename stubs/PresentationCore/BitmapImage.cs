// Stand-in for System.Windows.Media.Imaging.BitmapImage of WPF's PresentationCore (run time under Mono only):
// classes that keep them (002's ImageBindingManager) load; no image is decoded.
namespace System.Windows.Media.Imaging
{
    public class BitmapImage
    {
    }
}
