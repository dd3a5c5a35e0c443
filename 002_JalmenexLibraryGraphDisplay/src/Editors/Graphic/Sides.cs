namespace Jalmenex.LibraryGraphDisplay.Editors.Graphic
{
    /// <summary>
    /// Сторона (или середина) элемента, к которой привязывается перемещение и изменение размера.
    /// </summary>
    public enum Sides
    {
        Left,
        Top,
        Right,
        Bottom,
        Center,
        Middle
    }
}
