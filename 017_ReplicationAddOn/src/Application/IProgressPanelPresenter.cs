/*
 * Presenter contract whose only operation switches a progress panel to failed.
 */
namespace ReplicationAddOn.Application
{
    public interface IProgressPanelPresenter
    {
        void SetFailedStatus();
    }
}
