// Stand-in for System.Windows.HorizontalAlignment of WPF's PresentationFramework (run time under Mono only).
namespace System.Windows
{
    public enum HorizontalAlignment
    {
        Left = 0,
        Center = 1,
        Right = 2,
        Stretch = 3,
    }
}
