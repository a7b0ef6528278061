/*
 * Subclasses EventWaitHandle without new members; its constructor only forwards its arguments.
 */
using System.Threading;

namespace Ch.Elca.Iiop.Kernel {
    class EventWaitHandleCustomWait : EventWaitHandle {

        /// <summary>
        /// True initialState starts signaled; mode selects auto or manual reset.
        /// </summary>
        public EventWaitHandleCustomWait(bool initialState, EventResetMode mode) : base(initialState, mode) {}
    }
}
