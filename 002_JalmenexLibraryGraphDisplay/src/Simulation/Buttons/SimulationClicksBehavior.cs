/*
 * Attached WPF behavior that turns presses on an element into button commands. A press can come
 * from the left mouse button, from Enter or Space on the element, or from a configured key seen by
 * a keyboard hook. Each press runs Pressed and starts a timer. Releasing before the timer fires
 * runs ShortClick. If the timer fires first, LongClick runs on the UI thread. Every release that
 * reaches ClickOnButtonEnded then runs PressOver. Each command gets ButtonId as its parameter.
 * Handlers and the timer interval are set up in OnAttached and torn down in OnDetaching.
 */
using Microsoft.Xaml.Behaviors;
using Jalmenex.LibraryGraphDisplay.InfrastructureLayer.Details.WpfExtensions;
using System;
using System.Timers;
using System.Windows;
using System.Windows.Input;

namespace Jalmenex.LibraryGraphDisplay.Simulation.Buttons
{
    internal class SimulationClicksBehavior : Behavior<UIElement>
    {
        /// <summary>
        /// Host window, found on attach. The hook handlers use it to ignore keys while the window
        /// is minimized, and for key down also while it is inactive.
        /// </summary>
        Window _window;
        bool _isKeyPressed = false;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, hence the Dispatcher.Invoke. Its
        /// Enabled flag marks a press that is still short.
        /// </summary>
        private readonly Timer _timer = new Timer();

        private KeyboardHook _hook = new KeyboardHook();

        #region DependencyProperties

        #region ButtonId
        /// <summary>
        /// Registered as attached, yet read through the instance wrapper on the behavior itself.
        /// Its value, or null when unset, goes to every CanExecute and Execute call.
        /// </summary>
        public static readonly DependencyProperty ButtonIdProperty =
        DependencyProperty.RegisterAttached(
            "ButtonId",
            typeof(int?),
            typeof(SimulationClicksBehavior)
            );


        public int? ButtonId 
        {
            get { return (int?)GetValue(ButtonIdProperty); }
            set { SetValue(ButtonIdProperty, value); }
        }
        #endregion

        #region ShortClickCommand
        /// <summary>
        /// Like the other command properties, it is read with the behavior as owner, as in
        /// GetShortClickCommand(this). It must therefore be set on the behavior, not on the
        /// associated element.
        /// </summary>
        public static readonly DependencyProperty ShortClickCommandProperty =
        DependencyProperty.RegisterAttached(
          "ShortClickCommand",
          typeof(ICommand),
          typeof(SimulationClicksBehavior)
          );

        public static ICommand GetShortClickCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(ShortClickCommandProperty);
        }

