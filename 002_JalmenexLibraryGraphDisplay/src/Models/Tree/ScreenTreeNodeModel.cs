/*
 * Tree node that wraps one IScreenModel, either taken from the screen editor factory or passed in.
 * The node's Text and Id read straight through to the model's Title and UniqueId.
 */
using System;
using GalaSoft.MvvmLight.Messaging;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Models.Tree
{
    public class ScreenTreeNodeModel : BaseTreeNodeModel, IScreenTreeNodeModel
    {
        protected readonly IScreenModel _screenModel;

        public ScreenTreeNodeModel(string text)
        {
            _screenModel = VisualizationAdapter.ScreenEditorFactory.CreateScreenModel(text, null);
        }

        public override string Text
        {
            get => _screenModel.Title;
            set
            {
                // A name that fails the check is ignored: the title stays, no ScreenNameChange is
                // sent and no Text change is raised.
                if (IsNewNameValid(value))
                {
                        _screenModel.Title = value;
                        Messenger.Default.Send<ScreenNameChange>(new ScreenNameChange(Id, value));
                        OnPropertyChanged("Text");
                }

            }
        }

        /// <summary>
        /// Lets Clone wrap an already built model instead of asking the factory for a new one.
        /// </summary>
        internal ScreenTreeNodeModel(IScreenModel editorModel)
        {
            _screenModel = editorModel;
        }

        public Guid Id => _screenModel.UniqueId;


        public IScreenModel ScreenModel => _screenModel;

        public override object Clone()
        {
            // The screen model is cloned through ICloneable, so it must implement that interface
            // or the cast throws InvalidCastException.
            var treeNode = new ScreenTreeNodeModel((IScreenModel)((ICloneable)this._screenModel).Clone());
            foreach (var child in this._children)
            {
                treeNode.AddChildSetParent((BaseTreeNodeModel)child.Clone());
            }
            return treeNode;
        }
    }

 }
