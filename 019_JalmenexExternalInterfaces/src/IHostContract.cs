/*
 * Declares the services a host application offers to plug-in modules. Modules report UI events to
 * it, such as item selection, screen renames, container changes, and scale and grid changes. They
 * also use it to manage document tabs, mark the project as modified, and look up, add, select,
 * pack and unpack variable descriptors. The interface extends IShowingMessage and
 * IDeviceDescriptor, so an implementer must supply those members as well.
 */
using System;
using Jalmenex.ProgrammableRelay;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;
using Nevron.Diagram.WinForm;
using Nevron.Diagram;
using Managers;
using Jalmenex.General;

namespace Jalmenex.ExternalInterfaces
{
	public interface IHostContract : IShowingMessage, IDeviceDescriptor
	{
		#region Свойства и методы

		IVariableDescriptor EmptyVariableDescriptor { get; }

		void OnItemSelected(IProperty property);

		void OnNameScreenChanged(string name, Control control);

		void OnDeletingContainer(Control container);

		void OnAddingContainer(Control container, string title);

		void OnChangeScaleValue(NComboBoxCommand command);

		void OnGridEnabled(object drawingView);

		/// <summary>
		/// The title is optional and defaults to null, so callers may pass only the property
		/// object.
		/// </summary>
		void SelectPropertyElement(object property, string title = null);

		CommandManager GetCommandManager();

		/// <summary>
		/// Both title and content default to null, so a call with just the view is valid.
		/// </summary>
		void SetTooltipElement(NDrawingView view, string title = null, string content = null);

		void ReinitializeLibrary(IViewPanel panel);

		void SetModifiedProject();

		ISourceData GetSourceData();

		ISourceVariables GetSourceVariables();

		IModifiedEventHandler GetModifiedEventHandler();

		/// <summary>
		/// Возвращает дескриптор переменной, которую указали в ClassWizard
		/// </summary>
		IVariableDescriptor GetVariableDescriptor(Guid idDocument, Guid idVariableDescriptor);

		/// <summary>
		/// Показывает список переменных с учётом указанного типа переменной
		/// </summary>
		bool SelectVariableDescriptor(VariableType variableType, ref IVariableDescriptor variableDescriptor);

		void UpdateTitleDocument(NDrawingDocument doc);

		/// <summary>
		/// Обновление окон
		/// 
		/// #изменённый текст программы
		/// #свойства объекта
		/// 
		/// </summary>
		void UpdateUserProgram();

		// Members the visualization module (016) calls.
		string DevicePackageLocation { get; }

		string ImagePackagePath { get; }

		/// <summary>
		/// Overload that finds a descriptor by its own id alone, unlike the earlier overload that
		/// also takes a document id.
		/// </summary>
		IVariableDescriptor GetVariableDescriptor(Guid idVariableDescriptor);

		IVariableSource GetVariableSource();

		IVariableDescriptor AddVariable(IVariableDescriptor variableDescriptor);

		void ShowWarningToUser(string message);

		string PackVariablesToString(IEnumerable<IVariableDescriptor> variables);

		/// <summary>
		/// Counterpart of PackVariablesToString, but it is asynchronous and returns a Task that
		/// must be awaited to get the descriptors.
		/// </summary>
		Task<IEnumerable<IVariableDescriptor>> UnpackVariablesFromString(string variables);

		System.Runtime.Serialization.ISurrogateSelector CreateVariableSurrogateSelector();

		void AttachToModifiedEvent(NDrawingDocument document);

		/// <summary>
		/// Counterpart of AttachToModifiedEvent for the same NDrawingDocument.
		/// </summary>
		void DetachFromModifiedEvent(NDrawingDocument document);

		IEnumerable<NUIDocument> GetDocumentTabs();

		void AddContainer(Control container, string title);

		/// <summary>
		/// Takes an NUIDocument, the type that GetDocumentTabs returns, whereas AddContainer takes
		/// a plain Control and a title.
		/// </summary>
		void ActivateContainer(NUIDocument container);

		void RemoveContainer(NUIDocument container);

		(bool IsGridEnabled, int GridStep) GetScreenGridSettings();

		/// <summary>
		/// Accepts the same pair of values that GetScreenGridSettings returns as a named tuple.
		/// </summary>
		void UpdateScreenGridSettings(bool isGridEnabled, int gridStep);

		CommandProcessor.IEventHandler GetVariableEventHandler();

		/// <summary>
		/// The visualization's own command processor is passed in as context, and a new
		/// BaseCommandProcessor for logic is returned.
		/// </summary>
		CommandProcessor.BaseCommandProcessor CreateLogicCommandProcessor(CommandProcessor.ICommandProcessor visualizationContext);

		/// <summary>
		/// Where the description's visual data (ResourceVisualObjects, ResourceButtonEvents) lives, as
		/// manifest resources (016's VisualDataProxy).
		/// </summary>
		System.Reflection.Assembly GetVisualizationResources();
		#endregion
	}
}
