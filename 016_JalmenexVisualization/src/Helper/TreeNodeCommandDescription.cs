/*
 * Describes a tree node menu command: the command to run, its text, description and image, and an
 * enabled check. The check is a parameterless predicate, so the enabled state depends only on what
 * the predicate captured, not on the nodes passed in.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Jalmenex.Visualization.Domain;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Helper
{
    internal sealed class TreeNodeCommandDescription : ICommandDescription
    {
        public TreeNodeCommandDescription(ITreeNodeCommand command, Func<bool> canExecuteFunc)
        {
            Command = command;
            _canExecuteFunc = canExecuteFunc;
        }

        public TreeNodeCommandDescription(ICommandDescription other)
        {
            // Copies only the text of the other description.
            _text = other.Text;
        }

        public string? Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
            }
        }

        public string? Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        public Image? Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }

        public ITreeNodeCommand Command { get; }

        public bool GetEnabledStateByTreeNodes(IEnumerable<ITreeNodeDescription> treeNodes)
        {
            return _canExecuteFunc();
        }

        /// <summary>
        /// Set by the first constructor and evaluated again on every enabled-state query.
        /// </summary>
        readonly Func<bool> _canExecuteFunc;
        private Image? _image;
        private string? _description;
        private string? _text;
    }
}
