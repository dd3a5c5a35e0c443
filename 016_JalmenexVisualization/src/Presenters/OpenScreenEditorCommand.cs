using Jalmenex.ExternalInterfaces;
using Jalmenex.General.Interfaces;
using Jalmenex.Visualization.ApplicationLayer;

namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// A screen's default command: its editor tab, brought forward when it is open already.
    /// </summary>
    internal sealed class OpenScreenEditorCommand : ITreeNodeCommand
    {
        private readonly IHostContract _host;

        public OpenScreenEditorCommand(IHostContract host)
        {
            _host = host;
        }

        public void Execute(Func<IEnumerable<ITreeNodeDescription>> getTargets)
        {
            foreach (var screen in getTargets().OfType<ScreenViewModel>())
            {
                var document = screen.ScreenDevice.ScreenDocument;
                // An open tab is found by the screen document's id, so this command gives each
                // screen at most one tab.
                var tab = new FindDocumentTabService(_host).FindByDocumentId(document.UniqueId);
                if (tab != null)
                {
                    _host.ActivateContainer(tab);
                    // Moves on to the next target, so a selection that mixes open and closed
                    // screens is handled in full.
                    continue;
                }

                var view = new SimpleEditorScreenView(new ModuleScreenEditorPresenter(new ScreenDrawingView(_host, document) { Dock = System.Windows.Forms.DockStyle.Fill }, _host))
                {
                    Dock = System.Windows.Forms.DockStyle.Fill
                };
                view.Initialize();
                _host.AddContainer(view, screen.Text);
            }
        }
    }
}
