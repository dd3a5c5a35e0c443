/*
 * Hosts a diagram drawing view made by a presenter, next to a toolbar for editing and reordering
 * screens, zoom buttons, an editable scale combo box and a property grid. The factory constructor
 * creates the presenter, puts its drawing view into panel1 and keeps the combo text in step with
 * the view's scale. OnLoad then initializes the presenter and registers the combo with the host's
 * command manager. The zoom methods all look up the view as panel1's first control, and disposal
 * callbacks undo the subscriptions and the registration.
 */
namespace Jalmenex.Visualization
{
    using System;
    using System.Globalization;
    using System.Windows.Forms;

    using Nevron.Diagram.WinForm;
    using Nevron.UI;
    using Nevron.UI.WinForm;
    using Nevron.UI.WinForm.Controls;

    using Jalmenex.ExternalInterfaces;
    using Jalmenex.Visualization.Factories;
    using Jalmenex.Visualization.Managers;
    using Jalmenex.Visualization.Presenters;

    public partial class ManagerScreensView : UserControl
    {
        #region Fields
        /// <summary>
        /// Assigned only by the factory constructor; the parameterless one leaves it null, and the
        /// edit, move, activate and scale-combo handlers all dereference it.
        /// </summary>
        private readonly DiagramScreensPresenter _presenter;
        #endregion

        #region Constructors
        public ManagerScreensView()
        {
            InitializeComponent();
        }

        internal ManagerScreensView(DiagramScreensPresenterFactory presenterFactory)
            : this()
        {
            // The presenter receives this control; the view it returns becomes panel1.Controls[0],
            // the slot every zoom handler below reads.
            _presenter = presenterFactory.Create(this);
            NDrawingView view = _presenter.CreateContent();
            this.panel1.Controls.Add(view);
            // Presenter initialization and command registration wait until Load rather than
            // running in the constructor.
            this.Load += this.OnLoad;

            // Перерисовываем выбор масштаба комбобокса при zoom-е
            EventHandler handlerTransformations = (sender, e) =>
                {
                    NDrawingView item = (NDrawingView)sender;
                    // Shows the horizontal scale as a whole percent in the current culture, e.g.
                    // ScaleX 1.5 gives "150%" and 0.333 gives "33%".
                    string text = String.Format(CultureInfo.CurrentCulture, "{0:F0}%", item.ScaleX * 100);
                    // Assigns only when the text differs, so an unchanged scale does not rewrite
                    // the combo.
                    if (!String.Equals(text, this.comboScaleBase.ControlText, StringComparison.Ordinal))
                    {
                        this.comboScaleBase.ControlText = text;
                    }
                };

            view.TransformationsChanged += handlerTransformations;
            // When the view is disposed, the lambda is detached so the view no longer refers to
            // this control.
            DisposedComponent.Register(view, () =>
                                        {
                                            view.TransformationsChanged -= handlerTransformations;
                                        });

            // шкала масштабирования
            for (int i = 20; i <= 400; i += i < 200 ? 20 : 50)
            {
                this.comboScaleBase.Items.Add(i + "%");
            }

            // Undoes what OnLoad set up. Removal with new delegates works because delegates
            // compare equal by target and method.
            DisposedComponent.Register(this, () =>
                                                  {
                                                      CommandManager cmndManager = _presenter.Host.GetCommandManager();
                                                      cmndManager.DeregisterCommand(this.comboScaleBase);
                                                      this.comboScaleBase.HostedControl.Leave -= new EventHandler(this.comboScaleBase_Leave);
                                                      this.comboScaleBase.Click -= new CommandEventHandler(this.comboScale_Click);
                                                  });
        }

        #endregion

        #region Event handler methods

