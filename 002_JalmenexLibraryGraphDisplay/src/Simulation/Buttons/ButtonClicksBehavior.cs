/*
 * Turns presses on a WPF button into separate pressed, released, short-click and long-click
 * commands. A press comes from the left mouse button, from Space or Enter reaching the button, or
 * from a hook key event matching PressedKey; each press starts a timer and runs PressedCommand. A
 * release always runs PressOverCommand, then runs ShortClickCommand only if the timer is still
 * running. If the timer fires first, LongClickCommand runs instead, on the UI thread. The shared
 * timer's Enabled flag is therefore the state that decides between a short and a long click.
 */
using Jalmenex.LibraryGraphDisplay.WpfExtensions;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Buttons
{
    internal class ButtonClicksBehavior: Behavior<Button>
    {

        #region Attached properties

        /// <summary>
        /// The command properties are read back with GetX(this), so their values come from the
        /// behavior object itself, not from the button; only IsAssociatedKeyPressed is written to
        /// the button.
        /// </summary>
        public static readonly DependencyProperty ShortClickCommandProperty = DependencyProperty.RegisterAttached(
            "ShortClickCommand", typeof(ICommand), typeof(ButtonClicksBehavior), new PropertyMetadata(null));

        public static ICommand GetShortClickCommand(DependencyObject obj) => (ICommand)obj.GetValue(ShortClickCommandProperty);
        public static void SetShortClickCommand(DependencyObject obj, ICommand value) => obj.SetValue(ShortClickCommandProperty, value);

        public static readonly DependencyProperty LongClickCommandProperty = DependencyProperty.RegisterAttached(
            "LongClickCommand", typeof(ICommand), typeof(ButtonClicksBehavior), new PropertyMetadata(null));

        public static ICommand GetLongClickCommand(DependencyObject obj) => (ICommand)obj.GetValue(LongClickCommandProperty);
        public static void SetLongClickCommand(DependencyObject obj, ICommand value) => obj.SetValue(LongClickCommandProperty, value);

        public static readonly DependencyProperty PressedCommandProperty = DependencyProperty.RegisterAttached(
            "PressedCommand", typeof(ICommand), typeof(ButtonClicksBehavior), new PropertyMetadata(null));

        public static ICommand GetPressedCommand(DependencyObject obj) => (ICommand)obj.GetValue(PressedCommandProperty);
        public static void SetPressedCommand(DependencyObject obj, ICommand value) => obj.SetValue(PressedCommandProperty, value);

        public static readonly DependencyProperty PressOverCommandProperty = DependencyProperty.RegisterAttached(
            "PressOverCommand", typeof(ICommand), typeof(ButtonClicksBehavior), new PropertyMetadata(null));

        public static ICommand GetPressOverCommand(DependencyObject obj) => (ICommand)obj.GetValue(PressOverCommandProperty);
        public static void SetPressOverCommand(DependencyObject obj, ICommand value) => obj.SetValue(PressOverCommandProperty, value);

        public static readonly DependencyProperty PressedKeyProperty = DependencyProperty.RegisterAttached(
            "PressedKey", typeof(Key), typeof(ButtonClicksBehavior), new PropertyMetadata(Key.None));

        public static Key GetPressedKey(DependencyObject obj) => (Key)obj.GetValue(PressedKeyProperty);
        public static void SetPressedKey(DependencyObject obj, Key value) => obj.SetValue(PressedKeyProperty, value);

        public static readonly DependencyProperty IsAssociatedKeyPressedProperty = DependencyProperty.RegisterAttached(
            "IsAssociatedKeyPressed", typeof(bool), typeof(ButtonClicksBehavior), new PropertyMetadata(false));

        public static bool GetIsAssociatedKeyPressed(DependencyObject obj) => (bool)obj.GetValue(IsAssociatedKeyPressedProperty);
        public static void SetIsAssociatedKeyPressed(DependencyObject obj, bool value) => obj.SetValue(IsAssociatedKeyPressedProperty, value);

        /// <summary>
        /// Milliseconds a press must last to count as a long click, 3000 by default. It is read
        /// once in OnAttached, so later changes do not reach the timer, and System.Timers.Timer
        /// rejects a value of zero or less.
        /// </summary>
        public static readonly DependencyProperty LongClickTimerProperty = DependencyProperty.RegisterAttached(
            "LongClickTimer", typeof(int), typeof(ButtonClicksBehavior), new PropertyMetadata(3000));

        public static int GetLongClickTimer(DependencyObject obj) => (int)obj.GetValue(LongClickTimerProperty);
        public static void SetLongClickTimer(DependencyObject obj, int value) => obj.SetValue(LongClickTimerProperty, value);

        #endregion

        #region Global variables


        /// <summary>
        /// Runs while a press is in progress; Enabled being true at release means the long-click
        /// time has not yet passed.
        /// </summary>
        private readonly Timer _timer = new Timer();
        private Window _window;
        private bool _isKeyPressed;
        private KeyboardHook _hook = new KeyboardHook();

        /// <summary>
        /// Drops repeated hook key-down events while the key is held, and mirrors its value onto
        /// the button through the IsAssociatedKeyPressed attached property.
        /// </summary>
        public bool IsKeyPressed
        {
            get { return _isKeyPressed; }
            private set
            {
                _isKeyPressed = value;

                SetIsAssociatedKeyPressed(AssociatedObject, value);
            }
        }

        #endregion

        protected override void OnAttached()
        {
            base.OnAttached();

            _timer.Interval = GetLongClickTimer(this);
            _timer.Elapsed += OnTimerElapsed;

            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
            AssociatedObject.PreviewKeyUp += OnPreviewKeyUp;
            AssociatedObject.PreviewMouseLeftButtonDown += OnMouseLeftButtonDown;
            AssociatedObject.PreviewMouseLeftButtonUp += OnMouseLeftButtonUp;

            _hook.KeyDown += OnKeyDown;
            _hook.KeyUp += OnKeyUp;
            // If the button is not yet in a window this is null, and the window checks in the hook
            // handlers then let every matching key through.
            _window = Window.GetWindow(AssociatedObject);
        }

        /// <summary>
        /// Obtiene el evento cuando se suelta la tecla asociada al botón
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyUp(object sender, HookEventArgs e)
        {
            Key keyToCheck = GetPressedKey(this);

            // A key release is filtered only on minimized state and on the key, not on window
            // activity or on a prior press.
            if (_window?.WindowState == WindowState.Minimized || e.Key != keyToCheck)
                return;

            ClickOnButtonEnded();

            IsKeyPressed = false;
        }

        /// <summary>
        /// Obtiene el evento de la pulsación de una tecla asociada al botón
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnKeyDown(object sender, HookEventArgs e)
        {
            Key keyToCheck = GetPressedKey(this);
            // The window checks compare nullable results, so a null window passes them;
            // IsKeyPressed ignores repeats until the matching key-up.
            if (IsKeyPressed || _window?.IsActive == false || _window?.WindowState == WindowState.Minimized || e.Key != keyToCheck)
                return;

            IsKeyPressed = true;

            InitialClickOnButton();
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();

            _timer.Elapsed -= OnTimerElapsed;
            AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
            AssociatedObject.PreviewKeyUp -= OnPreviewKeyUp;
            AssociatedObject.PreviewMouseLeftButtonDown -= OnMouseLeftButtonDown;
            AssociatedObject.PreviewMouseLeftButtonUp -= OnMouseLeftButtonUp;

            _timer.Dispose();

            _hook.KeyDown -= OnKeyDown;
            _hook.KeyUp -= OnKeyUp;
            _window = null;
        }

        /// <summary>
        /// Este evento sirve para obtener la pulsación mantenida que obtiene el comando de la long pulse
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Stop is needed because AutoReset defaults to true, which would fire the long click
            // again every interval; stopping also clears Enabled, so the later release skips the
            // short click.
            _timer.Stop();
            _timer.Enabled = false;

            // Elapsed runs on a thread-pool thread, so reading the attached property and running
            // the command are marshalled to the UI thread.
            Dispatcher.Invoke(() => 
            {
                var command = GetLongClickCommand(this);

                if (command?.CanExecute(null) ?? false)
                    command?.Execute(null);
            });
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            // IsRepeat keeps auto-repeat from rerunning PressedCommand while the key is held;
            // Key.Enter and Key.Return are the same value.
            if (!e.IsRepeat && (e.Key == Key.Space || e.Key == Key.Enter || e.Key == Key.Return))
                InitialClickOnButton();
        }

        private void OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space || e.Key == Key.Enter || e.Key == Key.Return)
                ClickOnButtonEnded();
        }

        private void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            InitialClickOnButton();
        }

        private void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickOnButtonEnded();
        }

        /// <summary>
        /// Se ejecuta cuando se pulsa el botón de forma general,
        /// inicia el timer para obtener si el usuario mantiene el botón pulsado
        /// y ejecuta el comando de pulsación
        /// </summary>
        private void InitialClickOnButton()
        {
            // Example with the default 3000: a release at 1200 ms finds the timer running and runs
            // ShortClickCommand. Holding for 3500 ms lets the timer fire at 3000, so
            // LongClickCommand runs and the release then runs only PressOverCommand.
            _timer.Start();

            var command = GetPressedCommand(this);

            if (command?.CanExecute(null) ?? false)
                command?.Execute(null);
        }

        /// <summary>
        /// Se ejecuta cuando se suelta el botón y, si el timer sigue activo, ejecuta el comando de pulsación corta
        /// </summary>
        private void ClickOnButtonEnded()
        {
            // PressOverCommand runs on every release, before the short-click check and whether or
            // not a long click already fired.
            var pressOverCommand = GetPressOverCommand(this);

            if (pressOverCommand != null && pressOverCommand.CanExecute(null))
                pressOverCommand.Execute(null);

            if (!_timer.Enabled)
                return;

            // Stopping before the short click keeps the timer from later firing a long click for
            // the same press.
            _timer.Stop();

            var command = GetShortClickCommand(this);

            if (command != null && command.CanExecute(null))
                command.Execute(null);
        }

    }
}
