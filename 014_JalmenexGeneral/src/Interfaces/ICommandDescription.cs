/*
 * Describes a command for display with text, description, image, the command itself and a
 * can-execute function.
 */
using System;
using System.Drawing;

namespace Jalmenex.General.Interfaces
{
    public interface ICommandDescription
    {
        string Text { get; }

        string Description { get; }

        Image Image { get; }

        ITreeNodeCommand Command { get; }

        Func<bool> CanExecuteFunc { get; }
    }
}
