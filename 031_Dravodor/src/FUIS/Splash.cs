/*
 * A borderless, topmost form with no taskbar entry whose opacity is animated by a 20 ms Windows
 * Forms timer. AnimateOpacity records a target opacity, a fade duration and an optional earliest
 * start time, then starts the timer. Each tick interpolates linearly from the opacity seen at the
 * first active tick to the target. When the fade ends, it stops the timer, hides the form if the
 * target is 0, and raises OpacityAnimationFinished. The designer properties store the show,
 * fade-in and fade-out times in seconds as internal TimeSpans. On load outside design mode it
 * calls SplashController.EnsureSplashControllerContext, then sizes itself to the background image.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Dravodor.FUIS
{
    public class Splash : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer _AnimationTimer;

        public Splash()
        { InitializeComponent(); }

        #region Event Handlers
        protected override void OnLoad(EventArgs e)
        {
            // This call comes before base.OnLoad, so it runs before Load handlers such as
            // Splash_Load.
            if (!DesignMode)
            { SplashController.EnsureSplashControllerContext(); }
            base.OnLoad(e);
        }
        #endregion

        #region Designer-Exposed Properties
        [Browsable(true), DefaultValue(1.0), Category("Splash"), Description("Гарантированное время отображения окна в секундах.")]
        public double GuaranteedShowTime
        {
            get { return _GuaranteedShowTime.TotalSeconds; }
            // Seconds are stored as a TimeSpan. Example: 0.4 becomes 400 milliseconds.
            set { _GuaranteedShowTime = TimeSpan.FromSeconds(value); }
        }
        [Browsable(true), DefaultValue(0.4), Category("Splash"), Description("Время плавного появления окна в секундах.")]
        public double FadeInTime
        {
            get { return _FadeInTime.TotalSeconds; }
            set { _FadeInTime = TimeSpan.FromSeconds(value); }
        }
        [Browsable(true), DefaultValue(0.3), Category("Splash"), Description("Время плавного исчезновения окна в секундах.")]
        public double FadeOutTime
        {
            get { return _FadeOutTime.TotalSeconds; }
            set { _FadeOutTime = TimeSpan.FromSeconds(value); }
        }
        #endregion

        #region Opacity Animation
        internal TimeSpan _GuaranteedShowTime = TimeSpan.FromSeconds(1.0);
        internal TimeSpan _FadeInTime = TimeSpan.FromSeconds(0.4);
        internal TimeSpan _FadeOutTime = TimeSpan.FromSeconds(0.3);
        private double _OpacityAnimationDesiredOpacity;
        private TimeSpan _OpacityAnimationFadeTime;
        private double _OpacityAnimationStartOpacity;
        private DateTime _OpacityAnimationStartTime;
        private bool _OpacityAnimationStarted;
        private DateTime? _OpacityAnimationReadyTime;
        /// <summary>
        /// Raised with this form as sender and null event args.
        /// </summary>
        internal EventHandler OpacityAnimationFinished;

        /// <summary>
        /// True from AnimateOpacity until the fade completes or StopOpacityAnimation is called.
        /// </summary>
        internal bool OpacityAnimationInProgress
        { get { return _AnimationTimer.Enabled; } }

        private void _AnimationTimer_Tick(object sender, EventArgs e)
        {
            DateTime now = DateTime.UtcNow;
            // Ticks before the ready time do nothing, which delays the fade. A null ready time
            // lets it begin on the next tick.
            if (_OpacityAnimationReadyTime.HasValue && now < _OpacityAnimationReadyTime.Value)
            { return; }
            if (!_OpacityAnimationStarted)
            {
                // The start opacity is captured at the first active tick rather than in
                // AnimateOpacity, so a delayed fade starts from whatever opacity the form has by
                // then.
                _OpacityAnimationStartOpacity = Opacity;
                _OpacityAnimationStartTime = DateTime.UtcNow;
                _OpacityAnimationStarted = true;
            }
            // Progress is elapsed time over fade time. Example: a 0.4 s fade after 0.1 s gives
            // 0.25, and fading from 0.3 to 1.0 gives 0.25*1.0 + 0.75*0.3 = 0.475.
            double progress = ((double)(DateTime.UtcNow - _OpacityAnimationStartTime).Ticks) / ((double)_OpacityAnimationFadeTime.Ticks);
            bool animationFinished;
            if (progress >= 1.0)
            {
                // Clamping makes the last tick land exactly on the target opacity.
                progress = 1.0;
                animationFinished = true;
            }
            else
            { animationFinished = false; }
            Opacity = progress * _OpacityAnimationDesiredOpacity + (1.0 - progress) * _OpacityAnimationStartOpacity;
            if (animationFinished)
            {
                StopOpacityAnimation();
                // Only a target of exactly 0 hides the form.
                if (_OpacityAnimationDesiredOpacity == 0.0)
                { Hide(); }
                _OnOpacityAnimationFinished();
            }
        }
        internal void StopOpacityAnimation()
        {
            _AnimationTimer.Stop();
            _OpacityAnimationStarted = false;
        }
        internal void AnimateOpacity(double opacity, TimeSpan fadeTime, DateTime? animationStartTime)
        {
            // A positive target shows the form first, so a fade-in is visible.
            if (opacity > 0.0)
            { Show(); }
            // Stopping clears the started flag, so the new fade recaptures its start opacity. This
            // lets a fade-out take over from a fade-in partway through.
            StopOpacityAnimation();
            _OpacityAnimationDesiredOpacity = opacity;
            _OpacityAnimationFadeTime = fadeTime;
            _OpacityAnimationReadyTime = animationStartTime;
            _AnimationTimer.Start();
        }
        private void _OnOpacityAnimationFinished()
        {
            if (OpacityAnimationFinished != null)
            { OpacityAnimationFinished(this, null); }
        }
        #endregion

        private void Splash_Load(object sender, EventArgs e)
        {
            // With a background image, the form takes the image's size. Otherwise the size from
            // resources stays.
            if (BackgroundImage != null)
            { Size = BackgroundImage.Size; }
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Splash));
            _AnimationTimer = new System.Windows.Forms.Timer(components);
            SuspendLayout();
            // 
            // _AnimationTimer
            // 
            _AnimationTimer.Interval = 20;
            _AnimationTimer.Tick += _AnimationTimer_Tick;
            // 
            // Splash
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            FormBorderStyle = FormBorderStyle.None;
            Name = "Splash";
            Opacity = 0.3;
            ShowIcon = false;
            ShowInTaskbar = false;
            TopMost = true;
            Load += Splash_Load;
            ResumeLayout(false);

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
