/*
 * Disposable progress window for a programming operation, shown modally, exposing a cancellation
 * token and either determinate progress or marquee mode.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Jalmenex.ExternalInterfaces.Interfaces;
public interface IProgrammingView : IDisposable
{
    public Form Window { get; }

    CancellationToken CancellationToken { get; }

    DialogResult ShowDialog(IWin32Window owner);

    void SetMaximumProgress(int value);

    void SetProgressValue(int value, string message);

    void StartMarqueeProgress();

    /// <summary>
    /// With no argument the result is default(DialogResult), which is DialogResult.None.
    /// </summary>
    void Close(DialogResult result = default);

    void SubscribeToLoadEvent(EventHandler loadEventHandler);
}
