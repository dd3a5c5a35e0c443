/*
 * Carries the screens produced by deserialization; the sequence is stored as passed, so a lazy
 * sequence would be evaluated again on each enumeration.
 */
using Jalmenex.LibraryGraphDisplay.Tree.Models;
using System.Collections.Generic;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Serialization
{
    public sealed class DeserializeScreensResult
    {
        public IEnumerable<UserScreenNode> Screens { get; }

        public DeserializeScreensResult(IEnumerable<UserScreenNode> screens)
        {
            Screens = screens;
        }
    }
}
