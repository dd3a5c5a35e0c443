/*
 * Provides one shared ICommandDescription whose text and description are empty strings and whose
 * image, command and can-execute function are all null.
 */
using System;
using Jalmenex.General.Interfaces;
using System.Drawing;

namespace Jalmenex.General
{
    public sealed class SeparatorCommandDescription : ICommandDescription
    {
        public static ICommandDescription Instance { get { return _instance; } }
        private static readonly ICommandDescription _instance = new SeparatorCommandDescription();

        /// <summary>
        /// Private, so Instance is the only object and can be compared by reference.
        /// </summary>
        private SeparatorCommandDescription() { }

        #region ICommandDescription Members

        public string Text
        {
            get { return string.Empty; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        public Image Image
        {
            get { return null; }
        }

        /// <summary>
        /// Null, so a caller must check before executing it.
        /// </summary>
        public ITreeNodeCommand Command
        {
            get { return null; }
        }

        public Func<bool> CanExecuteFunc
        {
            get { return null; }
        }

        #endregion
    }
}
