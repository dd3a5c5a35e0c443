/*
 * Keeps the resize cursors of eight edge and corner thumbs pointing the right way when the element
 * they surround is rotated. Thumbs and cursors are held in matching clockwise order starting at
 * the top. An angle becomes a shift of whole 45° steps, and each thumb takes the cursor that many
 * places further along, wrapping past the end.
 */
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details;

internal sealed class ThumbsCursorManager
{
    private const double OffsetStep = 45;
    private const double BaseOffset = 22.5;
    private const int ThumbsCount = 8;
    private readonly Thumb[] _thumbs;
    private readonly Cursor[] _cursors;
    private int _cursorsIndexOffset;

    public ThumbsCursorManager(
        Thumb top,
        Thumb topRight,
        Thumb right,
        Thumb bottomRight,
        Thumb bottom,
        Thumb bottomLeft,
        Thumb left,
        Thumb topLeft
    )
    {
        _thumbs = [
            top,     // 0
            topRight, // 1
            right,   // 2
            bottomRight, // 3
            bottom,  // 4
            bottomLeft, // 5
            left,    // 6
            topLeft  // 7
        ];

        _cursors = [
            Cursors.SizeNS, // 0
            Cursors.SizeNESW, // 1
            Cursors.SizeWE, // 2
            Cursors.SizeNWSE, // 3
            Cursors.SizeNS, // 4
            Cursors.SizeNESW, // 5
            Cursors.SizeWE, // 6
            Cursors.SizeNWSE // 7
        ];
    }

    public void UpdateCursorsByAngle(double angle)
    {
        var offset = GetCursorsOffset(angle);
        // Skips reassigning cursors while the angle stays within the same 45° sector.
        if (offset == _cursorsIndexOffset)
            return;

        _cursorsIndexOffset = offset;
        for (var i = 0; i < ThumbsCount; i++)
        {
            var cursorIndex = i + offset;
            if (cursorIndex >= ThumbsCount)
                cursorIndex -= ThumbsCount;

            _thumbs[i].Cursor = _cursors[cursorIndex];
        }
    }

    private static int GetCursorsOffset(double angle)
    {
        // Adding half a step rounds to the nearest sector. For 30°, (30 + 22.5) / 45 ≈ 1.17 gives
        // shift 1, so the top thumb gets SizeNESW. For 340°, the result is about 8.06, which wraps
        // to 0.
        var offset = (angle + BaseOffset) / OffsetStep;

        if (offset >= ThumbsCount)
            offset = 0;

        return (int)offset;
    }
}
