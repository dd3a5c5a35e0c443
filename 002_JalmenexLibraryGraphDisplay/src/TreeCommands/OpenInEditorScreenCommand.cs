/*
 * Opens the view of a screen node in the host's editor area, or brings an editor forward when one
 * is already open for the same document. Open editors are matched to the view by their document,
 * not by reference. Nothing happens when no host was given or the screen has no view.
 */
namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Jalmenex.General.Interfaces;
    using Jalmenex.LibraryGraphDisplay.Interfaces;
    using Jalmenex.LibraryGraphDisplay.Models.Tree;
    using Jalmenex.LibraryGraphDisplay.Properties;
    using Jalmenex.LibraryGraphDisplay.ViewModels.Tree;
    using Jalmenex.ProgrammableRelayGeneral.Interfaces;

    public class OpenInEditorScreenCommand : BaseNodeCommand
    {
        private readonly IVisualizationEditorHost _host;

        public OpenInEditorScreenCommand(IVisualizationEditorHost host)
        {
            _host = host;
        }

        /// <summary>
        /// Opens the screen of the selection, which may also hold nodes that are no screens.
        /// </summary>
        public override void Execute(Func<IEnumerable<ITreeNodeDescription>> getTargets)
        {
            // With no screen in the selection, null is passed on and the type check below throws.
            Execute(getTargets().OfType<ScreenViewModel>().FirstOrDefault());
        }

        public override void Execute(ITreeNodeDescription target)
        {
            if (!(target is BaseTreeNodeViewModel))
            {
                throw new ArgumentException(Resources.WrongTreeNodeType);
            }
            // The target must also be an IScreenOwner, as its View is read without a check.
            IScreenOwner targetScreenOwner = target as IScreenOwner;

            IVisualizationItemView view = targetScreenOwner.View;
            if (_host != null)
            {
                if (view != null)
                {

                    var viewSource = view as IDocumentContainer;
                    var document = viewSource.Document;
                    var opened = _host.GetOpenedEditors();
                    var openedForCurrentDocument =  opened.Where(item => (item as IDocumentContainer).Document ==  document).ToList();
                    // Zero matches add the view as a new editor, one match activates that editor,
                    // and two or more matches throw.
                    if (openedForCurrentDocument.Count > 1)
                    {
                        throw new ArgumentOutOfRangeException("many views for 1 document");
                    }
                    if (!openedForCurrentDocument.Any())
                    {
                        _host.AddEditor(view);
                    }
                    else
                    {
                        _host.ActivateEditor(openedForCurrentDocument.First());
                    }

                }
            }
        }
    }
}
