namespace Jalmenex.General
{
    /// <summary>
    /// Раздел, сохраняемый <see cref="SerializationManager">SerializationManager</see>.
    /// </summary>
    [System.Serializable()]
    public class Section
    {
    }
}
