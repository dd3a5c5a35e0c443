/*
 * Code-behind whose constructor only loads the control's XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.Controls;

public partial class AxisXControl
{
   public AxisXControl()
   {
      InitializeComponent();
   }
}