        public static void SetShortClickCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(ShortClickCommandProperty, value);
        }
        #endregion

        #region LongClickCommand
        public static readonly DependencyProperty LongClickCommandProperty =
        DependencyProperty.RegisterAttached(
          "LongClickCommand",
          typeof(ICommand),
          typeof(SimulationClicksBehavior)
          );

        public static ICommand GetLongClickCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(LongClickCommandProperty);
        }

        public static void SetLongClickCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(LongClickCommandProperty, value);
        }
        #endregion

        #region PressedCommand
        public static readonly DependencyProperty PressedCommandProperty =
        DependencyProperty.RegisterAttached(
          "PressedCommand",
          typeof(ICommand),
          typeof(SimulationClicksBehavior)
          );
        public static ICommand GetPressedCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(PressedCommandProperty);
        }

        public static void SetPressedCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(PressedCommandProperty, value);
        }
        #endregion

        #region PressOverCommand
        public static readonly DependencyProperty PressOverCommandProperty =
        DependencyProperty.RegisterAttached(
          "PressOverCommand",
          typeof(ICommand),
          typeof(SimulationClicksBehavior)
          );

        public static ICommand GetPressOverCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(PressOverCommandProperty);
        }

        public static void SetPressOverCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(PressOverCommandProperty, value);
        }
        #endregion

        #region PressedKey
        /// <summary>
        /// The key the hook handlers watch for. Each hook event's key is compared with it, and
        /// Key.None is the default.
        /// </summary>
        public static readonly DependencyProperty PressedKeyProperty =
            DependencyProperty.RegisterAttached(
                "PressedKey", 
                typeof(Key),
                typeof(SimulationClicksBehavior),
                new PropertyMetadata(Key.None));

        public static Key GetPressedKey(DependencyObject obj)
        {
            return (Key)obj.GetValue(PressedKeyProperty);
        }

        public static void SetPressedKey(DependencyObject obj, Key value)
        {
            obj.SetValue(PressedKeyProperty, value);
        }
        #endregion

        #region IsAssociatedKeyPressed

        /// <summary>
        /// Unlike the other properties, this one is written onto the associated element rather than
        /// the behavior. Only the hook path changes it; mouse and Enter/Space presses never do.
        /// </summary>
        public static readonly DependencyProperty IsAssociatedKeyPressedProperty =
                DependencyProperty.RegisterAttached(
                "IsAssociatedKeyPressed",
                typeof(bool),
                typeof(SimulationClicksBehavior), new PropertyMetadata(false));

        public static bool GetIsAssociatedKeyPressed(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsAssociatedKeyPressedProperty);
        }

        public static void SetIsAssociatedKeyPressed(DependencyObject obj, bool value)
        {
            obj.SetValue(IsAssociatedKeyPressedProperty, value);
        }

        public bool IsKeyPressed
        {
            get
            {
                return _isKeyPressed;
            }
            private set
            {
                _isKeyPressed = value;
                // Writes to AssociatedObject, so it may only be set while attached.
                SetIsAssociatedKeyPressed(AssociatedObject, value);
            }
        }

        #endregion

        #region LongClickTimer

        /// <summary>
        /// Long-press threshold in milliseconds, 2000 by default. It is read only once in
        /// OnAttached, so later changes do not reach the timer.
        /// </summary>
        public static readonly DependencyProperty LongClickTimerProperty =
                DependencyProperty.RegisterAttached(
                "LongClickTimer",
                typeof(Int32),
                typeof(SimulationClicksBehavior), new PropertyMetadata(2000));

        public static int GetLongClickTimer(DependencyObject obj)
        {
            return (int)obj.GetValue(LongClickTimerProperty);
        }

        public static void SetLongClickTimer(DependencyObject obj, Int32 value)
        {
            obj.SetValue(LongClickTimerProperty, value);
        }
        #endregion

        #endregion

        #region Event Handling

        protected override void OnAttached()
        {
            base.OnAttached();

            // now that we are attached, we can get the defined timer value
            _timer.Interval = GetLongClickTimer(this);
            _timer.Elapsed += OnTimerElapsed;

            // Preview events tunnel from the window down, so the press is seen even when a child
            // element handles the bubbling event.
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
            AssociatedObject.PreviewKeyUp += OnPreviewKeyUp;
            AssociatedObject.PreviewMouseLeftButtonDown += OnMouseLeftButtonDown;
            AssociatedObject.PreviewMouseLeftButtonUp += OnMouseLeftButtonUp;

            _hook.KeyDown += OnKeyDown;
            _hook.KeyUp += OnKeyUp;
            // GetWindow can return null when the element is not in a window yet. The ?. checks
            // then compare null with false or Minimized, both fail, and no key is filtered out.
            _window = Window.GetWindow(AssociatedObject);
        }

        private void OnKeyUp(object sender, HookEventArgs e)
        {
            var pressedKey = GetPressedKey(this);

            // Key up ignores IsActive, so a press started in an active window still ends after
            // focus moves away. Only a minimized window or another key drops it.
            if (_window?.WindowState == WindowState.Minimized || e.Key != pressedKey)
                return;

            // The click is ended before IsKeyPressed is cleared.
            ClickOnButtonEnded();
            IsKeyPressed = false;       
        }

        private void OnKeyDown(object sender, HookEventArgs e)
        {
            var pressedKey = GetPressedKey(this);

            // IsKeyPressed swallows the hook's repeated key-down events while the key is held, so
            // Pressed and the timer start only once per press.
            if (IsKeyPressed || _window?.IsActive == false || _window?.WindowState == WindowState.Minimized || e.Key != pressedKey)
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

        void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // The timer fires once per press. Stopping it clears Enabled, which tells
            // ClickOnButtonEnded that the short-click window has passed.
            _timer.Stop();
            _timer.Enabled = false;

            // Invoke blocks this pool thread until the command has run on the UI thread. The
            // dependency properties and commands are read there.
            Dispatcher.Invoke(() =>
            {
                var longClickCommand = GetLongClickCommand(this);

                if (longClickCommand == null)
                    return;

                if (longClickCommand.CanExecute(ButtonId)) longClickCommand.Execute(ButtonId);
            });
        }

        /// <summary>
        /// Enter and Return are the same Key value; both are listed only for readability.
        /// Auto-repeat on a held key is ignored, so the timer and the Pressed command start only
        /// once.
        /// </summary>
        void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (!e.IsRepeat && (e.Key == Key.Enter || e.Key == Key.Space || e.Key == Key.Return))
                InitialClickOnButton();
        }

        void OnPreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter || e.Key == Key.Space || e.Key == Key.Return)
                ClickOnButtonEnded();
        }

        void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            InitialClickOnButton();
        }

        void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            ClickOnButtonEnded();
        }

        #endregion

        #region Clicks Handling

        protected virtual void InitialClickOnButton()
        {
            // Started before the Pressed check, so short and long clicks are still told apart when
            // no Pressed command is set.
            _timer.Start();

            //to check Pressed Command
            ICommand commandPressed = GetPressedCommand(this);
            if (commandPressed == null)
                return;

            //to execute pressed command
            if (commandPressed.CanExecute(ButtonId)) commandPressed.Execute(ButtonId);
        }

        protected virtual void ClickOnButtonEnded()
        {
            //to check short click command
            if (_timer.Enabled)
            {
                _timer.Stop();

                ICommand shortClickCommand = GetShortClickCommand(this);
                if (shortClickCommand != null)
                {
                    //to execute short click command
                    if (shortClickCommand.CanExecute(ButtonId)) shortClickCommand.Execute(ButtonId);
                }
            }

            //to check Pressed Over Command
            ICommand commandPressOver = GetPressOverCommand(this);
            // PressOver runs after both short and long clicks, once the short-click check is done.
            if (commandPressOver == null)
                return;

            //to execute Pressed Over command
            if (commandPressOver.CanExecute(ButtonId)) commandPressOver.Execute(ButtonId);
        }
        #endregion
    }
}
