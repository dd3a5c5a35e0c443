/*
 * Contract for a visualization module that builds byte output through a builder facade and exposes
 * a tree for an editor host.
 */
using System.Collections.Generic;

namespace Jalmenex.General.Interfaces
{
	public interface IVisualizationModule
	{
		void InitializeModule(IDisplayDescriptor displayDescriptor);

		IEnumerable<byte> Build(IBuilderFacade builderFacade);

		int GetVisualizationAllocatedSize(ICollection<byte> visualizationData, ICollection<byte> constantData);

		IVisualizationTree GetVisualizationTree(IVisualizationEditorHost editor);
	}
}
