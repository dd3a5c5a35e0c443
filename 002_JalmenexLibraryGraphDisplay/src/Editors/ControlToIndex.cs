/*
 * Pairs a control with an integer index as an immutable value. It has value equality,
 * deconstruction, and implicit conversion to and from a named tuple, so callers can switch between
 * the two forms freely.
 */
using Jalmenex.GraphicInterfaces;

namespace Jalmenex.LibraryGraphDisplay.Editors;

public readonly struct ControlToIndex
{
    public ControlToIndex(IControl control, int index)
    {
        Control = control ;
        Index = index;
    }

    public IControl Control { get; }
    public int Index { get; }

    public override bool Equals(object? obj)
    {
        // Equal only when both the control (compared with its default comparer) and the index
        // match; any object that is not a ControlToIndex gives false.
        return obj is ControlToIndex index &&
               EqualityComparer<IControl>.Default.Equals(Control, index.Control) &&
               Index == index.Index;
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // unchecked lets the multiply-add chain wrap on overflow instead of throwing in a
            // checked build; both fields feed the hash, matching Equals.
            return (1871090681 * -1521134295 + EqualityComparer<IControl>.Default.GetHashCode(Control)) * -1521134295 + Index.GetHashCode();
        }
    }

    public void Deconstruct(out IControl control, out int index)
    {
        control = Control;
        index = Index;
    }

    public static implicit operator (IControl control, int index)(ControlToIndex value)
    {
        return (value.Control, value.Index);
    }

    public static implicit operator ControlToIndex((IControl control, int index) value)
    {
        return new ControlToIndex(value.control, value.index);
    }

    public static bool operator ==(ControlToIndex left, ControlToIndex right)
    {
        return left.Equals(right);
    }

    public static bool operator !=(ControlToIndex left, ControlToIndex right)
    {
        return !(left == right);
    }
}
