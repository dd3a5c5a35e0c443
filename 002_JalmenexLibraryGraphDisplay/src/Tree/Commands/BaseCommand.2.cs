using System;
using System.Collections.Generic;
using System.Drawing;
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Tree.Commands
{
  /// <summary>
  ///   Базовый класс для комманд
  /// </summary>
  public abstract class BaseCommand : ITreeNodeCommand
  {
    /// <summary>
    /// Title, description and image feed the menu entry; some commands pass a null image.
    /// </summary>
    protected BaseCommand(string text, string description, Image image)
    {
      Title = text;
      Description = description;
      Image = image;
    }

    /// <summary>
    ///   Заголовок комманды
    /// </summary>
    public string Title { get; }

    /// <summary>
    ///   Описание работы комманды
    /// </summary>
    public string Description { get; }

    /// <summary>
    ///   Изображение кнопки
    /// </summary>
    public Image Image { get; }

    public Guid Id { get; } = Guid.NewGuid();

    /// <summary>
    /// Clipboard format names; copy and paste must use the same string for the data to be found.
    /// </summary>
    internal const string CopyGroupsFormat = "Jalmenex.LibraryGraphDisplay.CopyGroups";
    internal const string CopyScreensFormat = "Jalmenex.LibraryGraphDisplay.CopyScreens";

    /// <summary>
    /// Выполнить комманду
    /// </summary>
    /// <param name="node">Узел дерева</param>
    public abstract void Execute(ITreeNode node);

    /// <summary>
    /// Выполнить комманду
    /// </summary>
    /// <param name="nodes">Узлы дерева</param>
    public abstract void Execute(IEnumerable<ITreeNode> nodes);

    public abstract bool CanExecute(ITreeNode node);
    public abstract bool CanExecute(IEnumerable<ITreeNode> nodes);
  }
}
