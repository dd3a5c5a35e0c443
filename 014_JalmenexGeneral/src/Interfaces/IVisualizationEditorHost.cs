/*
 * Host that tracks opened visualization item views, adding, activating and removing them, and
 * supplies the component library factory.
 */
using System.Collections.Generic;

namespace Jalmenex.General.Interfaces
{
	public interface IVisualizationEditorHost
	{
		IEnumerable<IVisualizationItemView> GetOpenedEditors();
		void AddEditor(IVisualizationItemView view);
		void ActivateEditor(IVisualizationItemView view);
		void RemoveEditor(IVisualizationItemView view);
		ILibraryFactory GetComponentLibraryFactory();
	}
}
