/*
 * Single-method contract for committing a user's pending changes.
 */
namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface ICommitUserChanges
{
    void Commit();
}
