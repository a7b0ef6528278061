using System;
using System.Threading;

namespace Dravodor.InternetMail.SMTP.Client
{
	/// <summary>
	/// This class represents asynchronous operation result.
	/// </summary>
	internal class AsyncResult : IAsyncResult,IDisposable
	{
		#region Members
		
		private AutoResetEvent   _AutoResetEvent;
		private AsyncCallback    _Callback;
		private Object           _State;

        private bool m_IsCompleted = false;
        private SendResult[] m_SendResult = null;
		#endregion

		#region Constructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="callback"></param>
		/// <param name="state"></param>
		public AsyncResult(AsyncCallback callback,Object state)
		{
			// The three fields below are only assigned here, so callback and state stay fixed for
			// the object's lifetime.
			_AutoResetEvent = new AutoResetEvent(true);
			_Callback       = callback;
			_State          = state;
		}

		#endregion


		#region Properties

		/// <summary>
		/// User-defined object associated data.
		/// </summary>
		public Object AsyncState
		{
			get{ return _State; }
		}

		/// <summary>
		/// Returns AutoResetEvent used to wait while process finishes.
		/// </summary>
		public AutoResetEvent AutoResetEvent
		{
			get{ return _AutoResetEvent; }
		}

		/// <summary>
		/// Gets a System.Threading.WaitHandle that is used to wait for an asynchronous operation to complete.
		/// </summary>
		public WaitHandle AsyncWaitHandle
		{
			// Returns null once Dispose has run, because Dispose clears the event field.
			get{ return _AutoResetEvent; }  
		}

		/// <summary>
		/// Get indicating if the asynchronous operation completed synchronously.
		/// </summary>
		public bool CompletedSynchronously
		{
			// Always false: completion is only reported through CallCallback, never inline.
			get{ return false; }
		}

		/// <summary>
		/// Gets if the operation has completed.
		/// </summary>
		public bool IsCompleted
		{
			get{ return m_IsCompleted; }

			set{ m_IsCompleted = value; }
		}

        public SendResult[] SendResult
        {
            get { return m_SendResult; }

            set { m_SendResult = value; }
        }

		/// <summary>
		/// Called when asynchronous operation has completed.
		/// </summary>
		public AsyncCallback Callback
		{
			get{ return _Callback; }
		}

		#endregion


		#region method Dispose
		
		/// <summary>
		/// Closes this objects.
		/// </summary>
		public void Dispose()
		{
			// The lock and the null check make a second Dispose a no-op. They also stop
			// CallCallback from setting a closed handle.
			lock(this){
				if(_AutoResetEvent != null){
					_AutoResetEvent.Close();
					_AutoResetEvent = null;
				}
			}
		}

		#endregion


		#region Internal methods

		/// <summary>
		/// Sets the state of the event to signaled, allowing one or more waiting threads to proceed, 
		/// and calls callback method.
		/// </summary>
		internal void CallCallback()
		{
			// Set before the event is signaled, so a thread woken by the event already sees
			// IsCompleted as true.
			m_IsCompleted = true;

			lock(this){
				if(_AutoResetEvent != null){
					_AutoResetEvent.Set();
				}
			}
			
			// Call callback
			if(Callback != null){
				// The callback runs on the thread that called CallCallback, outside the lock.
				Callback(this);		
			}		
		}

		#endregion
	}
}