        private void OnLoad(object sender, EventArgs e)
        {
            _presenter.Initialize();

            CommandManager commandManager = _presenter.Host.GetCommandManager();

            // Регистрируем список масштаба комбобокса в commandManager
            commandManager.RegisterCommand(this.comboScaleBase, delegate(CommandCollection item)
                                                                    {
                                                                        foreach (NComboBoxCommand cmnd in item)
                                                                        {
                                                                            if (!cmnd.Focused)
                                                                            {
                                                                                NDrawingView view = panel1.Controls[0] as NDrawingView;
                                                                                if (view != null)
                                                                                {
                                                                                    string text = String.Format(CultureInfo.CurrentCulture, "{0:F0}%", view.ScaleX * 100);
                                                                                    if (!String.Equals(text, cmnd.ControlText, StringComparison.Ordinal))
                                                                                    {
                                                                                        cmnd.ControlText = text;
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    });

            // Both the leave and click handlers apply the typed value. They are detached in the
            // disposal callback.
            this.comboScaleBase.HostedControl.Leave += new EventHandler(this.comboScaleBase_Leave);
            this.comboScaleBase.Click += new CommandEventHandler(this.comboScale_Click);
        }

        private void comboScale_Click(object sender, CommandEventArgs e)
        {
            this.ChangeScaleValue(this.comboScaleBase);
        }

        private void comboScaleBase_Leave(object sender, EventArgs e)
        {
            this.ChangeScaleValue(this.comboScaleBase);
        }

        private void ChangeScaleValue(NControlHostCommand comboScale)
        {
            if (comboScale == null)
            {
                throw new ArgumentNullException("comboScale");
            }

            // Without a drawing view in the panel there is nothing to zoom, so the entered text is
            // left as is.
            NDrawingView drawingView = panel1.Controls[0] as NDrawingView;
            if (drawingView == null)
            {
                return;
            }

            try
            {
                // TrimEnd removes every trailing '%', so "150%" becomes "150". This parses in the
                // current culture to Zoom(1.5), then the text is normalized back to "150%".
                string value = comboScale.ControlText.TrimEnd(new Char[] { '%' });
                drawingView.Zoom(Convert.ToSingle(value) / 100f);
                comboScale.ControlText = value + "%";
            }
            catch (System.FormatException ex)
            {
                (_presenter.Host as IShowingMessage).ShowMessage(ex.Message, MessageBoxButtons.OK, NSystemImages.Exclamation);
                // After a parse failure such as "abc", the message is shown and the combo reverts
                // to the view's actual scale.
                comboScale.ControlText = String.Format(CultureInfo.CurrentCulture, "{0:F0}%", drawingView.ScaleX * 100);
            }
            catch (OverflowException ex)
            {
                (_presenter.Host as IShowingMessage).ShowMessage(ex.Message, MessageBoxButtons.OK, NSystemImages.Exclamation);
                // A number too large for a float ends up here and is handled the same way.
                comboScale.ControlText = String.Format(CultureInfo.CurrentCulture, "{0:F0}%", drawingView.ScaleX * 100);
            }
            catch (ArgumentException)
            {
                (_presenter.Host as IShowingMessage).ShowMessage(global::Jalmenex.Visualization.Properties.Resources.String42, MessageBoxButtons.OK, NSystemImages.Exclamation);
                // An ArgumentException raised in the try block shows a resource message instead of
                // the exception text, and the combo text is reset the same way.
                comboScale.ControlText = String.Format(CultureInfo.CurrentCulture, "{0:F0}%", drawingView.ScaleX * 100);
            }
        }

        /// <summary>
        /// Переместить страницу графа.
        /// </summary>
        private void OnUpItem(object sender, CommandEventArgs e)
        {
            _presenter.OnUpItem();
        }

        /// <summary>
        /// Переместить страницу графа.
        /// </summary>
        private void OnDownItem(object sender, CommandEventArgs e)
        {
            _presenter.OnDownItem();
        }

        private void OnEditItem(object sender, CommandEventArgs e)
        {
            // Editing of the current screen is left entirely to the presenter.
            _presenter.EditScreen();
        }

        private void OnActivate(object sender, EventArgs e)
        {
            // Wired to the control's Enter event, so the presenter is told whenever focus moves
            // into this control.
            _presenter.OnActivate();
        }

        internal void SelectProperty(object property)
        {
            // Callers pass any object; the grid shows its properties grouped by category.
            this.propertyGrid.SelectedObject = property;
            // Without this call the categories would start collapsed.
            this.propertyGrid.ExpandAllGridItems();
        }


        private void OnScaleLess(object sender, CommandEventArgs e)
        {
            NDrawingView view = panel1.Controls[0] as NDrawingView;
            if (view != null)
            {
                // The amount of each zoom step comes from NDrawingView. The TransformationsChanged
                // handler then updates the combo text.
                view.ZoomOut();
            }
        }

        private void OnScaleNone(object sender, CommandEventArgs e)
        {
            NDrawingView view = panel1.Controls[0] as NDrawingView;
            if (view != null)
            {
                // Zoom(1) restores 100%, and the combo then shows "100%".
                view.Zoom(1);
            }
        }

        private void OnScaleMore(object sender, CommandEventArgs e)
        {
            NDrawingView view = panel1.Controls[0] as NDrawingView;
            if (view != null)
            {
                // This mirrors OnScaleLess. Each of the three buttons quietly does nothing when
                // panel1 holds no drawing view.
                view.ZoomIn();
            }
        }
        #endregion
    } 
}
