/*
 * Holds common state for tree nodes: title, description, parent link and an ordered children list,
 * with property-change notification. Renames and moves both go through ValidateNameChange, which
 * keeps a title unique among siblings by appending a copy suffix. Description edits raise
 * PropertyChanged and, when a messenger was supplied, a TreeNodeDescriptionChangedMessage with the
 * node Id. Subclasses decide renaming (CanRenameNode) and moving (CanMoveTo).
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using CommunityToolkit.Mvvm.Messaging;
using Jalmenex.GraphicInterfaces;
using Jalmenex.LibraryGraphDisplay.Classes;
using Jalmenex.LibraryGraphDisplay.ControlsProperties.Editors.ColorSelection;
using Jalmenex.LibraryGraphDisplay.DomainLayer.Enums;
using Jalmenex.LibraryGraphDisplay.Properties;

namespace Jalmenex.LibraryGraphDisplay.Tree.Models
{
  /// <summary>
  ///   Базовая модель любого уровня дерева
  /// </summary>
  public abstract class BaseTreeNode : ITreeNode
  {
    protected string _title;
    protected string _description;
    private readonly IMessenger _messenger;

    private ITreeNode _parent;

    protected List<ITreeNode> _children = new List<ITreeNode>();

    /// <summary>
    /// A fresh Guid per instance; screen nodes override it with their screen model's Id.
    /// </summary>
    [Browsable(false)] public virtual Guid Id { get; } = Guid.NewGuid();

    protected BaseTreeNode(string title, string description, IMessenger? messenger = null)
    {
      _title = title;
      _description = description;
      _messenger = messenger;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    ///   Заголовок группы
    /// </summary>
    [LocalizableDisplayName("Title")]
    [LocalizableCategory("Parameters")]
    public virtual string Title
    {
      get
      {
        return _title;
      }

      set
      {
        // Non-renamable nodes ignore the assignment silently and raise no notification.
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
      get
      {
        // The root's FullName is empty, so leading dots are trimmed. A group A under the root
        // gives ".A", then "A", and screen S inside it gives "A.S".
        return (Parent?.FullName + "." + Title).TrimStart('.');
      }
    }

    /// <summary>
    ///   Описание
    /// </summary>
    [LocalizableDisplayName("Description")]
    [LocalizableCategory("Parameters")]
    public string Description
    {
      get
      {
        return _description;
      }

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

    public void AddChild(ITreeNode child)
    {
      // Sets the backing field directly, so no Parent change notification is raised. The child is
      // not removed from any previous parent here.
      _children.Add(child);
      (child as BaseTreeNode)._parent = this;
    }

    public void AddChild(ITreeNode child, int position)
    {
      child.Parent?.Children.Remove(child);
      (child as BaseTreeNode)._parent = this;
      // Position -1 or beyond the count appends. With 3 children, position 5 adds at index 3, and
      // position 1 inserts before the former second child. Other negative values reach
      // List.Insert, which throws ArgumentOutOfRangeException.
      if (position == -1 || _children.Count < position)
      {
        _children.Add(child);
        return;
      }

      _children.Insert(position, child);
    }

    /// <summary>
    /// Родительская группа
    /// </summary>
    [Browsable(false)]
    public ITreeNode Parent
    {
      get
      {
        return _parent;
      }

      protected set
      {
        _parent = value;
        OnPropertyChanged(nameof(Parent));
      }
    }

    /// <summary>
    /// Дочерние группы
    /// </summary>
    [Browsable(false)]
    public IList<ITreeNode> Children
    {
      get
      {
        return _children;
      }
    }

    /// <summary>
    /// Возможность переместить узел в другую группу
    /// </summary>
    /// <param name="newParent">группа, в которую хотим переместить</param>
    /// <returns></returns>
    public abstract bool CanMoveTo(ITreeNode newParent, int position);

    public void MoveTo(ITreeNode newParent, int position)
    {
      newParent.AddChild(this, position);
      // Re-validating after the move renames the node if the new parent already has a child with
      // that title. Nodes that cannot be renamed keep their title.
      Title = ValidateNameChange(Title);
    }

    /// <summary>
    /// Изображение для дерева группы
    /// </summary>
    [Browsable(false)]
    public abstract Image Image { get; }

    /// <summary>
    ///   Возможность переименования
    /// </summary>
    protected virtual bool CanRenameNode
    {
      get
      {
        return true;
      }
    }

    protected virtual void OnDescriptionChanged(string description)
    {
      _messenger?.Send(new TreeNodeDescriptionChangedMessage(Id, description));
    }

    protected void OnPropertyChanged(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected string ValidateNameChange(string newName)
    {
      if (string.IsNullOrWhiteSpace(newName))
      {
        return _title;
      }

      if (_parent == null)
      {
        return newName;
      }

      // ReferenceEquals skips the node itself, so renaming to its current title is not treated as
      // a clash.
      bool alreadyExist = _parent.Children.Where(c => ! ReferenceEquals(c, this))
        .Any(c => c.Title == newName);
      if (!alreadyExist)
      {
        return newName;
      }

      // Example: if a sibling is already named Main, "Main" becomes Main(X), with X taken from
      // Resources.CopyOfEntity. If that is taken too, it becomes Main(X)(X), and so on until the
      // name is unique.
      return ValidateNameChange(newName + "(" + Resources.CopyOfEntity + ")");
    }
  }
}
