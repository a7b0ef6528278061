/*
 * Installs per-thread Windows mouse and keyboard hooks and hands each hooked message first to
 * registered listener objects and then to static events, either of which can swallow the message.
 * The first registration on a thread creates a ListenerList in a [ThreadStatic] field that holds
 * the hook handle. Unregistering the last listener, when no handlers remain on that kind's events,
 * disposes the list, which unhooks. The hook procedures snapshot the listeners, call them in order
 * until one returns true, raise the matching event, and return 1 to swallow the message if asked,
 * otherwise pass it on through CallNextHookEx.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Dravodor.FUIS
{
    public static class InputSpy
    {
        /// <summary>
        /// A ThreadStaticList that also owns a hook handle, so disposing it releases the hook,
        /// whether Dispose is called directly, by the base timer when the thread dies, or by the
        /// finalizer.
        /// </summary>
        private class ListenerList<T> : ThreadStaticList<T>
        {
            private IntPtr _hook;

            public ListenerList(IntPtr hook)
                : base(10)
            {
                _hook = hook;
            }

            public IntPtr Hook
            {
                get { return _hook; }
            }

            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                // Zeroing the handle stops a second Dispose call from unhooking twice, because the
                // base's disposed check does not return from this override.
                if (_hook != IntPtr.Zero)
                {
                    WinApi.UnhookWindowsHookEx(_hook);
                    _hook = IntPtr.Zero;
                }
            }
        }
        /// <summary>
        /// The delegates live in static readonly fields so the function pointer given to
        /// SetWindowsHookEx stays reachable. A delegate created inline for each call could be
        /// collected while the hook is still installed.
        /// </summary>
        private static readonly WinApi.HookProc MouseProcDelegate = MouseHookProc;
        private static readonly WinApi.HookProc KeyboardProcDelegate = KeyboardHookProc;

        /// <summary>
        /// Each thread has its own list and hook. A thread that has never registered a listener
        /// sees null here.
        /// </summary>
        [ThreadStatic]
        private static ListenerList<IInputSpyMouseListener> _mouseListeners;
        [ThreadStatic]
        private static ListenerList<IInputSpyKeyboardListener> _keyboardListeners;

        public static void RegisterListener(IInputSpyMouseListener listener)
        {
            // The first mouse listener on this thread installs a WH_MOUSE hook with no module
            // handle and the current native thread id, so only this thread's messages arrive.
            if (_mouseListeners == null)
            { _mouseListeners = new ListenerList<IInputSpyMouseListener>(WinApi.SetWindowsHookEx(WinApi.WH_MOUSE, MouseProcDelegate, IntPtr.Zero, AppDomain.GetCurrentThreadId())); }
            // Duplicates are ignored, so a listener is called once per message however often it is
            // registered.
            if (!_mouseListeners.Contains(listener))
            { _mouseListeners.Add(listener); }
        }
        public static void RegisterListener(IInputSpyKeyboardListener listener)
        {
            if (_keyboardListeners == null)
            { _keyboardListeners = new ListenerList<IInputSpyKeyboardListener>(WinApi.SetWindowsHookEx(WinApi.WH_KEYBOARD, KeyboardProcDelegate, IntPtr.Zero, AppDomain.GetCurrentThreadId())); }
            if (!_keyboardListeners.Contains(listener))
            { _keyboardListeners.Add(listener); }
        }
        /// <summary>
        /// The same object is registered in both the mouse list and the keyboard list.
        /// </summary>
        public static void RegisterListener(IInputSpyListener listener)
        {
            RegisterListener((IInputSpyMouseListener)listener);
            RegisterListener((IInputSpyKeyboardListener)listener);
        }

        public static void UnregisterListener(IInputSpyMouseListener listener)
        {
            if (_mouseListeners == null)
            { return; }
            if (!_mouseListeners.Contains(listener))
            { return; }
            _mouseListeners.Remove(listener);
            // The hook is released only here, and only when the list is empty and the static
            // events for this kind have no handlers. Detaching the last handler afterwards does
            // not unhook by itself.
            if (_mouseListeners.Count == 0 && MouseDown == null && MouseUp == null && MouseMove == null && MouseWheel == null)
            {
                _mouseListeners.Dispose();
                _mouseListeners = null;
            }
        }
        public static void UnregisterListener(IInputSpyKeyboardListener listener)
        {
            if (_keyboardListeners == null)
            { return; }
            if (!_keyboardListeners.Contains(listener))
            { return; }
            _keyboardListeners.Remove(listener);
            // Same rule as for the mouse hook: the hook is kept while KeyDown or KeyUp still has
            // handlers.
            if (_keyboardListeners.Count == 0 && KeyDown == null && KeyUp == null)
            {
                _keyboardListeners.Dispose();
                _keyboardListeners = null;
            }
        }
        public static void UnregisterListener(IInputSpyListener listener)
        {
            UnregisterListener((IInputSpyMouseListener)listener);
            UnregisterListener((IInputSpyKeyboardListener)listener);
        }

        public static bool IsRegistered(IInputSpyMouseListener listener)
        {
            return (_mouseListeners != null && _mouseListeners.Contains(listener));
        }
        public static bool IsRegistered(IInputSpyKeyboardListener listener)
        {
            return (_keyboardListeners != null && _keyboardListeners.Contains(listener));
        }
        /// <summary>
        /// Returns true only when the object is in both lists.
        /// </summary>
        public static bool IsRegistered(IInputSpyListener listener)
        { return (IsRegistered((IInputSpyMouseListener)listener) && IsRegistered((IInputSpyKeyboardListener)listener)); }

        public static bool IsKeyPressed(Keys keys)
        {
            return IsKeyPressed((int)keys);
        }
        /// <summary>
        /// GetAsyncKeyState sets the high bit of its short result while the key is down. bits is
        /// 2*8-1 = 15, so mask is 0x8000. Example: a state of -32768 (0x8000) gives true, and a
        /// state of 1 (low bit only) gives false.
        /// </summary>
        public static bool IsKeyPressed(int nVirtKey)
        {
            short state = WinApi.GetAsyncKeyState(nVirtKey);
            int bits = Marshal.SizeOf(typeof(short)) * 8 - 1;
            int mask = 1 << bits;
            if ((state & mask) != 0)
            { return true; }
            return false;
        }
        /// <summary>
        /// Builds flags by polling each mouse virtual key at the moment of the call, not from the
        /// message. Example: holding left and right gives Left | Right.
        /// </summary>
        public static MouseButtons PressedMouseButtons
        {
            get
            {
                MouseButtons result = MouseButtons.None;
                if (IsKeyPressed(Keys.LButton))
                { result |= MouseButtons.Left; }
                if (IsKeyPressed(Keys.RButton))
                { result |= MouseButtons.Right; }
                if (IsKeyPressed(Keys.MButton))
                { result |= MouseButtons.Middle; }
                if (IsKeyPressed(Keys.XButton1))
                { result |= MouseButtons.XButton1; }
                if (IsKeyPressed(Keys.XButton2))
                { result |= MouseButtons.XButton2; }
                return result;
            }
        }
        /// <summary>
        /// True on non-Win9x platforms with major version 5 or higher. The Win32Windows platform
        /// gives false whatever its version.
        /// </summary>
        private static bool IsPostWin2K
        {
            get
            {
                OperatingSystem os = Environment.OSVersion;
                if (os.Platform != PlatformID.Win32Windows && os.Version.Major >= 5)
                { return true; }
                return false;
            }
        }

        private static IntPtr MouseHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // With no list on this thread, zero is returned without calling the next hook.
            if (_mouseListeners == null)
            { return IntPtr.Zero; }
            IntPtr myNextHook = _mouseListeners.Hook;
            // Only HC_ACTION messages are inspected. Every other code goes straight to the next
            // hook.
            if (nCode != WinApi.HC_ACTION || nCode < 0)
            { return WinApi.CallNextHookEx(myNextHook, nCode, wParam, lParam); }
            // lParam is read with the basic mouse hook layout for every message. The wheel case
            // reads it again with the extended layout.
            WinApi.MouseHookStructClassic mouseHookStruct = (WinApi.MouseHookStructClassic)Marshal.PtrToStructure(lParam, typeof(WinApi.MouseHookStructClassic));
            IInputSpyMouseListener[] snapListeners;
            {
                // Copying the list lets listeners register or unregister during dispatch without
                // changing the array being looped over.
                snapListeners = new IInputSpyMouseListener[_mouseListeners.Count];
                _mouseListeners.CopyTo(snapListeners);
            }
            WinApi.MouseHookStructModern mouseHookStructEx;
            int delta;
            int msg = wParam.ToInt32();
            switch (msg)
            {
                case WinApi.WM_MOUSEMOVE:
                    {
                        // One args object goes to every listener and then to the MouseMove
                        // handlers. A handler that sets EatMouse makes the hook return 1, so the
                        // message is not passed on.
                        InputSpyMouseEventArgs args = new InputSpyMouseEventArgs(mouseHookStruct.hwnd, PressedMouseButtons, 0, mouseHookStruct.pt.x, mouseHookStruct.pt.y, 0);
                        for (int i = 0; i < snapListeners.Length; i++)
                        {
                            IInputSpyMouseListener listener = snapListeners[i];
                            // A listener returning true stops dispatch: later listeners and the
                            // event are skipped, and returning 1 swallows the message.
                            if (listener.OnInputSpyMouseMove(args))
                            { return new IntPtr(1); }
                        }
                        if (MouseMove != null)
                        { MouseMove(null, args); }
                        if (args.EatMouse)
                        { return new IntPtr(1); }
                    }
                    break;

                case WinApi.WM_MOUSEWHEEL:
                    // On platforms where IsPostWin2K is false, the wheel message is swallowed
                    // without notifying anyone.
                    if (!IsPostWin2K)
                    { return new IntPtr(1); }
                    mouseHookStructEx = (WinApi.MouseHookStructModern)Marshal.PtrToStructure(lParam, typeof(WinApi.MouseHookStructModern));
                    // The upper 16 bits of mouseData carry the wheel delta. A message with those
                    // bits all zero is swallowed unseen.
                    if ((mouseHookStructEx.mouseData & 0xFFFF0000L) == 0)
                    { return new IntPtr(1); }
                    // A right shift of the signed value keeps the sign. Example: 0x00780000 gives
                    // 120, and 0xFF880000 (-7864320 as an int) gives -120.
                    delta = mouseHookStructEx.mouseData >> 16;
                    if (delta == 0)
                    { return new IntPtr(1); }
                    {
                        InputSpyMouseEventArgs args = new InputSpyMouseEventArgs(mouseHookStructEx.hwnd, PressedMouseButtons, 0, mouseHookStructEx.pt.x, mouseHookStructEx.pt.y, delta);
                        for (int i = 0; i < snapListeners.Length; i++)
                        {
                            IInputSpyMouseListener listener = snapListeners[i];
                            if (listener.OnInputSpyMouseWheel(args))
                            { return new IntPtr(1); }
                        }
                        if (MouseWheel != null)
                        { MouseWheel(null, args); }
                        if (args.EatMouse)
                        { return new IntPtr(1); }
                    }
                    break;

                #region WM_NCXBUTTONDBLCLK
                // Client and non-client down and double-click messages all become one MouseDown
                // notification for the button named by the message, so double clicks are not told
                // apart from single presses.
                case WinApi.WM_NCLBUTTONDBLCLK:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Left, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_NCRBUTTONDBLCLK:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Right, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_NCMBUTTONDBLCLK:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Middle, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;
                #endregion
                #region WM_NCXBUTTONDOWN
                case WinApi.WM_NCLBUTTONDOWN:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Left, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_NCRBUTTONDOWN:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Right, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_NCMBUTTONDOWN:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Middle, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;
                #endregion
                #region WM_LXBUTTONDOWN
                case WinApi.WM_LBUTTONDOWN:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Left, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_RBUTTONDOWN:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Right, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_MBUTTONDOWN:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Middle, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;
                #endregion
                #region WM_XBUTTONDBLCLK
                case WinApi.WM_LBUTTONDBLCLK:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Left, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_RBUTTONDBLCLK:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Right, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_MBUTTONDBLCLK:
                    if (NotifyAboutMouseDownEvent(snapListeners, MouseButtons.Middle, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;
                #endregion
                #region WM_XBUTTONUP
                // Client and non-client button-up messages all become MouseUp notifications in the
                // same way.
                case WinApi.WM_LBUTTONUP:
                    if (NotifyAboutMouseUpEvent(snapListeners, MouseButtons.Left, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_RBUTTONUP:
                    if (NotifyAboutMouseUpEvent(snapListeners, MouseButtons.Right, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_MBUTTONUP:
                    if (NotifyAboutMouseUpEvent(snapListeners, MouseButtons.Middle, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;
                #endregion
                #region WM_NCXBUTTONUP
                case WinApi.WM_NCLBUTTONUP:
                    if (NotifyAboutMouseUpEvent(snapListeners, MouseButtons.Left, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_NCRBUTTONUP:
                    if (NotifyAboutMouseUpEvent(snapListeners, MouseButtons.Right, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;

                case WinApi.WM_NCMBUTTONUP:
                    if (NotifyAboutMouseUpEvent(snapListeners, MouseButtons.Middle, mouseHookStruct.pt.x, mouseHookStruct.pt.y, mouseHookStruct.hwnd))
                    { return new IntPtr(1); }
                    break;
                #endregion
            }
            // Messages that no case matches, and handled ones that nobody swallowed, are passed to
            // the next hook.
            return WinApi.CallNextHookEx(myNextHook, nCode, wParam, lParam);
        }
        /// <summary>
        /// These static events are shared by all threads, but they fire only on a thread whose hook
        /// exists, which needs a registered listener. The sender is always null.
        /// </summary>
        public static event EventHandler<InputSpyMouseEventArgs> MouseDown;
        public static event EventHandler<InputSpyMouseEventArgs> MouseUp;
        public static event EventHandler<InputSpyMouseEventArgs> MouseMove;
        public static event EventHandler<InputSpyMouseEventArgs> MouseWheel;
        /// <summary>
        /// The args carry the button named by the message rather than polled state. Returns true,
        /// meaning swallow, when a listener returns true or a handler sets EatMouse.
        /// </summary>
        private static bool NotifyAboutMouseUpEvent(IInputSpyMouseListener[] listeners, MouseButtons buttons, int x, int y, IntPtr hwnd)
        {
            InputSpyMouseEventArgs args = new InputSpyMouseEventArgs(hwnd, buttons, 1, x, y, 0);
            for (int i = 0; i < listeners.Length; i++)
            {
                if (listeners[i].OnInputSpyMouseUp(args))
                { return true; }
            }
            if (MouseUp != null)
            { MouseUp(null, args); }
            if (args.EatMouse)
            { return true; }
            return false;
        }
        /// <summary>
        /// Same flow as NotifyAboutMouseUpEvent, but through OnInputSpyMouseDown and the MouseDown
        /// event.
        /// </summary>
        private static bool NotifyAboutMouseDownEvent(IInputSpyMouseListener[] listeners, MouseButtons buttons, int x, int y, IntPtr hwnd)
        {
            InputSpyMouseEventArgs args = new InputSpyMouseEventArgs(hwnd, buttons, 1, x, y, 0);
            for (int i = 0; i < listeners.Length; i++)
            {
                if (listeners[i].OnInputSpyMouseDown(args))
                { return true; }
            }
            if (MouseDown != null)
            { MouseDown(null, args); }
            if (args.EatMouse)
            { return true; }
            return false;
        }

        private static IntPtr KeyboardHookProc(int nCode, IntPtr wParam, IntPtr lParam)
        {
            // With no list on this thread, zero is returned without calling the next hook.
            if (_keyboardListeners == null)
            { return IntPtr.Zero; }
            IntPtr myNextHook = _keyboardListeners.Hook;
            if (nCode != WinApi.HC_ACTION || nCode < 0)
            { return WinApi.CallNextHookEx(myNextHook, nCode, wParam, lParam); }
            IInputSpyKeyboardListener[] snapListeners;
            {
                snapListeners = new IInputSpyKeyboardListener[_keyboardListeners.Count];
                _keyboardListeners.CopyTo(snapListeners);
            }
            // Bit 31 of the keyboard hook lParam is 0 on a press and 1 on a release. The int mask
            // sign-extends when widened to long, so bit 31 and every bit above it are tested.
            // Example: 0x001E0001 is a key down, and 0xC01E0001 is a key up.
            bool keyDown = ((lParam.ToInt64() & unchecked((int)0x80000000)) == 0);
            // One args object is shared by listeners and handlers, so EatKey set by any handler
            // swallows the key.
            InputSpyKeyEventArgs evtArgs = new InputSpyKeyEventArgs(wParam, lParam);
            for (int i = 0; i < snapListeners.Length; i++)
            {
                IInputSpyKeyboardListener listener = snapListeners[i];
                if (keyDown)
                {
                    // A listener returning true swallows the key and skips the remaining listeners
                    // and the events.
                    if (listener.OnInputSpyKeyDown(evtArgs))
                    { return new IntPtr(1); }
                }
                else
                {
                    if (listener.OnInputSpyKeyUp(evtArgs))
                    { return new IntPtr(1); }
                }
            }
            if (keyDown)
            {
                if (KeyDown != null)
                { KeyDown(null, evtArgs); }
            }
            else
            {
                if (KeyUp != null)
                { KeyUp(null, evtArgs); }
            }
            if (evtArgs.EatKey)
            { return new IntPtr(1); }
            return WinApi.CallNextHookEx(myNextHook, nCode, wParam, lParam);
        }
        public static event EventHandler<InputSpyKeyEventArgs> KeyDown;
        public static event EventHandler<InputSpyKeyEventArgs> KeyUp;
    }
}
