namespace Jalmenex.ExternalInterfaces.Interfaces;
/// <summary>
/// Marks the project as changed.
/// </summary>
public interface IProjectModifier
{
    void SetModifiedProject();
}
