/*
 * Wizard page contract with title, tag, owning wizard, a skip flag and hooks for stepping forward,
 * back, activating and finishing; IWizardPages lists the pages.
 */
using System;
using Jalmenex.ProgrammableRelay;

namespace Jalmenex.ExternalInterfaces
{
    public interface IWizardPage : IDisposable
    {
        string Title { get;}
        object Tag { get; set; }
        IWizard Wizard { get; set; }

        bool IsSkip { get; }

        bool StepForward();
        void OnSteppedFromPrevious();
        void OnSteppingToPrevious();
        void Activate();
        bool Finish();
    }
    public interface IWizardPages
    {
        IWizardPage[] GetPages();
    }
}
