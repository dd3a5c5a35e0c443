/*
 * Raises AllKeysReleased once none of a set of watched keys is held down on an owner element. A
 * PreviewKeyDown on the owner starts a 25 ms background timer if any watched key is down. Each
 * tick polls the keyboard, and once every watched key is up it stops the timer and fires the
 * event, so the timer runs only while a key is held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details;

internal sealed class KeyStateObserver : IDisposable
{
    private readonly HashSet<Key> _observedKeys;
    private readonly DispatcherTimer _timer;
    private readonly UIElement _owner;

    private bool _disposed;

    public event EventHandler AllKeysReleased;

    public KeyStateObserver(UIElement owner, params Key[] observedKeys)
    {
        _owner = owner;
        _observedKeys = observedKeys.ToHashSet();
        _timer = new DispatcherTimer(
            TimeSpan.FromMilliseconds(25), 
            DispatcherPriority.Background,
            OnTimerTick, 
            Dispatcher.CurrentDispatcher
        );
        // The DispatcherTimer constructor that takes a callback starts the timer at once, so it is
        // stopped here until a watched key goes down.
        _timer.Stop();
        _owner.PreviewKeyDown += OnPreviewKeyDown;
    }

    private void OnPreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (_disposed)
            return;
        
        // Starts the timer only on the first key-down while it is idle; repeated key-downs while a
        // key is held leave it running.
        if (IsAnyObservedKeyDown() && _timer.IsEnabled == false)
            _timer.Start();
    }

    private void OnTimerTick(object sender, EventArgs e)
    {
        if (_disposed)
            return;
        
        if (IsAnyObservedKeyDown())
            return;

        _timer.Stop();
        AllKeysReleased?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Reads the current keyboard state on every call, and with an empty key set it returns false.
    /// </summary>
    private bool IsAnyObservedKeyDown() => _observedKeys.Any(key => Keyboard.GetKeyStates(key).HasFlag(KeyStates.Down));

    public void Dispose()
    {
        if (_disposed)
            return;

        _timer.Stop();
        _timer.Tick -= OnTimerTick;
        _owner.PreviewKeyDown -= OnPreviewKeyDown;
        _disposed = true;
    }
}
