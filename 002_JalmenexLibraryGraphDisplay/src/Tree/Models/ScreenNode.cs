/*
 * Shows a single screen in the project tree by wrapping its graphic screen model. Title and id
 * come straight from that model, so the tree and the editor share one name. A rename is validated,
 * written to the model, announced through the messenger and raised as a property change. Screens
 * can only be moved under group nodes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using GalaSoft.MvvmLight.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Properties;
using Jalmenex.LibraryGraphDisplay.ScreensTransitions.Editor;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models
{
    public class ScreenNode : BaseTreeNode, IScreenTreeNodeModel
    {
        protected readonly IGraphicScreen _editorModel;
        private readonly IMessenger _messenger;

        public ScreenNode(string title, IGraphicScreen editorModel, IMessenger messenger,
            IGraphicEditor editor)
            : base(title, Resources.Screen)
        {
            _editorModel = editorModel;
            _messenger = messenger;
            Editor = editor;
        }

        public override string Title
        {
            get => _editorModel.Title;
            set
            {
                // Unlike the group node, there is no same-value check. Every assignment validates,
                // writes, sends a message and raises `PropertyChanged`.
                _editorModel.Title = ValidateNameChange(value);

                // `_editorModel.Title` is read back after the write, so the message carries the
                // validated name.
                _messenger.Send(new ScreenNameChangeMessage(Id, _editorModel.Title, FullName));

                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The id belongs to the screen model, so rename messages and lookups by id refer to the
        /// screen itself rather than a separate tree id.
        /// </summary>
        public override Guid Id => _editorModel.Id;

        [Browsable(false)]
        public IGraphicScreen ScreenModel => _editorModel;

        public override Image Image => Resources.Screen_16;

        public override bool CanMoveTo(ITreeNode newParent, int position)
        {
            // The position is ignored, and only a group can be a parent.
            return newParent is GroupNode;
        }

        [Editor(typeof(TransitionsEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(TransitionsPropertyConverter))]
        [LocalizableDisplayName("Transitions")]
        public IEnumerable<ITransition> ScreenTransitions
        {
            // The getter always reflects the model's current transitions.
            get => _editorModel.Transitions;
            // The assigned value is not stored. A set only raises `PropertyChanged` so that
            // bindings re-read the getter.
            set => OnPropertyChanged();
        }

        [Browsable(false)]
        public IGraphicEditor Editor { get; }
    }
}
