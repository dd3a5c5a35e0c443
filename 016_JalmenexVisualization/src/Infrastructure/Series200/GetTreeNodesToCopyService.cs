using Nevron.UI.WinForm.Controls;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.Presenters;
using Jalmenex.Visualization.Views;
using System.Collections.Generic;
using System.Linq;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Infrastructure.Series200
{
	/// <summary>
	/// Picks the tree nodes to copy from the current tree view selection.
	/// </summary>
	internal sealed class GetTreeNodesToCopyService
	{
		private readonly VisualizationTreeView _treeView;

		public GetTreeNodesToCopyService(VisualizationTreeView treeView)
		{
			_treeView = treeView;
		}

		internal IEnumerable<ITreeNodeDescription> GetSelectedTreeNodes()
		{
			var selectedTreeNodes = _treeView.SelectedNodes;

			// Если это группа или последовательность, то копируем все дочерние экраны этой группы
			if (selectedTreeNodes.Count() == 1
				&& selectedTreeNodes.Select(n => n.Tag).Single() is LoopViewModel groupNode)
			{
				// A single selected group copies all of its children.
				return groupNode.Children.Cast<ITreeNodeDescription>();
			}

			// Если выбрали несколько экранов, то проверяем не вложены ли они в разные группы
			var screens = _treeView.SelectedNodes
				.Select(n => n.Tag).OfType<ITreeNodeDescription>();

			var firstGroup = screens.FirstOrDefault()?.Parent;
			// A screen with no parent never matches, which makes the whole selection invalid.
			var isAllScreensInOneGroup = screens.All(s => s.Parent?.Equals(firstGroup) ?? false);

			if (!isAllScreensInOneGroup)
				return Enumerable.Empty<ITreeNodeDescription>();

			return screens;
		}
	}
}
