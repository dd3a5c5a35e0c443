/*
 * Shows a screen editor view as a tab and adds toolbar commands that toggle a drawing grid and set
 * its step. The grid settings live in one static view model that every editor shares. A toolbar
 * action changes the shared setting and passes it to the panel content when that content
 * implements IGridOwnerView. Change events from the shared settings update this editor's own
 * commands. The grid handlers use the command fields without null checks, so the toolbar must be
 * enumerated before they can run. Exceptions raised while applying a setting are shown through the
 * host and are not rethrown.
 */
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Interfaces;
using Jalmenex.Visualization.Infrastructure.Adapters;
using Jalmenex.Visualization.Properties;
using System.Drawing;
using Jalmenex.General.Interfaces;
using Jalmenex.General;

namespace Jalmenex.Visualization.Presenters
{
    /// <summary>
    /// Презентер редактора экрана сетевого узла.
    /// </summary>
    internal sealed class ModuleScreenEditorPresenter : BaseVisualizationItemEditorPresenter
    {
        /// <summary>
        /// Интерфейс редактора.
        /// </summary>
        private readonly IVisualizationItemView _editorView;

        /// <summary>
        /// This is a single static instance, so a change made in one editor raises events that
        /// every subscribed editor reflects in its own toolbar.
        /// </summary>
        public static readonly GridSettingsViewModel GridSettingsViewModel = new GridSettingsViewModel();

        /// <summary>
        /// Контент экрана.
        /// </summary>
        private System.Windows.Forms.Control? _content;

        /// <summary>
        /// Команда, переключающая видимость рабочей сетки.
        /// </summary>
        private NCommand? _changeGridVisibilityCommand;

        /// <summary>
        /// Команда, задающая шаг рабочей сетки.
        /// </summary>
        private NComboBoxCommand? _changeGridScaleCommand;

        public override IDocument Document => _editorView.Document;

        public override string Title => _editorView.Document.Title;

        public ModuleScreenEditorPresenter(IVisualizationItemView editorView, IHostContract host)
            : base(host)
        {
            _editorView = editorView;
            // The selection is read from the view each time the event fires; the event arguments
            // are ignored.
            _editorView.SelectionChanged += (a, b) => OnVisualizationItemViewSelectionChanged(_editorView.GetSelectedElements());
            // The grid settings are static: the handlers go with the view, disposed when its tab is
            // closed, so a closed editor is not kept alive by them.
            if (editorView is System.ComponentModel.IComponent component)
                Managers.DisposedComponent.Register(component, () =>
                {
                    GridSettingsViewModel.GridVisibilityChanged -= OnGridVisibilityChanged;
                    GridSettingsViewModel.GridStepChanged -= OnGridStepChanged;
                });
        }

        internal override System.Windows.Forms.Control GetContent()
        {
            // The view is cast to a Control on the first call and the result is cached; a view
            // that is not a Control makes this cast throw.
            return _content ?? (_content = (System.Windows.Forms.Control)_editorView);
        }

        /// <summary>
        /// Дает команды для панели инструментов.
        /// </summary>
        /// <returns>Команды для панели инструментов.</returns>
        internal override IEnumerable<NCommand> GetToolbarCommands()
        {
            _changeGridVisibilityCommand = new NCommand(new NCommandProperties
                                                                {
                                                                    BeginGroup = true,
                                                                    TooltipText = Resources.ChangeGridVisibility
                                                                });
            _changeGridVisibilityCommand.Properties.ImageInfo.Image = Resources.Grid_16;
            _changeGridVisibilityCommand.Click += OnChangeGridVisibilityButtonClick;
            // The initial checked state comes from the shared settings, so a newly opened editor
            // matches the other editors.
            _changeGridVisibilityCommand.Checked = GridSettingsViewModel.IsGridEnabled;
            yield return _changeGridVisibilityCommand;

            _changeGridScaleCommand = new NComboBoxCommand();
            _changeGridScaleCommand.ControlText = Resources.KeyNotFound;
            _changeGridScaleCommand.Editable = true;
            _changeGridScaleCommand.ListProperties.ColumnOnLeft = false;
            _changeGridScaleCommand.PrefferedWidth = 60;
            _changeGridScaleCommand.Properties.ShowArrowStyle = ShowArrowStyle.Always;
            _changeGridScaleCommand.Properties.TooltipText = Resources.GridStep;

            // This adds 16 entries: 2px, 4px, and so on up to 32px.
            for (int i = 2; i <= 32; i += 2)
                _changeGridScaleCommand.Items.Add($"{i}px");

            // Both Leave and Click commit the typed text, so a value edited by hand is applied
            // when focus leaves the box, not only when an item is picked.
            _changeGridScaleCommand.HostedControl.Leave += OnChangeGridScaleLeave;
            _changeGridScaleCommand.Click += OnChangeGridScaleClick;
            _changeGridScaleCommand.ControlText = $"{GridSettingsViewModel.GridStep}px";
            // The step box is disabled while the grid is hidden; OnGridVisibilityChanged keeps
            // this in step later.
            _changeGridScaleCommand.Enabled = GridSettingsViewModel.IsGridEnabled;

            yield return _changeGridScaleCommand;

            // The grid subscriptions below run only after the caller has enumerated the whole
            // sequence, including the base commands. A partial enumeration leaves the toolbar
            // unsubscribed, and a repeated full enumeration replaces the earlier subscriptions.
            foreach (var command in base.GetToolbarCommands())
                yield return command;

            // Removing a handler that is not subscribed does nothing, so these removals are
            // harmless on the first full enumeration.
            GridSettingsViewModel.GridVisibilityChanged -= OnGridVisibilityChanged;
            GridSettingsViewModel.GridStepChanged -= OnGridStepChanged;
            GridSettingsViewModel.GridVisibilityChanged += OnGridVisibilityChanged;
            GridSettingsViewModel.GridStepChanged += OnGridStepChanged;
        }

