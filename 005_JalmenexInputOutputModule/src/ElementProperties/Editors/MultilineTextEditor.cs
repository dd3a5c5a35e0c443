/*
 * Provides a drop-down editor for multi-line text in a property grid. EditValue builds a
 * borderless 250×250 TextBox that starts with the current string value and shows it through the
 * editor service. It then writes the edited text back through the property descriptor and also
 * returns it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Jalmenex.InputOutputModule.ElementProperties.Editors
{
    internal sealed class MultilineTextEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            var textEditorBox = new TextBox
            {
                Multiline = true,
                ScrollBars = ScrollBars.Both,
                WordWrap = false,
                Width = 250,
                Height = 250,
                BorderStyle = BorderStyle.None,
                Text = value as string,
                AcceptsReturn = true,
            };
            
            // On focus, puts the caret after the last character with nothing selected; null text
            // gives position 0.
            textEditorBox.GotFocus += (_, _) => textEditorBox.Select(textEditorBox.Text?.Length ?? 0, 0);

            // When the provider has no editor service, the box is never shown and the starting
            // text is written back unchanged.
            service?.DropDownControl(textEditorBox);

            var result = textEditorBox.Text ?? throw new InvalidOperationException();
            // Sets the value on the instance directly as well as returning it; this is skipped
            // when the context has no property descriptor.
            context.PropertyDescriptor?.SetValue(context.Instance, result);

            return result;
        }
    }
}
