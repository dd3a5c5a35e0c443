/*
 * Tree node for the access-levels screen. It owns a VisualEditorModel titled with the
 * access-levels resource string and an AccessLevelsModel alongside it. The descriptor, component
 * provider and variable selector are handed to the editor at construction. SetNonSerializedFields
 * hands them to the existing editor again before calling the base node. Clone copies the editor,
 * reuses the same AccessLevelsModel reference and clones each child under the new node.
 */
using Jalmenex.General.Interfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.LibraryGraphDisplay.ViewModels;
using Jalmenex.ProgrammableRelayGeneral.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.Models.Tree
{
    public class AccessControlTreeNodeModel : BaseTreeNodeModel
    {
        private readonly VisualEditorModel _screenModel;
        private readonly AccessLevelsModel _accessLevelsModel;
        public AccessControlTreeNodeModel(IDisplayDescriptor displayDescriptor, CommonResources resources, ILibraryComponentProvider libraryComponentsProvider, ProgrammableRelay.ISelectVariableDescriptor selectVariableDescriptor)
        {

            _text = LibraryGraphDisplay.Properties.Resources.AccessLevelsName;
            // The editor receives the node text as its title, so _text has to be assigned before
            // this line.
            _screenModel = new VisualEditorModel(_text, displayDescriptor, resources, libraryComponentsProvider, selectVariableDescriptor);
            _accessLevelsModel = new AccessLevelsModel(LibraryGraphDisplay.Properties.Resources.AccessLevelsName);
            _screenModel.Title = LibraryGraphDisplay.Properties.Resources.AccessLevelsName;
        }

        /// <summary>
        /// Used by Clone: the access-levels model is set by the overload below.
        /// </summary>
        private AccessControlTreeNodeModel(VisualEditorModel editorModel)
        {
            _text = LibraryGraphDisplay.Properties.Resources.AccessLevelsName;
            _screenModel = editorModel;
        }

        /// <summary>
        /// Chains to the single-argument constructor, so the text and editor are set before the
        /// access-levels model is attached.
        /// </summary>
        private AccessControlTreeNodeModel(VisualEditorModel editorModel, AccessLevelsModel accessLevelsModel) : this(editorModel)
        {
            _accessLevelsModel = accessLevelsModel;
        }



        public VisualEditorModel ScreenModel => _screenModel;

        public AccessLevelsModel AccessLevels => _accessLevelsModel;

        /// <summary>
        /// Sets the provider, descriptor and variable selector on the existing editor in place,
        /// then calls the base implementation with the same arguments.
        /// </summary>
        public override void SetNonSerializedFields(IDisplayDescriptor displayDescriptor, ILibraryComponentProvider libraryComponentProvider, ProgrammableRelay.ISelectVariableDescriptor selectVariableDescriptor)
        {
            _screenModel.LibraryComponentsProvider = libraryComponentProvider;
            _screenModel.InitDisplayDescriptor(displayDescriptor);
            _screenModel.SelectVariableDescriptor = selectVariableDescriptor;
            base.SetNonSerializedFields(displayDescriptor, libraryComponentProvider, selectVariableDescriptor);
        }

        public override object Clone()
        {
            // The editor is deep-cloned through its own Clone, which gives it a new UniqueId. The
            // AccessLevelsModel is passed on as the same instance.
            var treeNode = new AccessControlTreeNodeModel((VisualEditorModel)_screenModel.Clone(), _accessLevelsModel);
            // Each child is cloned recursively and attached to the new node through
            // AddChildSetParent.
            foreach(var child in _children)
                treeNode.AddChildSetParent((BaseTreeNodeModel)child.Clone());
            return treeNode;
        }
    }
}
