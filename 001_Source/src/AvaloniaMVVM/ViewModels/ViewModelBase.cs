/*
 * Empty common base type from which each view model here derives.
 */
namespace AvaloniaMVVM.ViewModels;

public class ViewModelBase
{
	public ViewModelBase()
	{
	}
}
