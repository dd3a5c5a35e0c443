/*
 * Carries the user screen nodes produced by deserialization, storing the passed sequence exactly
 * as given.
 */
using System.Collections.Generic;
using Jalmenex.LibraryGraphDisplay.Tree.Models;

namespace Jalmenex.LibraryGraphDisplay.ApplicationLayer.Serialization;

public sealed class DeserializeScreensResult
{
    public IEnumerable<UserScreenNode> Screens { get; }

    public DeserializeScreensResult(IEnumerable<UserScreenNode> screens)
    {
        Screens = screens;
    }
}
