/*
 * Hosts one visualization item's content control inside a toolbar panel and drives its zoom from
 * the toolbar. The presenter-taking constructor builds the toolbar and the list of scale presets.
 * Initialize then places the presenter's content in the panel and wires the zoom commands and
 * scale combo to it. Zoom changes flow both ways: toolbar commands and the combo call Zoom on the
 * content view, and the view's ScaleChanged event and the command manager's update callback write
 * the current scale back into the combo as a percentage.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using JetBrains.Annotations;
using Jalmenex.ExternalInterfaces.Interfaces;
using Nevron.UI;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Managers;
using Jalmenex.General.Interfaces;
using PanelCommands = Jalmenex.ExternalInterfaces.PanelCommands;

namespace Jalmenex.Visualization
{
    public sealed partial class SimpleEditorScreenView: UserControl, IEditorScreenView, IViewPanel
    {
        /// <summary>
        /// Set only by the presenter-taking constructor; Initialize and the error reporting in the
        /// zoom handlers read it through Host.
        /// </summary>
        [NotNull] private readonly BaseVisualizationItemEditorPresenter _presenter;

        [NotNull]
        public BaseVisualizationItemEditorPresenter Presenter
        {
            get { return _presenter; }
        }                
        
        /// <summary>
        /// Explicit interface member that forwards to the control's own Name, which the presenter
        /// constructor sets to the presenter title.
        /// </summary>
        string IEditorScreenView.Name
        {
            get { return Name; }
            set { Name = value; }
        }      

        public SimpleEditorScreenView()
        {
            InitializeComponent();

            // Builds the preset list in steps of 20 up to 200, then steps of 50: 20, 40 … 200,
            // 250, 300, 350, 400, which is 14 entries. After 400 the next value is 450, which ends
            // the loop.
            for (int p = 20; p <= 400; )
            {
                comboScaleExpert.Items.Add(string.Format("{0}%", p));
                p += p < 200 ? 20 : 50;
            }
        }

        /// <summary>
        /// Chaining to this() runs InitializeComponent first, so the toolbar already holds save,
        /// the three zoom commands and the combo. The presenter's own commands are then appended
        /// after them.
        /// </summary>
        internal SimpleEditorScreenView([NotNull] BaseVisualizationItemEditorPresenter presenter)
            : this()
        {
            _presenter = presenter;
            Name = presenter.Title;
            // The save command starts disabled.
            saveCommand.Enabled = false;

            toolbarExpert.Commands.AddRange(presenter.GetToolbarCommands().ToArray());
        }

        /// <summary>
        /// Must run after the presenter constructor, because it reads the content and the host from
        /// _presenter.
        /// </summary>
        public void Initialize()
        {
            Control contentContentControl = _presenter.GetContent();
            this.panelView.Content = contentContentControl;

            CommandManager commandManager = this._presenter.Host.GetCommandManager();
            // The update callback keeps the combo text in step with the view. It skips a focused
            // combo so the command manager does not overwrite what the user is typing.
            commandManager.RegisterCommands(new NCommand[] {this.comboScaleExpert},
                                            delegate(CommandCollection item)
                                                {
                                                    foreach (NComboBoxCommand cmd in item)
                                                    {
                                                        if (!cmd.Focused)
                                                        {
                                                            var panelCommand = PanelCommands.GetPanelCommands(cmd);
                                                            if (panelCommand != null)
                                                            {
                                                                var view =
                                                                    panelCommand.Content as
                                                                    IVisualizationItemView;
                                                                if (view != null)
                                                                {
                                                                    // A ScaleValue of 1.25 formats as "125%".
                                                                    string sc =
                                                                        string.Format("{0:F0}%", (view.ScaleValue*100));
                                                                    // Writes only when the text differs, so unchanged
                                                                    // scales cause no control update.
                                                                    if (!string.Equals(sc, cmd.ControlText, StringComparison.Ordinal))
                                                                    {
                                                                        cmd.ControlText = sc;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                });


            // On disposal, removes the two combo handlers and deregisters the combo from the
            // command manager taken above.
            DisposedComponent.Register(this, () =>
                                                 {
                                                     comboScaleExpert.HostedControl.Leave -= new EventHandler(this.comboScaleExpert_Leave);
                                                     comboScaleExpert.Click -= new Nevron.UI.WinForm.Controls.CommandEventHandler(this.comboScaleExpert_Click);
                                                     commandManager.DeregisterCommand(this.comboScaleExpert);

                                                 });
            comboScaleExpert.HostedControl.Leave += new EventHandler(this.comboScaleExpert_Leave);
            comboScaleExpert.Click += new Nevron.UI.WinForm.Controls.CommandEventHandler(this.comboScaleExpert_Click);

            // Only content that implements IVisualizationItemView reports scale changes back to
            // the combo.
            var viewControl = contentContentControl as IVisualizationItemView;
            if (viewControl!=null)
            {
                viewControl.ScaleChanged += OnScreenViewScaleChanged;
            }

        }

        /// <summary>
        /// The sender must be the IVisualizationItemView; the direct cast throws for any other
        /// sender.
        /// </summary>
        private void OnScreenViewScaleChanged([NotNull] object sender, EventArgs eventArgs)
        {
            var view = (IVisualizationItemView) sender;

            string s = string.Format("{0:F0}%", (view.ScaleValue*100));
            if (!string.Equals(s, comboScaleExpert.ControlText, StringComparison.Ordinal))
            {
                comboScaleExpert.ControlText = s;
            }
        }

        private void comboScaleExpert_Click([NotNull] object sender, CommandEventArgs e)
        {
            OnScaleChanged(comboScaleExpert);
        }

        private void comboScaleExpert_Leave(object sender, EventArgs e)
        {
            OnScaleChanged(comboScaleExpert);
        }

        /// <summary>
        /// Runs both on click and when the combo's edit box loses focus, so typed values apply on
        /// leaving.
        /// </summary>
        private void OnScaleChanged([NotNull] NComboBoxCommand comboBoxCommand)
        {
            var view = PanelCommands.GetPanelCommands(comboBoxCommand).Content as IVisualizationItemView;
            try
            {
                if (view!=null)
                {
                    // For "150%", TrimEnd gives "150", Convert.ToSingle parses it with the current
                    // culture, and the division gives 1.5. Text that does not parse throws, and
                    // the message is shown to the user through the host.
                    view.Zoom(Convert.ToSingle(comboBoxCommand.ControlText.TrimEnd('%'))/100);
                }
            }
            catch (Exception e)
            {
                _presenter.Host.ShowMessage(e.GetBaseException().Message, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation, null, null, null);
            }
        }

        /// <summary>
        /// OnScaleLess, OnScaleNone and OnScaleMore all find the target view through the panel that
        /// owns the clicked command. Any exception from the zoom call is reported through the host.
        /// </summary>
        private void OnScaleLess([NotNull] object sender, CommandEventArgs e)
        {
            var view = PanelCommands.GetPanelCommands(e.Command).Content as IVisualizationItemView;
            try
            {
                if (view != null)
                {
                    view.ZoomOut();
                }
            }
            catch (Exception ex)
            {
                _presenter.Host.ShowMessage(ex.GetBaseException().Message, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation, null, null, null);
            }
        }

        private void OnScaleNone([NotNull] object sender, CommandEventArgs e)
        {
            var view = PanelCommands.GetPanelCommands(e.Command).Content as IVisualizationItemView;
            try
            {
                if (view != null)
                {
                    // A factor of 1 restores 100% scale.
                    view.Zoom(1);
                }
            }
            catch (Exception ex)
            {
                _presenter.Host.ShowMessage(ex.GetBaseException().Message, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation, null, null, null);
            }
        }

        private void OnScaleMore([NotNull] object sender, CommandEventArgs e)
        {
            var view = PanelCommands.GetPanelCommands(e.Command).Content as IVisualizationItemView;
            try
            {
                if (view != null)
                {
                    view.ZoomIn();
                }
            }
            catch (Exception ex)
            {
                _presenter.Host.ShowMessage(ex.GetBaseException().Message, MessageBoxButtons.OK, JalmenexSystemImages.Exclamation, null, null, null);
            }            
        }

        /// <summary>
        /// This view has a single document, so the focused view is always the main view.
        /// </summary>
        [CanBeNull]
        public IDocumentContainer GetFocusedView()
        {
            return GetMainView();
        }

        /// <summary>
        /// Yields nothing when the panel has no content, otherwise exactly the main view.
        /// </summary>
        [NotNull]
        public System.Collections.Generic.IEnumerable<IDocumentContainer> GetAllViews()
        {
            IDocumentContainer mainView = GetMainView();
            if (mainView!=null)
            {
                yield return mainView;
            }
        }

        [CanBeNull]
        public IDocumentContainer GetMainView()
        {
            // Null content passes through as null. Non-null content that does not implement
            // IDocumentContainer makes the cast throw InvalidCastException.
            return (IDocumentContainer)panelView.Content;
        }

        public void OnClosing([NotNull] Nevron.UI.NCancelEventArgs args)
        {
        }

        private void OnSaveCommandClick(object sender, CommandEventArgs e)
        {
        }
    }
}
