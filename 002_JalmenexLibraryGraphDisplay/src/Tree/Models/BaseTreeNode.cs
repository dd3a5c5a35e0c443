/*
 * Common base for nodes of the screens tree that keeps the title, description, parent link and
 * child list, and raises PropertyChanged when they change. Renames and moves go through
 * ValidateNameChange, which keeps sibling titles unique by appending a copy suffix. Description
 * edits also post a TreeNodeDescriptionChangedMessage when a messenger was given. Subclasses
 * decide whether renaming is allowed, which icon is shown and where a node may move.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models;

public abstract class BaseTreeNode : ITreeNode, INotifyPropertyChanged
{
    protected string _title;
    protected string _description;
    private readonly IMessenger _messenger;
    private ITreeNode? _parent;

    [Browsable(false)] public virtual Guid Id { get; } = Guid.NewGuid();

    protected BaseTreeNode(string title, string description, IMessenger? messenger = null)
    {
        _title = title;
        _description = description;
        _messenger = messenger!;
    }

    #region INotifyPropertyChanged

    public event PropertyChangedEventHandler? PropertyChanged;

    #endregion

    #region ITreeNode

    [LocalizableDisplayName(nameof(Resources.Title))]
    [LocalizableCategory(nameof(Resources.Parameters))]
    public virtual string Title
    {
        get => _title;
        set
        {
            if (!CanRenameNode)
            {
                return;
            }

            _title = ValidateNameChange(value);
            OnPropertyChanged(nameof(Title));
        }
    }

    [Browsable(false)]
    public virtual string FullName
    {
        // Builds a dotted path from the parent chain and trims the leading dot left by a parent
        // with an empty FullName; for example, group Main under the root gives Main, and its
        // screen Start gives Main.Start.
        get => (Parent?.FullName + "." + Title).TrimStart('.');
    }

    [LocalizableDisplayName(nameof(Resources.Description))]
    [LocalizableCategory(nameof(Resources.Parameters))]
    public string Description
    {
        get => _description;
        set
        {
            if (_description == value)
            {
                return;
            }

            _description = value;
            OnPropertyChanged(nameof(Description));
            OnDescriptionChanged(_description);
        }
    }

    /// <summary>
    /// Appends without detaching the child from a previous parent and without checking its title,
    /// unlike the positional overload.
    /// </summary>
    public void AddChild(ITreeNode child)
    {
        _children.Add(child);
        ((BaseTreeNode) child)._parent = this;
    }

    public void AddChild(ITreeNode child, int position)
    {
        // The child is detached from its current parent first, so a move within the same parent
        // leaves no duplicate.
        child.Parent?.Children.Remove(child);
        ((BaseTreeNode) child)._parent = this;
        // -1 or a position beyond the end appends; a position equal to Count goes to Insert, which
        // also appends.
        if (position == -1 || _children.Count < position)
        {
            _children.Add(child);
            return;
        }

        _children.Insert(position, child);
    }

    [Browsable(false)]
    public ITreeNode? Parent
    {
        get => _parent;
        protected set
        {
            _parent = value;
            OnPropertyChanged(nameof(Parent));
        }
    }

    [Browsable(false)]
    public IList<ITreeNode> Children
    {
        get => _children;
    }

    public void MoveTo(ITreeNode newParent, int position)
    {
        newParent.AddChild(this, position);
        // Reassigning the title after the move reruns the uniqueness check against the new
        // siblings, and for subclasses that override Title it runs through their setter.
        Title = ValidateNameChange(Title);
    }

    #endregion

    protected virtual void OnDescriptionChanged(string description)
    {
        _messenger?.Send(new TreeNodeDescriptionChangedMessage(Id, description));
    }

    protected void OnPropertyChanged(string propertyName)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// Empty or whitespace names keep the current title. A clash with any other sibling appends the
    /// copy suffix in parentheses and checks again, so Main becomes Main(suffix), then
    /// Main(suffix)(suffix) if that also exists.
    /// </summary>
    protected string ValidateNameChange(string newName)
    {
        if (string.IsNullOrWhiteSpace(newName))
        {
            return _title;
        }

        if (_parent is null)
        {
            return newName;
        }

        var hasNodeWithSameName = _parent.Children
            .Where(c => c != this)
            .Any(c => c.Title == newName);
        if (!hasNodeWithSameName)
        {
            return newName;
        }

        return ValidateNameChange(newName + "(" + Resources.CopyOfEntity + ")");
    }

    #region Properties

    protected List<ITreeNode> _children = new();
    protected virtual bool CanRenameNode => true;
    [Browsable(false)] public abstract Image Image { get; }

    #endregion

    #region ITreeNode

    public abstract bool CanMoveTo(ITreeNode newParent, int position);

    #endregion
}
