/*
 * Describes a multi-page wizard: its page list, the owner window, navigation and finishing, and
 * visibility switches for the Prev, Next, Repeat and Cancel buttons.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces
{
	public interface IWizard
	{
		List<IWizardPage> Pages { get; }

		IWin32Window Window
		{
			get;
		}

		bool IsFinishPage { get; }

		void SetFinish(bool finished);

		void FireWizardNext();
		/// <summary>
		/// The nullable flag gives callers three choices: true, false or null.
		/// </summary>
		void FireWizardNext(Boolean? finished);

		void ShowCancelOnly(bool isShowPrev);

		void ShowFinishOnly(bool isShowPrev);

		void Finish(Object tag);

		void Close();

		void StepForward(IWizardPage previousPage, Boolean? finished);

		void SetVisiblePrevButton(Boolean visibled);
		void SetVisibleNextButton(Boolean visibled);
		void SetVisibleRepeatButton(Boolean visibled);
		void SetVisibleCancelButton(Boolean visibled);
	}
}
