// Stand-in for System.Windows.Clipboard and DataObject of WPF's PresentationCore (run time under Mono only): the
// calls 002's ClipboardTool makes, kept on the Windows Forms clipboard.
namespace System.Windows
{
    public static class Clipboard
    {
        public static void SetData(string format, object data) => Forms.Clipboard.SetData(format, data);

        public static void SetDataObject(object data) => Forms.Clipboard.SetDataObject(((DataObject)data).Data);

        public static bool ContainsData(string format) => Forms.Clipboard.ContainsData(format);

        public static object GetData(string format) => Forms.Clipboard.GetData(format);
    }

    public class DataObject
    {
        internal Forms.DataObject Data { get; } = new Forms.DataObject();

        public void SetData(string format, object data) => Data.SetData(format, data);
    }
}
