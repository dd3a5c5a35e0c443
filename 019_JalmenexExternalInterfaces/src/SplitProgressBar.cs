/*
 * Draws a progress bar in one of two modes: a fill sized by Value over Maximum, or a gradient band
 * that a WinForms timer moves to the right and wraps around. Resizing, Value changes, timer ticks
 * and the marquee setters all rewrite _progressRectangle, and DoPaint fills the background and
 * then that rectangle. The gradient brush and the marquee handling on resize depend on
 * IsMarqueeStyle being true, while StartMarquee and StopMarquee only run or halt the timer.
 * MarqueePercent and IsMarqueePercent can be changed only while the timer is stopped.
 */
using Jalmenex.ExternalInterfaces.Properties;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Nevron.UI.WinForm.Controls;

namespace Jalmenex.ExternalInterfaces
{
    public sealed class SplitProgressBar : NProgressBar
    {
        /// <summary>
        /// This is the fraction of client width the band moves on each tick. For example, a width
        /// of 400 gives 400*0.0125+0.5 = 5.5, which truncates to 5 pixels per tick.
        /// </summary>
        internal const double StepAnimationRatio = 0.0125;

        private Color _backgroundColor;
        private bool _isMarquee;
        /// <summary>
        /// In fill mode this width follows Value. In marquee mode it is the moving band, and its
        /// Left can go negative while the band re-enters from the left.
        /// </summary>
        private Rectangle _progressRectangle;
        private readonly Timer _timer;
        private Color _progressColor;
        private int _marqueeWidth;
        private bool _isMarqueePercent;
        private int _marqueePercent;
        private int _stepAnimation;

        public int MarqueePercent
        {
            get { return _marqueePercent; }
            set
            {
                // The percent is turned into a pixel width only at start and on resize, so
                // changing it while running is refused with an exception.
                if (_timer.Enabled) throw new InvalidOperationException(Resources.ShouldHaltMarquee);
                _marqueePercent = value;
            }
        }

        public bool IsMarqueePercent
        {
            get { return _isMarqueePercent; }
            set
            {
                if (_timer.Enabled) throw new InvalidOperationException(Resources.ShouldHaltMarquee);
                _isMarqueePercent = value;
            }
        }

        public int MarqueeWidth
        {
            get { return _marqueeWidth; }
            set
            {
                if (_marqueeWidth == value)
                    return;
                
                _marqueeWidth = value;
                // A new width also puts the band back at x = 0. In percent mode this value is
                // overwritten on the next StartMarquee or resize.
                _progressRectangle = CalculateMarqueeProgressRectangle(value, ClientRectangle.Height);
                UpdateProgress();
            }
        }

        public Color ProgressColor
        {
            // default(Color) means no custom color, which is the state at construction and after
            // Reset, so the palette's HighlightDark is used.
            get { return (_progressColor == default(Color)) ? Palette.HighlightDark : _progressColor; }
            set
            {
                _progressColor = value;
                Refresh();
            }
        }

        
        /// <summary>
        /// Стиль индикатора - с заполнением индикатора или циклично бегущая дорожка
        /// </summary>
        public bool IsMarqueeStyle
        {
            get { return _isMarquee; }
            set
            {
                if (_isMarquee == value)
                    return;
                // Enabling marquee style does not start the timer, so StartMarquee must still be
                // called.
                _isMarquee = value;

                // Если переключились не на "циклически бегущую" дорожку, 
                // 	а таймер всё ещё запущен - остановить дорожку.
                if (!value && _timer.Enabled)
                    StopMarquee();

            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                _backgroundColor = value;
                Refresh();
            }
        }

        public SplitProgressBar()
        {
            _marqueeWidth = 100;
            _marqueePercent = 40; // 40% ширины дорожки
            _isMarqueePercent = true;
            
            // The timer ticks every 18 ms, which is about 55 steps a second, and it is disposed
            // together with the control.
            _timer = new Timer { Interval = 18 };
            _timer.Tick += OnTimerTick;
            Disposed += (a, b) => _timer.Dispose();
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);

            // Дорожка отображается циклически бегущим прогрессом
            if (_isMarquee)
            {
                if (_isMarqueePercent)
                    _marqueeWidth = CalculateMarqueeWidthAsPercent();
                
                // The step is recomputed for the new width, and the band starts again from the
                // left edge.
                _stepAnimation = CalculateProgressAnimationStep();
                _progressRectangle = CalculateMarqueeProgressRectangle(_marqueeWidth, ClientRectangle.Height);
            }
            else
                _progressRectangle = CalculateProgressRectangle();
            
