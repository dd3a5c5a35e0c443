/*
 * View holding a device view model constrained to BaseViewModel, set through a method.
 */
namespace MVP;

public interface IBindableView<T> where T : BaseViewModel
{
	T DeviceViewModel { get; }
	
	void SetDeviceViewModel(T deviceViewModel);
}
