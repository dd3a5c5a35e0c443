/*
 * Abstract base for tree node commands that holds the title, description and icon passed in by
 * each subclass, while subclasses supply the single-node and multi-node CanExecute and Execute
 * logic.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands;

public abstract class BaseCommand : ITreeNodeCommand
{
    internal const string CopyGroupsFormat = "Jalmenex.LibraryGraphDisplay.CopyGroups";
    internal const string CopyScreensFormat = "Jalmenex.LibraryGraphDisplay.CopyScreens";

    /// <summary>
    /// A fresh Guid is created per instance, so two commands of the same type still have distinct
    /// ids.
    /// </summary>
    public Guid Id { get; } = Guid.NewGuid();

    protected BaseCommand(string text, string description, Image image)
    {
        Title = text;
        Description = description;
        Image = image;
    }

    public string Title { get; }

    public string Description { get; }

    public Image Image { get; }

    public abstract void Execute(ITreeNode node);

    public abstract void Execute(IEnumerable<ITreeNode> nodes);

    public abstract bool CanExecute(ITreeNode node);

    public abstract bool CanExecute(IEnumerable<ITreeNode> nodes);
}
