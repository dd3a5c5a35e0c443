// Stand-in for System.Windows.Interactivity's Behavior<T> (the older name of the WPF behaviors library);
// it is the Microsoft.Xaml.Behaviors stand-in's behavior under that namespace, for the two part-002 files
// that import it.
namespace System.Windows.Interactivity
{
    public abstract class Behavior<T> : Microsoft.Xaml.Behaviors.Behavior<T> where T : DependencyObject
    {
    }
}
