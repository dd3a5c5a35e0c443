/*
 * Supplies one shared IScreensManagerView whose operations all throw NotSupportedException, except
 * Dispose, which does nothing.
 */
using System;
using System.Collections.Generic;

using Jalmenex.General.Interfaces;
using Jalmenex.Visualization.Domain;


namespace Jalmenex.Visualization
{
	internal sealed class EmptyManagerScreensView: IScreensManagerView
	{
		/// <summary>
		/// Private, so Instance is the only object of this type.
		/// </summary>
		private EmptyManagerScreensView()
		{
		}

		public static IScreensManagerView Instance { get; } = new EmptyManagerScreensView();


		/// <summary>
		/// Any call from here through GetAllocatedSize fails at run time.
		/// </summary>
		public void ShowDefaultPage() { throw new NotSupportedException(); }
		public IEnumerable<ITreeNodeDescription> GetTreeNodeDescriptions() { throw new NotSupportedException(); }
		public void ResetData() { throw new NotSupportedException(); }
		public IEnumerable<Byte> Serialize() { throw new NotSupportedException(); }
		public void Deserialize(IEnumerable<Byte> data) { throw new NotSupportedException(); }
		public IVisualObject AnaliseVisualization(IBuilderFacade buildingFacade) { throw new NotSupportedException(); }
		public Int32 GetAllocatedSize(ICollection<Byte> visualizationData, ICollection<Byte> constantData) { throw new NotSupportedException(); }

		/// <summary>
		/// Empty, so disposing the shared instance is harmless and can be repeated.
		/// </summary>
		public void Dispose() { }
	}
}
