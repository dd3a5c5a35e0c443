using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Views
{
    // Views of the controls that Factories/ViewFactory creates and that ship without markup:
    // each is a plain UserControl that shows its view model through its DataContext.

    public class LabelView : UserControl
    {
    }

    public class DynamicTextView : UserControl
    {
    }

    public class VariableEditorView : UserControl
    {
    }

    public class IndicationView : UserControl
    {
    }

    public class BarView : UserControl
    {
    }
}
