/*
 * Runs a splash form on its own background STA thread with its own message loop. That thread
 * starts lazily on the first public call, and every later action is marshalled onto it through
 * SynchronizeInvoker.Execute. Start records the start time and fades in. Finish activates the
 * caller's form and fades out, passing the start time plus the splash's guaranteed show time. A
 * call that arrives during an opacity animation is queued: a fade-out in the single action slot,
 * disposal in the pending flag. Both run when the OpacityAnimationFinished event fires.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Dravodor.TemplateLibrary;

namespace Dravodor.FUIS
{
    public class SplashController : IDisposable
    {
        public delegate Splash SplashConstructorDelegate();
        private SplashConstructorDelegate _SplashConstructor;

        public SplashController(SplashConstructorDelegate splashConstructor)
        {
            _SplashConstructor = splashConstructor;
        }

        /// <summary>
        /// ThreadStatic gives each thread its own copy, and only the splash thread sets it, so
        /// EnsureSplashControllerContext throws on every other thread.
        /// </summary>
        [ThreadStatic]
        private static bool _InSplashControllerContext;
        internal static void EnsureSplashControllerContext()
        {
            if (!_InSplashControllerContext)
            {
                throw new InvalidOperationException(
                    "To manage splash form use " +
                    typeof(SplashController).FullName + ".");
            }
        }

        private bool _SplashMessageLoopActive;
        private Splash _Splash;
        private void _EnsureSplashMessageLoopRunning()
        {
            if (!_SplashMessageLoopActive)
            {
                _SplashMessageLoopActive = true;

                // Handshake: the caller blocks until the splash thread has built the form and
                // created its handle, so the Execute that follows finds a non-null _Splash it can
                // invoke on.
                object sync = new object();
                bool ready = false;

                Thread thread = new Thread(() =>
                {
                    _InSplashControllerContext = true;

                    // The form is constructed on the splash thread so that this thread owns its
                    // handle and its messages.
                    _Splash = _SplashConstructor();
                    _Splash.TopMost = true;
                    _Splash.OpacityAnimationFinished += _SplashOpacityAnimationFinished;

                    // access the handle and force creation
                    _Splash.CreateControl();

                    lock (sync)
                    {
                        ready = true;
                        Monitor.Pulse(sync);
                    }

                    // Shows the form and pumps messages on this thread until the form closes or is
                    // disposed.
                    Application.Run(_Splash);
                });
                // A background thread does not keep the process alive after the main thread exits.
                thread.IsBackground = true;
                thread.Priority = ThreadPriority.AboveNormal;
                // Windows Forms needs a single-threaded apartment on any thread that hosts forms.
                thread.SetApartmentState(ApartmentState.STA);
                thread.Start();

                // ready is checked before every wait, so a pulse sent before the caller reaches
                // Wait is not missed.
                lock (sync)
                    while (!ready)
                        Monitor.Wait(sync);
            }
        }

        private DateTime? _StartTime;
        private void _StampStartTime()
        {
            _StartTime = DateTime.UtcNow;
        }

        public void Start()
        {
            _StampStartTime();

            _DoSplashThing((SynchronizeInvoker.VoidInvoker) (() =>
                _Splash.AnimateOpacity(1, _Splash._FadeInTime, null)
            ));
        }

        private bool _DisposePending;
        private MethodInvoker _SplashOpacityAnimationFinishedAction;
        /// <summary>
        /// A fade-out queued by Finish runs first and returns, so a pending dispose waits for that
        /// fade-out's own finish event. For example: Start begins a fade-in, Finish queues the
        /// fade-out, and Dispose sets the pending flag; the fade-in ends and the fade-out starts;
        /// the fade-out ends and the form is disposed.
        /// </summary>
        private void _SplashOpacityAnimationFinished(object sender, EventArgs e)
        {
            if (_SplashOpacityAnimationFinishedAction != null)
            {
                _SplashOpacityAnimationFinishedAction();
                _SplashOpacityAnimationFinishedAction = null;
                return;
            }

            if (_DisposePending)
                _Splash.Dispose();
        }

        private static void _ActivateForm(Form form)
        {
            if (form != null)
            {
                SynchronizeInvoker.Execute(form, (SynchronizeInvoker.VoidInvoker) (() =>
                    form.Activate()
                ));
            }
        }

        public void Finish(Form formToActivate)
        {
            // The start time is copied into a local before marshalling, so the lambda captures the
            // value held when Finish was called.
            DateTime? startTime = _StartTime;

            _ActivateForm(formToActivate);

            _DoSplashThing((SynchronizeInvoker.VoidInvoker) (() =>
            {
                MethodInvoker act = () => _Splash.AnimateOpacity(0,
                                                                 _Splash._FadeOutTime,
                                                                 startTime != null
                                                                     ? startTime.Value + _Splash._GuaranteedShowTime
                                                                     : (DateTime?)null);
                // There is one slot, so a second Finish during the same animation replaces the
                // first queued fade-out.
                if (_Splash.OpacityAnimationInProgress)
                {
                    _SplashOpacityAnimationFinishedAction = act;
                }
                else
                {
                    act();
                }
            }));
        }

        public void Show()
        {
            _DoSplashThing((SynchronizeInvoker.VoidInvoker) (() =>
            {
                _Splash.StopOpacityAnimation();
                _Splash.Opacity = 100;
                _Splash.Show();
            }));
        }

        public void Hide()
        {
            _DoSplashThing((SynchronizeInvoker.VoidInvoker) (() =>
            {
                _Splash.StopOpacityAnimation();
                _Splash.Hide();
            }));
        }

        /// <summary>
        /// Every public operation passes through here, so whichever is called first also starts the
        /// splash thread.
        /// </summary>
        private void _DoSplashThing(SynchronizeInvoker.VoidInvoker action)
        {
            _EnsureSplashMessageLoopRunning();
            SynchronizeInvoker.Execute(_Splash, action);
        }

        public void Dispose()
        {
            _DoSplashThing((SynchronizeInvoker.VoidInvoker) (() =>
            {
                // Disposing mid-animation is deferred; _SplashOpacityAnimationFinished disposes
                // the form when the animation ends.
                if (_Splash.OpacityAnimationInProgress)
                {
                    _DisposePending = true;
                    return;
                }
                _Splash.Dispose();
            }));
        }
    }
}
