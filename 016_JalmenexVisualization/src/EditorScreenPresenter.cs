/*
 * Drives the editor tab of one screen. The constructor wraps the screen in an editor property
 * object and keeps the host's tab caption in step with the screen title. Initialize builds the
 * drawing view over the screen's document, and must run before the ScreenDrawingDocument and
 * ScreenDrawingView properties return anything but null. The view's selection events then decide
 * what the host's property panel shows: the screen itself, nothing, or one control element. The
 * document's ModifiedService is started last.
 */
using System;
using System.Windows.Forms;
using Nevron.Diagram;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ProgrammableRelay;
using Jalmenex.Visualization.Presenters;

namespace Jalmenex.Visualization
{
	/// <summary>
	/// Представляет clss контроллер, реализующий логику представление для Экрана Редактора.
	/// </summary>
	public sealed class EditorScreenPresenter : BaseScreensPresenter
	{
		private readonly IVisualizationFacade _visualFacade;
		private ScreenDrawingView screenDrawingView;
		private ScreenDrawingDocument screenDrawingDocument;
		private readonly ScreenBaseProperty screenDecorator;

		internal ScreenDrawingDocument ScreenDrawingDocument { get { return screenDrawingDocument; } }
		internal ScreenDrawingView ScreenDrawingView { get { return screenDrawingView; } }

		internal EditorScreenPresenter(ScreenDevice screen, IVisualizationFacade visualFacade)
			: base(visualFacade.Host)
		{
			_visualFacade = visualFacade;
			if (screen == null)
			{
				// A null screen is rejected only after the base constructor has already read the
				// facade's host.
				throw new ArgumentException(Properties.Resources.String11);
			}

			screenDecorator = new ScreenEditorProperty(screen);
			// Each title change renames the host tab that holds the screen's container, using the
			// same caption format as the simple editor proxy uses when opening it.
			screen.TitleScreenChanged += (a, b) => visualFacade.Host.OnNameScreenChanged(String.Format(Properties.Resources.String83, screen.Title), (Control)screen.Container);
		}

		internal void EnableGrid(Control view)
		{
			_host.OnGridEnabled(view);
		}

		internal void OnScaleChanged(NComboBoxCommand command)
		{
			_host.OnChangeScaleValue(command);
		}

		internal void Initialize()
		{
			screenDrawingDocument = screenDecorator.Screen.GetScreenDocument(_visualFacade);
			screenDrawingView = new ScreenDrawingView(_host, screenDrawingDocument) { Dock = DockStyle.Fill };
			
			// This must follow the assignment above, so that the grid call receives the new view
			// rather than null.
			ScreenDrawingView.ChangeGridView(false, screenDrawingView);
			screenDrawingView.NodeDeselected += args =>
			                                    	{
			                                    		BaseElement element = args.Node as BaseElement;
			                                    		// Deselecting a duplicated element leaves the
			                                    		// property panel as it is.
			                                    		if (element != null && !element.IsDuplicated)
			                                    		{
			                                    			_host.OnItemSelected(screenDecorator);
			                                    		}
			                                    	};
			screenDrawingView.Activated += ScreenDrawingViewOnActivated;

			var cs = screenDrawingDocument.GetServiceOfType(typeof(ModifiedService));
			cs.Start();
		}

		private void ScreenDrawingViewOnActivated(object sender, EventArgs eventArgs)
		{
			// Zero selected nodes show the screen's properties and two or more clear the panel.
			// Exactly one node shows its properties only when the anchor node is a ControlElement.
			int countSelectedItems = screenDrawingView.Selection.NodesCount;

			if (countSelectedItems == 0)
			{
				_host.OnItemSelected(screenDecorator);
				return;
			}

			if (countSelectedItems > 1)
			{
				_host.SelectPropertyElement(String.Empty);
				return;
			}

			var controlElement = screenDrawingView.Selection.AnchorNode as ControlElement;
			if (controlElement != null)
			{
				_host.SelectPropertyElement(controlElement, String.Format(ExternalInterfaces.Properties.Resources.String5, controlElement.Title));
			}
		}
	}
}
