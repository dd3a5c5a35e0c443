/*
 * Gives drops a fixed data format name and hands each dropped payload to the editor host to
 * recover the real object; a null host is rejected at construction, before any drop is handled.
 */
using System;
using Jalmenex.LibraryGraphDisplay.Editors;

namespace Jalmenex.LibraryGraphDisplay.Classes
{
    internal sealed class CommandProcessorDropAdapter : IDropAdapter
    {
        private readonly IEditorHost _host;

        public CommandProcessorDropAdapter(IEditorHost host)
        {
            if (host == null)
            {
                throw new ArgumentNullException("host");
            }
            _host = host;
        }

        public string FormatData
        {
            get
            {
                return "Library Data Object";
            }
        }

        public object GetRealObject(object data)
        {
            return _host.UnwrapObjectFromDropData(data);
        }
    }
}
