namespace DomainDataTemplates.Service.DI
{
    /// <summary>
    /// Marks a class that the module's dependency container builds (the program's DomainDataTemplates
    /// library, absent here; a marker with no behaviour).
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class InjectableAttribute : Attribute
    {
    }
}
