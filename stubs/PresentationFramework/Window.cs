// Stand-in for System.Windows.Window of WPF's PresentationFramework (run time under Mono only): classes that
// keep one (002's SimulationManager) load; no window opens.
namespace System.Windows
{
    public class Window
    {
    }
}
