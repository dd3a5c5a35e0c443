/*
 * Provides one shared command object that does nothing, reached through Instance; the private
 * constructor stops other code from creating more instances.
 */
using System;
using Jalmenex.Visualization.Domain;
using Jalmenex.General.Interfaces;

namespace Jalmenex.Visualization.Helper
{
    internal sealed partial class EmptyTreeNodeCommand : ITreeNodeCommand
    {
        private static readonly ITreeNodeCommand _instance = new EmptyTreeNodeCommand();

        private EmptyTreeNodeCommand() { }

        public static ITreeNodeCommand Instance
        {
            get
            {
                return _instance;
            }
        }
        public Guid UniqueId { get; }
    }
}
