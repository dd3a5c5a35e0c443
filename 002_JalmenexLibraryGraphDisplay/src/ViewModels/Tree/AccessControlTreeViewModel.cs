/*
 * Tree node view model for an access control node: it exposes the screen editor model held by its
 * tree model, a default command, and read-only node text.
 */
using GalaSoft.MvvmLight;
using Jalmenex.LibraryGraphDisplay.Controls.PropertyGridEditors;
using Jalmenex.LibraryGraphDisplay.Interfaces;
using Jalmenex.LibraryGraphDisplay.Models;
using Jalmenex.LibraryGraphDisplay.Models.Tree;
using Jalmenex.LibraryGraphDisplay.Views;
using Jalmenex.LibraryGraphDisplay.Views.Trees;
using System;
using System.ComponentModel;
using Jalmenex.General.Interfaces;

namespace Jalmenex.LibraryGraphDisplay.ViewModels.Tree
{
    public partial class AccessControlTreeViewModel : BaseTreeNodeViewModel, IScreenOwner
    {
        #region Поля

        private readonly ITreeNodeCommand _defaultCommand;

        [NonSerialized]
        private readonly ILibraryComponentProvider _libraryComponentsProvider;
        private readonly AccessControlTreeNodeModel _model;

        #endregion

        #region Конструктор

        public override ITreeNodeCommand GetDefaultCommand()
        {
            return _defaultCommand;
        }

        #endregion
        #region Свойства

        /// <summary>
        /// The clone wraps a clone of the tree model but shares this node's component provider.
        /// </summary>
        public override object Clone()
        {
            return new AccessControlTreeViewModel((BaseTreeNodeModel)_treeModel.Clone(), _libraryComponentsProvider);
        }

        /// <summary>
        /// Reads ScreenModel through an "as" cast, so a tree model of another type gives null and
        /// this getter throws NullReferenceException.
        /// </summary>
        [Browsable(false)]
        public VisualEditorModel GetVisualEditorModel => (_treeModel as AccessControlTreeNodeModel).ScreenModel;

        [LocalizableDisplayName("PgText")]
        public override string Text
        {
            get
            {
                return _treeModel.Text;
            }
            // Assignments are discarded, so edits through this property leave the tree model's
            // text unchanged.
            set
            {
            }
        }

        #endregion
    }
}
