/*
 * Keeps a LIFO stack of saved states for one object, and leaves subclasses to define how a state
 * is captured and restored. PushState captures the given tags and PopState restores the most
 * recent capture, so calls should be nested in pairs.
 */
using System.Collections.Generic;

namespace Dravodor.JalmeZo.ApplicationServer.Utilities
{

    /// <summary>
    /// <para>Состовляющие только для наследования...</para>
    /// </summary>
    public abstract class ObjectStateStackBase<T>
    {
        #region Properties

        /// <summary>
        /// Created on first access.
        /// </summary>
        public virtual Stack<T> States
        {
            get 
            {
                if (_States == null) _States = new Stack<T>();
                return _States;
            }
        }

        public virtual ISession Session { get; protected set; }

        public virtual DS.OID ObjectOID { get; protected set; }

        #endregion

        #region Fields

        private Stack<T> _States;

        #endregion

        #region Abstracts

        protected abstract T SaveState(params DS.TPropertyTag[] tags);

        protected abstract void RestoreState(T state);

        #endregion

      
        public ObjectStateStackBase(ISession session, DS.OID messageOID)
        {
            Session = session;
            ObjectOID = messageOID;
        }

        /// <summary>
        /// A null state from SaveState is not pushed, so a following PopState restores an older
        /// state or does nothing.
        /// </summary>
        public virtual void PushState(params DS.TPropertyTag[] tags)
        {
            T state = SaveState(tags);

            if (state == null) return;

            States.Push(state);
        }

        /// <summary>
        /// Does nothing on an empty stack. Otherwise it removes the newest state and restores it.
        /// </summary>
        public virtual void PopState()
        {
            if (States.Count == 0)
                return;

            T state = States.Pop();

            RestoreState(state);
        }
    }
}
