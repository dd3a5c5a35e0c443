/*
 * Base for tree command descriptions. It keeps the command, the display text, description and
 * image, and a callback returning the current selection, which subclasses query in their
 * CanExecuteFunc.
 */
namespace Jalmenex.LibraryGraphDisplay.TreeCommands
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    using Jalmenex.General.Interfaces;

    public abstract class BaseCommandDescription : ICommandDescription
    {
        protected readonly Func<IEnumerable<ITreeNodeDescription>> _getCurrentSelection;
        public abstract Func<bool> CanExecuteFunc { get; }

        protected BaseCommandDescription(ITreeNodeCommand command, Func<IEnumerable<ITreeNodeDescription>> getCurrentSelection, string text, string description, Image image)
        {
            // Command and the selection callback must be non-null, while text, description and
            // image may be null, as the copy and paste descriptions pass no image.
            Command = command ?? throw new ArgumentNullException(nameof(command));
            _getCurrentSelection = getCurrentSelection ?? throw new ArgumentNullException(nameof(getCurrentSelection));

            Text = text;
            Description = description;
            Image = image;
        }

        public string Text { get; }
        public string Description { get; }
        public Image Image { get; }
        public ITreeNodeCommand Command { get; }
    }
}
