/*
 * Creates a label-button editing presenter for a data-bound item passed as an untyped object.
 */
namespace Jalmenex.ExternalInterfaces;

public interface ILabelButtonEditingPresenterFactory
{
    ILabelButtonEditingPresenter Create(object dataBoundItem);
}
