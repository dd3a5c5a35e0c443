/*
 * Offers a Delete command for shapes and deletes a node list through an NBatchDelete on the view's
 * document. The command is built once and reused. Its handler reads the view's selection at click
 * time, so it deletes whatever is selected then, not only the element that opened the menu.
 */
using Nevron.Diagram.Batches;
using Nevron.Diagram;
using Nevron.Dom;
using Nevron.UI.WinForm.Controls;
using System.Collections.Generic;

namespace Jalmenex.Visualization.Factories
{
    internal sealed class DeleteCommandsFactory : ContextCommandsFactory
    {
        private readonly Nevron.Diagram.WinForm.NView _view;
        private NCommand _commandDelete;
        public DeleteCommandsFactory(Nevron.Diagram.WinForm.NView view, ContextCommandsFactory nextFactory = null) : base(nextFactory)
        {
            _view = view;
        }

        protected override IEnumerable<NCommand> GetContextCommands(INElement element)
        {
            if (element is NShape)
            {
                if (_commandDelete == null)
                {
                    var commandProperties = new NCommandProperties()
                    {
                        Text = Properties.Resources.String27
                    };
                    commandProperties.ImageInfo.Image = Jalmenex.ExternalInterfaces.Properties.Resources.Delete_16;
                    _commandDelete = new NCommand(commandProperties);
                    _commandDelete.Click += (a, b) => RemoveElements(_view.Selection.Nodes, _view);
                }

                yield return _commandDelete;
            }
        }

        /// <summary>
        /// The view must be an NDrawingView, or the cast throws. Deletion runs only when
        /// CanDelete(false) allows it; otherwise nothing happens and nothing is reported.
        /// </summary>
        internal static void RemoveElements(NNodeList nodes, Nevron.Diagram.WinForm.NView view)
        {
            NBatchDelete deleteBatch = new NBatchDelete((NDocument)((Nevron.Diagram.WinForm.NDrawingView)view).Document, nodes);
            if (deleteBatch.CanDelete(false))
            {
                deleteBatch.Delete(false);
            }
        }
    }
}
