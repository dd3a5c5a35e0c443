/*
 * Lets callers add or remove several wizard pages at once.
 */
using System.Collections.Generic;

namespace Jalmenex.ExternalInterfaces
{
	public interface IWizardDynamic
	{
		void AddPages(IEnumerable<IWizardPage> pages);
		void RemovePages(IEnumerable<IWizardPage> pages);
	}
}
