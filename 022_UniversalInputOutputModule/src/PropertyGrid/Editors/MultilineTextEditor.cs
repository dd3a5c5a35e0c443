/*
 * Lets the user edit a string property in a property grid through a drop-down multiline text box,
 * then writes the edited text back through the property descriptor and returns it.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace UniversalInputOutputModule.PropertyGrid.Editors
{
  internal sealed class MultilineTextEditor : UITypeEditor
  {
    public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext? context)
    {
      return UITypeEditorEditStyle.DropDown;
    }

    public override object? EditValue(ITypeDescriptorContext? context, IServiceProvider provider, object? value)
    {
      // If the service is missing, no drop-down opens and the text box keeps its starting text,
      // which is then written back.
      var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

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
      // Puts the caret after the last character instead of selecting all the text when the box
      // gets focus.
      textEditorBox.GotFocus += (_, _) => textEditorBox.Select(textEditorBox.Text?.Length ?? 0, 0);

      // DropDownControl returns only when the drop-down closes, so the text read next is the
      // user's final edit.
      editorService?.DropDownControl(textEditorBox);

      var result = textEditorBox.Text ?? throw new InvalidOperationException();
      context.PropertyDescriptor?.SetValue(context.Instance, result);

      return result;
    }
  }
}
