/*
 * Runs the manager diagram, in which each screen is a shape and each screen transition a
 * connector. CreateContent builds the view, its document and the ManagerScreenShapes helper, so it
 * has to run before the toolbar handlers, Serialize, Deserialize or AnalizeVisualization use them.
 * Adding a screen or loading a diagram subscribes the presenter to each screen's content,
 * transitions and label text, which keeps shapes, connectors and titles in step. Serialize and
 * Deserialize carry the diagram as a byte array through Nevron persistency.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Nevron.Collections;
using Nevron.Diagram;
using Nevron.Diagram.Extensions;
using Nevron.Diagram.WinForm;
using Nevron.Dom;
using Nevron.Filters;
using Nevron.GraphicsCore;
using Nevron.UI.WinForm.Controls;
using Jalmenex.ExternalInterfaces;
using Jalmenex.ExternalInterfaces.Properties;
using Jalmenex.ProgrammableRelay;
using Jalmenex.ProgrammableRelay.Helper;
using Jalmenex.ProgrammableRelay.VisualStructures;
using Icons = Jalmenex.Visualization.Properties.Resources;

namespace Jalmenex.Visualization.Presenters
{
	/// <summary>
	/// Представляет cloass контроллер, реализующий логику представления для Экранов Менеджера.
	/// </summary>
	internal sealed class DiagramScreensPresenter : BaseScreensPresenter, IModifiedEventHandler
	{
        /// <summary>
        /// Serialize stores the diagram under this section name and Deserialize looks it up by the
        /// same name; data saved under another name fails to load.
        /// </summary>
        private const string NameSection = "ManagerScreens";
	    private readonly ManagerScreensView _view;
	    /// <summary>
	    /// Set once by CreateContent; Deserialize swaps only its Document.
	    /// </summary>
	    private NDrawingView _screensView;
		internal ManagerScreenShapes ManagerScreenShapes { get { return _managerScreenShapes; } }
		internal NDrawingView ScreensView { get { return _screensView; } }
		private ManagerScreenShapes _managerScreenShapes;
		private readonly ScreenShapeBaseFactory _factoryScreenShape;
		private readonly IVisualizationFacade _visualFacade;
		private readonly EditorScreenViewBaseProxy _proxyEditor;
		public DiagramScreensPresenter(ManagerScreensView view, EditorScreenViewBaseProxy proxyEditor, ScreenShapeBaseFactory factoryScreenShape, IVisualizationFacade visualFacade)
			: base(visualFacade.Host)
		{
			_view = view;
			_factoryScreenShape = factoryScreenShape;
			_visualFacade = visualFacade;
			_proxyEditor = proxyEditor;
			
		}

		internal void Initialize()
		{
            NCommand commandDelete = new NCommand(new NCommandProperties { TooltipText = Icons.String25, ImageInfo = { Image = Icons.Doc_Del } });
			commandDelete.Click += OnDeleteScreen_Click;
            // Both commands are inserted at index 0, so the add command, inserted second, ends up
            // ahead of the delete command at the start of the toolbar.
            this._view.Toolbar.Commands.Insert(0, commandDelete);

            NCommand commandInsert = new NCommand(new NCommandProperties { TooltipText = Icons.String24, ImageInfo = { Image = Icons.Doc_Add } });
			commandInsert.Click += OnAddScreen_Click;
            this._view.Toolbar.Commands.Insert(0, commandInsert);
		}

		private void OnDeleteScreen_Click(Object sender, CommandEventArgs e)
		{
			_managerScreenShapes.RemoveShapes(_screensView.Selection.Nodes);
		}

		private void OnAddScreen_Click(Object sender, CommandEventArgs e)
		{
			ScreenDevice screenDevice = new ScreenDevice();
			// The factory must yield a shape whose ScreenProperty is a ScreenShapeProperty,
			// otherwise the cast on the next line throws.
			ScreenBaseShape viewItem = _factoryScreenShape.Create(screenDevice);

			ListTransitions transitions = ((ScreenShapeProperty)viewItem.ScreenProperty).Transitions;
			
			viewItem.Update(_visualFacade);
			
			// BeginInvoke queues the shape refresh on the view's UI thread, whatever thread raises
			// the content change.
			screenDevice.ScreenContentChanged += (a, b) => _view.BeginInvoke(new Action(() => UpdateScreenShape(viewItem)));
			transitions.TransitionsChanged += OnTransitionsChanged;
			
			_managerScreenShapes.InsertShape(viewItem);
			viewItem.Labels.DefaultLabel.PropertyChanged += OnTextLabelChanged;
		}

		private void UpdateScreenShape(ScreenBaseShape screenShape)
		{
			screenShape.Update(_visualFacade);
			_screensView.SmartRefresh();
		}

		private void OnTransitionsChanged(object sender, TransitionsChangedEventArgs e)
		{
			// The sender must be a transition list whose Owner is the screen shape; both casts
			// throw otherwise.
			ListTransitions transitions = (ListTransitions)sender;
		    ScreenBaseShape viewItem = (ScreenBaseShape)transitions.Owner;

			switch (e.TransitionActions)
			{
				case TransitionActions.ChangedTransition:
					// Clearing the property view and then reselecting the same property object
					// makes the view show the changed transition afresh.
					_view.SelectProperty(null);
					_view.SelectProperty(viewItem.ScreenProperty);
					break;
				case TransitionActions.AddTransition:
					_managerScreenShapes.AddConnector(viewItem, e.Transition);
					break;
				case TransitionActions.RemoveTransition:
				case TransitionActions.RemoveConnector:
					// View events are paused while the connector is removed, so the removal runs
					// no view event handlers.
					_screensView.EventSinkService.Pause();
					_managerScreenShapes.RemoveConnectorFromTransition(e.Transition);
					_screensView.EventSinkService.Resume();
					break;
			}
		}

		/// <summary>
		/// Создает визуальный документ схемы различных типов Экрана.
		/// </summary>
		internal NDrawingView CreateContent()
		{
			NDrawingDocument drawing = new NDrawingDocument { AutoBoundsMode = AutoBoundsMode.Vertical, BackgroundStyle = { FrameStyle = { Visible = false } } };

			// The window colour is taken from the document's background fill.
			// OnScreensViewDocumentChanged repeats this for every later document.
			_screensView = new NDrawingView
			               {
			               	Dock = DockStyle.Fill,
			               	Document = drawing,
			               	GlobalVisibility = { ShowGuidelines = false, ShowPorts = false },
							Grid = { Visible = false },
			               	WindowBackColor = drawing.BackgroundStyle.FillStyle.GetPrimaryColor().ToColor(),
			               	HorizontalRuler = { Visible = false },
			               	VerticalRuler = { Visible = false },
			               	InteractiveAppearance =
			               		{
			               			SelectedStrokeStyle = new NStrokeStyle(1.2f, Color.Blue),
			               			SelectedTextFillStyle = new NColorFillStyle(Color.Blue)
			               		}
			               };

			_screensView.ReplaceTool(NDWFR.ToolContextMenu, new ContextMenuTool(new Factories.DeleteCommandsFactory(_screensView, null)), true);
			// The helper is created only after the view exists, because it is handed the view.
			_managerScreenShapes = new ManagerScreenShapes(_screensView, _visualFacade);

			_screensView.NodeSelected += viewScreens_NodeSelected;
			_screensView.NodeDeselected += ViewScreensOnNodeDeselected;

			// The first document is wired through the same method that Deserialize uses for loaded
			// documents.
			OnScreensViewDocumentChanged(drawing);

			return _screensView;
		}

		private void OnScreensViewDocumentChanged(NDrawingDocument drawing)
		{
			if (drawing == null) return;

			_screensView.WindowBackColor = drawing.BackgroundStyle.FillStyle.GetPrimaryColor().ToColor();
			// Registers a ModifiedService on the document with this presenter as its handler.
			// AttachToModifiedEvent and DetachFromModifiedEvent below are the
			// IModifiedEventHandler side of that service.
			drawing.ServiceManager.AddService(new ModifiedService(drawing, new[] { this }));
			// Double-clicking a screen shape opens that screen in whatever editor the proxy
			// provides.
			drawing.EventSinkService.NodeDoubleClick += OnEventSinkServiceDoubleClick;
			_managerScreenShapes.AttachToDocumentEvents(drawing);
		}

		private void OnEventSinkServiceDoubleClick(NNodeViewEventArgs args)
		{
			ScreenBaseShape screenShape = args.Node as ScreenBaseShape;
			if (screenShape != null)
			{
				_proxyEditor.EditScreen(screenShape.ScreenProperty.Screen, _visualFacade);
			}
		}

		private void ViewScreensOnNodeDeselected(NNodeEventArgs args)
		{
			_view.SelectProperty(null);
		}

		void viewScreens_NodeSelected(NNodeEventArgs args)
		{
			ScreenBaseShape screenShape = args.Node as ScreenBaseShape;
			// Selecting a connector or any other node that is not a screen shape leaves the
			// property view as it is.
			if (screenShape == null) return;

			_view.SelectProperty(screenShape.ScreenProperty);
		}

		internal void OnUpItem()
		{
			_managerScreenShapes.MoveUpShape(_screensView.Selection.Nodes);
		}

		internal void OnDownItem()
		{
			_managerScreenShapes.MoveDownShape(_screensView.Selection.Nodes);
		}

		internal void OnActivate()
		{
			_screensView.Focus();
		}

		internal void EditScreen()
		{
			// Opens an editor for each selected screen shape in turn; other selected nodes are
			// filtered out.
			foreach (ScreenBaseShape screenShape in _screensView.Selection.Nodes.Filter(new NInstanceOfTypeFilter(typeof(ScreenBaseShape))))
			{
				_proxyEditor.EditScreen(screenShape.ScreenProperty.Screen, _visualFacade);
			}
		}

        /// <summary>
        /// Returns a byte array boxed as object. Deserialize casts its argument back to byte[], so
        /// it accepts only bytes in this format.
        /// </summary>
        internal object Serialize()
        {
            NPersistentDocument persistDoc = new NPersistentDocument();

            NPersistencyManager persistencyManager = new NPersistencyManager { PersistentDocument = persistDoc };
            persistDoc.Sections.Add(new NPersistentSection(NameSection, _screensView.Document));

            using (MemoryStream stream = new MemoryStream())
            {
                persistencyManager.SaveToStream(stream);
                return stream.ToArray();
            }
        }

        internal void Deserialize(Object data)
        {
            NPersistencyManager persistencyManager = new NPersistencyManager();

            using (MemoryStream stream = new MemoryStream((byte[])data))
            {
                persistencyManager.PersistentDocument = new NPersistentDocument();

                // Unreadable data, or a stream without the ManagerScreens section, ends in an
                // InvalidOperationException before the view's document is replaced.
                if (!persistencyManager.LoadFromStream(stream))
                    throw new InvalidOperationException(Icons.String79);

                NPersistentSection section = persistencyManager.PersistentDocument.Sections.GetByName(NameSection);

                if (section == null)
                    throw new InvalidOperationException(Icons.String80);

                // The section object must be a drawing document. It replaces the view's document
                // and is wired the same way as the first document.
                NDrawingDocument loadedDocument = (NDrawingDocument)section.Object;
                _screensView.Document = loadedDocument;
                OnScreensViewDocumentChanged(loadedDocument);
            }

            // Reinitialize runs after the new document is in place. Only then does the loop
            // repeat, for each loaded shape, the subscriptions that OnAddScreen_Click makes for
            // new screens.
            _managerScreenShapes.Reinitialize();

            foreach (ScreenBaseShape screenShape in _managerScreenShapes.GetScreenShapes())
            {
                ListTransitions transitions = ((ScreenShapeProperty)screenShape.ScreenProperty).Transitions;
                transitions.TransitionsChanged += OnTransitionsChanged;
                screenShape.Labels.DefaultLabel.PropertyChanged += OnTextLabelChanged;

                ScreenBaseShape tmp = screenShape;
                screenShape.ScreenProperty.Screen.ScreenContentChanged += (a, b) => _view.BeginInvoke(new Action(() => UpdateScreenShape(tmp)));
            }
        }

		private static void OnTextLabelChanged(NNodePropertyEventArgs args)
		{
			NLabel value = (NLabel)args.Node;
			ScreenBaseShape screenShape = (ScreenBaseShape)value.Shape;

			// The title is written only when it differs from the label text under a
			// current-culture comparison; a label and a title that are already equal leave the
			// title untouched.
			if (!String.Equals(screenShape.ScreenProperty.Title, screenShape.Labels.DefaultLabel.Text, StringComparison.CurrentCulture))
			{
				screenShape.ScreenProperty.Title = screenShape.Labels.DefaultLabel.Text;
			}
		}

		internal IEnumerable<ScreenDevice> GetScreens()
		{
			// A lazy projection in the order that GetScreenShapes yields. AnalizeVisualization
			// relies on that order for screen numbers.
			return _managerScreenShapes.GetScreenShapes().Select(item => item.ScreenProperty.Screen);
		}

		internal VisualBaseObject AnalizeVisualization(BuildingFacade buildingFacade)
		{
            var screensVisual = new List<VisualBaseProperty>();

            Int32 i = 0;
		    // Numbers screens by position, because i++ runs once per element as ToDictionary
		    // enumerates: with screens A, B and C the map is A→0, B→1, C→2. The same screen
		    // appearing twice makes ToDictionary throw.
		    var screens = GetScreens().ToDictionary(screen => screen, screen => i++);
					 
			IHostContract host = _visualFacade.Host;
			foreach (ScreenBaseShape screenShape in _managerScreenShapes.GetScreenShapes())
			{
                var screenProperty = (ScreenShapeProperty)screenShape.ScreenProperty;
				List<VisualBaseProperty> visual = new List<VisualBaseProperty>();
				ISourceVariables sourceVariables = host.GetSourceVariables();
				foreach (ControlElement controlElement in screenProperty.Screen.GetScreenElements<ControlElement>(host))
				{
					visual.AddRange(controlElement.GetVisualObject(buildingFacade, sourceVariables));
				}

			    // Transitions whose target is ScreenDevice.Empty are skipped. For the others, the
			    // target screen's number comes from the map above, and a screen missing from the
			    // map yields -1. The projection is lazy, so these lookups run only when the
			    // sequence is enumerated.
			    var transitionsVisual = screenProperty.Transitions.Where(transition => !Object.ReferenceEquals(transition.NumberScreen.Value, ScreenDevice.Empty))
			                                          .Select(
			                                          	item =>
			                                          	new TransitionVisualObject(item.GetBindingToScreen(buildingFacade, screen =>
			                                          	                                                                   	{
			                                          	                                                                   		Int32 number;
			                                          	                                                                   		return screens.TryGetValue(screen, out number) ? number : -1;
			                                          	                                                                   	}), item.GetBindingToCondition(buildingFacade)));

			    screensVisual.Add(new ScreenVisualObject(transitionsVisual, visual, new ConstantProperty(1, 1, VariableType.UInt32)));
			}

			DeviceDescription deviceDescription = host.GetDeviceDescription();
            // The result pairs the per-screen objects, in GetScreenShapes order, with the display
            // of the host's device family.
            return new VisualizationStructure(screensVisual, deviceDescription.DeviceFamily.Display);
		}

		public void AttachToModifiedEvent(NDrawingDocument doc)
		{
			// Each call adds one subscription, so two calls without a detach mark the project
			// modified twice per change. DetachFromModifiedEvent removes one subscription.
			doc.Modified += OnDocumentModified;
		}

		private void OnDocumentModified(NDocumentEventArgs args)
		{
			// Any modification of an attached document marks the whole project as modified in the
			// host.
			_host.SetModifiedProject();
		}

		public void DetachFromModifiedEvent(NDrawingDocument doc)
		{
			doc.Modified -= OnDocumentModified;
		}
	}
}
