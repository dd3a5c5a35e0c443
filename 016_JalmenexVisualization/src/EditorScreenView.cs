/*
 * User control whose constructor only builds the designer layout, adding no behaviour.
 */
using System.Windows.Forms;

namespace Jalmenex.Visualization;

public partial class EditorScreenView : UserControl
{
    public EditorScreenView() => InitializeComponent();
}
