/*
 * Represents one screen-to-screen transition that a variable drives. It links the variable to a
 * source screen and a target screen, gives each instance its own fresh Guid, and renders a
 * readable description for display.
 */
using Jalmenex.GraphicInterfaces;
using System;

namespace Jalmenex.LibraryGraphDisplay.ScreensTransitions;

internal class TransitionByVariable : ITransitionByVariable
{
    public Guid Id { get; } = Guid.NewGuid();

    public TransitionByVariable(IVariable variable,
        IUserGraphicScreen source,
        IUserGraphicScreen target)
    {
        Variable = variable ?? throw new ArgumentNullException(nameof(variable));
        Source = source ?? throw new ArgumentNullException(nameof(source));
        Target = target ?? throw new ArgumentNullException(nameof(target));
    }

    public IVariable Variable { get; set; }

    public IUserGraphicScreen Source { get; }

    public IUserGraphicScreen Target { get; }

    public override string ToString()
    {
        // Both screen names are built in one expression. If either FullName throws, both sides of
        // the text fall back to Title.
        try
        {
            return $"{Properties.Resources.Screen} \"{Source.FullName}\" -> {Properties.Resources.TransitionToScreen} \"{Target.FullName}\"";
        }
        catch(InvalidOperationException)
        {
            //if screen removed
            return $"{Properties.Resources.Screen} \"{Source.Title}\" -> {Properties.Resources.TransitionToScreen} \"{Target.Title}\"";
        }
        
    }
}