			UpdateProgress();
        }

        protected override void OnPropertiesPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // In marquee mode, Value changes leave the band alone, and the base handler is skipped
            // entirely.
            if (_isMarquee)
                return;
            if (string.Equals(e.PropertyName, "Value"))
                _progressRectangle = CalculateProgressRectangle();
            base.OnPropertiesPropertyChanged(sender, e);
        }

        private int CalculateMarqueeWidthAsPercent()
        {
            // This rounds to the nearest pixel. For example, 333 * 40 / 100 = 133.2, plus 0.5
            // gives 133.7, which truncates to 133.
            return (int)(ClientRectangle.Width * _marqueePercent / 100.0 + 0.5);
        }

        private static Rectangle CalculateMarqueeProgressRectangle(int marqueeWidth, int height)
        {
            return new Rectangle(0, 0, marqueeWidth, height);
        }

        private Rectangle CalculateProgressRectangle()
        {
            var clientRectangle = ClientRectangle;
            var properties = Properties;

            return new Rectangle(
                0, 
                0, 
                (int)((clientRectangle.Width * properties.Value * 1.0 / properties.Maximum) + 0.5), 
                clientRectangle.Height);
        }

        private int CalculateProgressAnimationStep()
        {
            return (int)(ClientRectangle.Width * StepAnimationRatio + 0.5);
        }

        protected override void DoPaint(PaintEventArgs e)
        {
            var clientRectangle = ClientRectangle;

            // Цвета
            var progressColor = ProgressColor;
            // Both brushes are created on every paint and released in the finally block, even if a
            // fill throws.
            var bgBrush = new SolidBrush(_backgroundColor);
            var progressBrush = _isMarquee ?
                CreateMarqueeProgressBrush(progressColor) :
                new SolidBrush(progressColor) ;

			try
			{
				e.Graphics.FillRectangle(bgBrush, clientRectangle);
				// The background goes down first so the progress rectangle is drawn on top of it.
				e.Graphics.FillRectangle(progressBrush, _progressRectangle);
			}
			finally
			{
				bgBrush.Dispose();
				progressBrush.Dispose();
			}
        }

        private Brush CreateMarqueeProgressBrush(Color progressColor)
        {
            var clientRectangle = ClientRectangle;

            // The gradient is anchored to the band's current position, so the highlight moves with
            // the band rather than staying fixed on the control.
            var progressBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                new Point(_progressRectangle.Left, clientRectangle.Height),
                new Point(_progressRectangle.Left + _marqueeWidth, clientRectangle.Height),
                _backgroundColor,
                progressColor);
            var colorBlend = new System.Drawing.Drawing2D.ColorBlend
            {
                Positions = new float[4]
            };
            // The band is solid progress color across its middle 20% and fades to the background
            // color at both edges.
            colorBlend.Positions = new[] { 0f, 0.4f, 0.6f, 1f };
            colorBlend.Colors = new[]
            {
                _backgroundColor,
                progressColor,
                progressColor,
                _backgroundColor,
            };
            progressBrush.InterpolationColors = colorBlend;
            return progressBrush;
        }

        public void StartMarquee()
        {
            if (_isMarqueePercent)
                _marqueeWidth = CalculateMarqueeWidthAsPercent();

            _progressRectangle = CalculateMarqueeProgressRectangle(_marqueeWidth, ClientRectangle.Height);

            _stepAnimation = CalculateProgressAnimationStep();
            UpdateProgress();
            _timer.Start();
        }

        private void OnTimerTick(object sender, EventArgs eventArgs)
        {
            _progressRectangle.Offset(_stepAnimation, 0);
            // Once the left edge passes the right side, the band restarts at -width. It is then
            // fully hidden and slides in from the left.
            if (_progressRectangle.Left > ClientRectangle.Right)
                _progressRectangle = new Rectangle(-_marqueeWidth, 0, _marqueeWidth, ClientRectangle.Height);

            UpdateProgress();
        }

        public void StopMarquee()
        {
            _timer.Stop();
            // Stopping the timer unlocks the marquee settings, and Value is reset to zero.
            Properties.Value = 0;
        }

        public void Reset()
        {
            // The custom progress color is cleared so the palette default applies again. The
            // background color and marquee style are kept.
            _progressColor = default(Color);
            Properties.Value = 0;
        }
    }
}
