namespace Jalmenex.ProgrammableRelay
{
    public enum ReferenceAction
    {
        None = 0,

        ReadOnly = 1,

        WriteOnly = 2,

        ReadWrite = 3,

        // Names 016 (screens) uses: a screen element's reference keeps its variable from being moved or deleted.
        PreventDisplacement = 4,

        PreventDeletion = 8,

        Writing = 16
    }
}
