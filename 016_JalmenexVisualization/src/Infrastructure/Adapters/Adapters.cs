/*
 * Declares the abstract contract a visualization module facade fulfils toward the tree view and
 * builder. Also declares a command processor that forwards every command unchanged to a wrapped
 * processor. Subclasses of the facade supply sizing, analysis, tree loading, node selection and
 * tree-view input handling. Only InitializeAfterDeserialized has a default, and that default does
 * nothing.
 */
using System;
using VisualizationContext.Messages;
using Jalmenex.Visualization.Domain;
using Jalmenex.Visualization.ApplicationLayer;
using Jalmenex.Visualization.Presenters;
using Jalmenex.General;
using Jalmenex.General.Interfaces;
using System.Windows.Forms;
using CommandProcessor;

namespace Jalmenex.Visualization.Infrastructure.Adapters
{
    public abstract class BaseVisualizationModuleFacade
    {
        public abstract int GetVisualizationAllocatedSize(System.Collections.Generic.ICollection<byte> visualizationData, System.Collections.Generic.ICollection<byte> constantData);
        public abstract IVisualObject AnalizeVisualization(IVisualizationTree tree, IBuilderFacade buildingFacade);
        public abstract IScreenCopyPasteService CopyPasteService { get; }
        public abstract void LoadDefaultTree(IVisualizationTree tree);
        /// <summary>
        /// Empty by default, so a subclass overrides it only when it needs work done after
        /// deserialization.
        /// </summary>
        public virtual void InitializeAfterDeserialized() { }

        public abstract void SelectTreeNodes(System.Collections.Generic.IEnumerable<ITreeNodeDescription> treeNodes, IVisualizationTree visualizationTree);
       
        internal abstract void HandleTreeViewKeyDown(IVisualizationTree visualizationTree, KeyEventArgs e);
        internal abstract bool CanDropNodeToTree(IVisualizationTreeView treeView, Nevron.UI.WinForm.Controls.NLightUIItemDragDropEventArgs args);
    }

    public class LogicContextCommandProcessor : ICommandProcessor
    {
        private readonly ICommandProcessor _visualizationModule;

        public LogicContextCommandProcessor(ICommandProcessor visualizationModule)
        {
            // Rejecting null here means Handle can call the wrapped processor without any further
            // check.
            _visualizationModule = visualizationModule ?? throw new ArgumentNullException(nameof(visualizationModule));
        }

        public CommandResult Handle(Command command)
        {
            return _visualizationModule.Handle(command);
        }

    }
}
