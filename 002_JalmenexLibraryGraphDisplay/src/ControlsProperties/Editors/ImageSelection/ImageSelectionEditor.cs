/*
 * Property grid editor that lets the user pick an image from the control's own image collection in
 * a modal dialog and writes the choice both to the control and back to the grid.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Input;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors.ImageSelection.ViewModels;
using Jalmenex.LibraryGraphDisplay.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ImageSelection
{
    public class ImageSelectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, instance or provider, the base editor handles the value.
            if (context == null || context.Instance == null || provider == null)
            {
                return base.EditValue(context, provider, value);
            }
            var control = context.Instance as GraphicInterfaces.IControl;
            if (!(control is IImageCollectionInfo))
            {
                // A control without an image collection gets null back, and the grid takes that as
                // the new value.
                return null;
            }
            var part = control as IImageCollectionInfo;
            var viewModel = new ImageEditorViewModel(part.ImageCollection.Images, part.ImageCollectionTitle, value,
                                                     part.DisplayDescriptor);
            // Clears any application-wide cursor override, such as a wait cursor, before the
            // dialog opens.
            Mouse.OverrideCursor = null;
            viewModel.View.ShowDialog();
            if (viewModel.View.DialogResult.HasValue)
            {
                if (viewModel.View.DialogResult.Value)
                {
                    if (viewModel.SelectedItem == null)
                    {
                        // An accepted dialog with no selection clears the image.
                        part.Image = null;
                        return part.Image;
                    }
                    // Choosing the entry titled with the Absent resource also clears the image.
                    part.Image = viewModel.SelectedItem.Name == Properties.Resources.Absent
                                     ? null
                                     : viewModel.SelectedItem.ImageInfo;
                    return part.Image;
                }
                // A rejected dialog, or one closed without a result, returns the value unchanged.
                return value;
            }
            return value;
        }
    }
}
