/*
 * Element whose Nevron interaction style can be read and replaced.
 */
using Nevron.Diagram;

namespace Jalmenex.ExternalInterfaces
{
    public interface IResizeElement
    {
        NInteractionStyle InteractionStyle { get; set; }
    }
}
