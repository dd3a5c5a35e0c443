/*
 * Supplies the wizard with its two pages, building a new Page1 and Page2 on each call.
 */
using System;
using System.Windows.Forms;

using Jalmenex.ExternalInterfaces;


namespace Jalmenex.ModusSeries
{
	/// <summary>
	/// Serializable with no fields of its own, so only the type itself is stored.
	/// </summary>
	[Serializable()]
	public class Pages : Jalmenex.ExternalInterfaces.IWizardPages
	{
		#region IWizardPages Members

		public Jalmenex.ExternalInterfaces.IWizardPage[] GetPages()
		{

			Jalmenex.ExternalInterfaces.IWizardPage[] pages =
				new Jalmenex.ExternalInterfaces.IWizardPage[2];

			pages[0] = new Jalmenex.ModusSeries.Page1();
			pages[1] = new Jalmenex.ModusSeries.Page2();

			return pages;
		}

		#endregion
	}
}
