/*
 * Wraps the WPF Clipboard behind IClipboardTool: single-format reads and writes pass straight
 * through, and several formats are gathered into one DataObject.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Adapters.Clipboard;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details
{
    internal class ClipboardTool : IClipboardTool
    {
        public void SetData(string key, object data) => Clipboard.SetData(key, data);

        public void SetData(IReadOnlyDictionary<string, object> dataByFormat)
        {
            if (dataByFormat is null)
            {
                throw new ArgumentNullException(nameof(dataByFormat));
            }

            // All formats go into one DataObject placed by a single SetDataObject call, so they
            // replace the clipboard content together instead of each overwriting the last.
            var dataObject = new DataObject();
            foreach (var kvp in dataByFormat)
            {
                dataObject.SetData(kvp.Key, kvp.Value);
            }

            Clipboard.SetDataObject(dataObject);
        }

        public bool ContainsData(string key) => Clipboard.ContainsData(key);

        public object GetData(string key) => Clipboard.GetData(key);
    }
}