        private void OnChangeGridScaleClick(object? sender, CommandEventArgs e)
        {
            OnGridStepChangedByUser();
        }

        private void OnChangeGridScaleLeave(object? sender, EventArgs e)
        {
            OnGridStepChangedByUser();
        }

        private void OnGridVisibilityChanged(object? sender, EventArgs e)
        {
            _changeGridVisibilityCommand!.Checked = GridSettingsViewModel.IsGridEnabled;
            _changeGridScaleCommand!.Enabled = GridSettingsViewModel.IsGridEnabled;
        }

        private void OnGridStepChanged(object? sender, EventArgs e)
        {
            _changeGridScaleCommand!.ControlText = $"{GridSettingsViewModel.GridStep}px";
        }

        private void OnChangeGridVisibilityButtonClick(object? sender, CommandEventArgs e)
        {
            // The content is found through the panel that owns the clicked command. If that
            // content does not implement IGridOwnerView, only the shared flag changes.
            object content = PanelCommands.GetPanelCommands(e.Command).Content;

            var gridOwnerView = content as IGridOwnerView;
            try
            {
                // The shared flag is flipped before the view is told. If ChangeGridVisibility
                // throws, the flag stays flipped and the message is shown.
                GridSettingsViewModel.IsGridEnabled = !GridSettingsViewModel.IsGridEnabled;
                gridOwnerView?.ChangeGridVisibility(GridSettingsViewModel.IsGridEnabled);
            }
            catch (Exception ex)
            {
                // GetBaseException gives the innermost exception, so the user sees the root cause
                // rather than a wrapper message.
                Host.ShowMessage(message: ex.GetBaseException().Message,
                                 image: JalmenexSystemImages.Exclamation);
            }
        }

        private void OnGridStepChangedByUser()
        {
            object content = PanelCommands.GetPanelCommands(_changeGridScaleCommand).Content;

            var gridOwnerView = content as IGridOwnerView;
            try
            {
                // Typed values from 2 to 1000 inclusive are accepted, which is wider than the
                // list's 32px maximum. For example, "48 px" becomes "48px" and then "48", which is
                // accepted. "1px" gives 1, which is rejected.
                if (int.TryParse(GetRawGridStepValue(_changeGridScaleCommand!.ControlText!), out var result) &&
                    result >= 2 && result <= 1000)
                {
                    // The shared step is written and passed to the view only when it actually
                    // differs, so picking the current value does not redraw the grid.
                    if (GridSettingsViewModel.GridStep != result)
                    {
                        GridSettingsViewModel.GridStep = result;
                        gridOwnerView?.ChangeGridStep(result);
                    }

                    // The box text is rewritten in both branches from the shared step. This
                    // normalises accepted text to "<n>px" and reverts rejected input such as "abc"
                    // to the current step.
                    OnGridStepChanged(this, EventArgs.Empty);
                }
                else
                    OnGridStepChanged(this, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                Host.ShowMessage(message: ex.GetBaseException().Message,
                                 image: JalmenexSystemImages.Exclamation);
            }
        }

        private static string GetRawGridStepValue(string userInput)
        {
            // Every space is removed, so "16 px" and " 16px" both reduce to "16px".
            string checkedUserInput = userInput.Replace(" ", string.Empty);
            if (!checkedUserInput.EndsWith("px"))
                return checkedUserInput;
            // The range drops the last two characters, the "px" suffix. Input of just "px" leaves
            // an empty string, which then fails to parse and is reverted.
            return checkedUserInput[..^2];
        }
    }
}
