/*
 * Paired callbacks a view receives on activation and on deactivation.
 */
namespace Jalmenex.General.Interfaces
{
    public interface IActivatedView
    {
        void OnActivatedView();

        void OnDeactivatedView();
    }
}
