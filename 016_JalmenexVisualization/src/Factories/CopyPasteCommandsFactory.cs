/*
 * Supplies Copy and Paste menu commands for a view that must implement ICopyPaste; the constructor
 * throws NotSupportedException otherwise. Both commands are built on first request and reused
 * afterwards, so each Click handler is attached only once. Copy is offered only for a shape when
 * the view can copy the current selection; Paste is offered for every element.
 */
using Nevron.Diagram;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using System;
using System.Collections.Generic;

namespace Jalmenex.Visualization.Factories
{
    internal sealed class CopyPasteCommandsFactory : ContextCommandsFactory
    {
        private readonly NView view;
        private NCommand commandCopy;
        private NCommand commandPaste;
        public CopyPasteCommandsFactory(NView view, ContextCommandsFactory nextFactory = null) : base(nextFactory)
        {
            this.view = view;
            if (view is not ICopyPaste)
            {
                throw new NotSupportedException(string.Format(Jalmenex.ExternalInterfaces.Properties.Resources.InterfaceNotImplement,
                    nameof(view), nameof(ICopyPaste) + "."));
            }
        }

        protected override IEnumerable<NCommand> GetContextCommands(INElement element)
        {
            // Copy acts on the view's selection at click time, not on the element passed in.
            if (element is NShape && view.CanCopy(view.Selection.Nodes))
            {
                if (commandCopy == null)
                {
                    var commandProperties = new NCommandProperties()
                    {
                        Text = Properties.Resources.CopyString
                    };
                    commandProperties.ImageInfo.Image = Jalmenex.ExternalInterfaces.Properties.Resources.Copy_16;
                    commandCopy = new NCommand(commandProperties);
                    commandCopy.Click += (a, b) => ((ICopyPaste)view).CopyFromDocument();
                }
                // Enabled is set back to true each time Copy is offered.
                if (!commandCopy.Enabled)
                {
                    commandCopy.Enabled = true;
                }

                yield return commandCopy;
            }
            if (commandPaste == null)
            {
                var commandProperties = new NCommandProperties()
                {
                    Text = Properties.Resources.PasteString
                };
                commandProperties.ImageInfo.Image = Jalmenex.ExternalInterfaces.Properties.Resources.Paste_16;
                commandPaste = new NCommand(commandProperties);
                // The handler is an async lambda, so Click returns once PasteToDocument first
                // awaits.
                commandPaste.Click += async (a, b) => await ((ICopyPaste)view).PasteToDocument();
                commandPaste.Enabled = true;
            }

            yield return commandPaste;
        }
    }
}
