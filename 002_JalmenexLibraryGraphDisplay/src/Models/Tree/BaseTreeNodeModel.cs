/*
 * Abstract base for named tree nodes that hold a parent link, a description and a bindable list of
 * children. Text changes are accepted only when no sibling already has that text, and accepted
 * changes raise PropertyChanged. FullName walks up the parent chain to build a dotted path.
 * SetNonSerializedFields pushes the same descriptors down through every descendant, and subclasses
 * supply Clone.
 */
namespace Jalmenex.LibraryGraphDisplay.Models.Tree
{
    using System.Linq;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System;
    using System.ComponentModel;
    using Jalmenex.General.Interfaces;
    using Jalmenex.LibraryGraphDisplay.Interfaces;
    using Jalmenex.ProgrammableRelay;

    public abstract class BaseTreeNodeModel : ICloneable, INotifyPropertyChanged
    {
        #region fields

        protected BaseTreeNodeModel _parent;
        protected string _text = "";
        protected string _description = "";
        /// <summary>
        /// BindingList lets bound views see children being added and removed; the Children property
        /// hands out this same list.
        /// </summary>
        protected BindingList<BaseTreeNodeModel> _children = new BindingList<BaseTreeNodeModel>();

        #endregion fields

        #region modelProperties

        public virtual string Text 
        { 
            get 
            {
                return _text;
            }
            set 
            {
                // A rejected name is dropped silently, with no exception and no event.
                if (IsNewNameValid(value)) 
                {
                    _text = value;
                    OnPropertyChanged("Text");
                }
            }
        }
        public string FullName 
        { 
            get 
            {
                // A root gives null + "." + "A" = ".A", which TrimStart turns into "A"; its child
                // "B" then gives "A.B".
                return (Parent?.FullName + "." + Text).TrimStart('.');
            }
        }
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        /// <summary>
        /// Sibling names are not checked here, so a duplicate can enter the tree through this path.
        /// </summary>
        public void AddChildSetParent(BaseTreeNodeModel child)
        {
            this._children.Add(child);
            child.SetParent(this);
        }

        private void SetParent(BaseTreeNodeModel parent) => _parent = parent;
        #endregion modelProperties

        #region common tree properties
        #region Tree properties
        public BaseTreeNodeModel Parent 
        {
            get
            {
                return _parent;
            }
        }

        /// <summary>
        /// Items added straight to this list get no parent link; AddChildSetParent sets both.
        /// </summary>
        public BindingList<BaseTreeNodeModel> Children 
        { 
            get 
            {
                return _children;
            }
        }
        #endregion Tree properties
        #endregion common tree properties
        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        
        #region public methods

        public abstract object Clone();

        public virtual void SetNonSerializedFields(IDisplayDescriptor displayDescriptor, 
                                                   ILibraryComponentProvider libraryComponentProvider, 
                                                   ISelectVariableDescriptor selectVariableDescriptor)
        {
            // The base does no work of its own; it only recurses depth-first into each child.
            foreach (var child in _children)
                child.SetNonSerializedFields(displayDescriptor, libraryComponentProvider, selectVariableDescriptor);
        }
        #endregion public methods
        #region protoected methods

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected bool IsNewNameValid(string value)
        {
            // The node itself is among its parent's children, so setting its current text again is
            // rejected as well.
            return _parent == null ? true : 
                                     !_parent.Children.OfType<BaseTreeNodeModel>().Any(m => m.Text == value);
        }
        #endregion protoected methods
        #region constructors

        protected BaseTreeNodeModel()
        {
        }
        #endregion constructors
    }
}
