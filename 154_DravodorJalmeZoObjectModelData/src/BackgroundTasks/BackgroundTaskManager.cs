/*
 * Runs session lookups asynchronously on one background thread that every manager instance shares.
 * Each constructor increments a static user count under a type lock, creating the worker if none
 * exists. Each Dispose decrements the count once, and the call that brings it to zero detaches and
 * stops the worker. RunTask wraps a delegate and its argument in a queued item, and the worker
 * thread runs items one at a time in enqueue order, ignoring exceptions they throw; callers do not
 * wait for results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Dravodor.JalmeZo.ObjectModel.Data.BackgroundTasks
{
	using T_OID = DS.OID;

	/// <summary>
	/// All instances share one static worker thread. Disposing the last live instance stops it, and
	/// the next constructor starts a new one.
	/// </summary>
	internal class BackgroundTaskManager : Holder, IBackgroundTaskManager
	{

		#region IBackgroundTaskManager Members

		private static BackgroundTaskManagerWorker _BackgroundTaskManagerWorker;
		private static int _UserCount;
		private bool _Released;

		public BackgroundTaskManager(JalmeZoSession jalmeZoSession)
			: base(jalmeZoSession)
		{
			// The same lock guards the worker field and the count in Dispose, so creation and
			// release cannot interleave.
			lock (typeof(BackgroundTaskManagerWorker))
			{
				if (_BackgroundTaskManagerWorker == null)
					_BackgroundTaskManagerWorker = new BackgroundTaskManagerWorker();
				_UserCount++;
			}
		}


		private void _ReciveCategoryDescriptions(string[] categoryNames)
		{
			Session.CategoriesManager.FindCategories(categoryNames);
		}

		/// <summary>
		/// Queues the lookup and returns at once; whatever the category manager returns is
		/// discarded.
		/// </summary>
		public void ReciveCategoryDescriptions(string[] categoryNames)
		{
			RunTask<string[]>(_ReciveCategoryDescriptions, categoryNames);
		}

        public void ReciveCategoryDescriptionsForObjects(T_OID[] objectOIDs)
        {
            RunTask<T_OID[]>(_ReciveCategoryDescriptionsForObjects, objectOIDs);
        }

        private void _ReciveCategoryDescriptionsForObjects(T_OID[] objectOIDs)
        {
            Session.CategoriesManager.GetObjectsCategories(objectOIDs);
        }

		private void _ReciveCategoryDescriptions(T_OID[] categoryOIDs)
		{
			Session.CategoriesManager.GetCategories(categoryOIDs);
		}

		public void ReciveCategoryDescriptions(T_OID[] categoryOIDs)
		{
			RunTask<T_OID[]>(_ReciveCategoryDescriptions, categoryOIDs);
		}

		public void RunTask<T>(Action<T> action, T data)
		{
			// Reads the static field once so a concurrent final Dispose cannot null it between the
			// check and the call.
			var aBackgroundTaskManagerWorker = _BackgroundTaskManagerWorker;
			if (aBackgroundTaskManagerWorker == null)
				throw new ObjectDisposedException(GetType().FullName);
			aBackgroundTaskManagerWorker.RunTask<T>(action, data);
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				BackgroundTaskManagerWorker aBackgroundTaskManagerWorker = null;
				lock (typeof(BackgroundTaskManagerWorker))
				{
					// _Released makes a repeated Dispose on one instance decrement the shared
					// count only once.
					if (!_Released)
					{
						_Released = true;
						if (--_UserCount == 0)
						{
							aBackgroundTaskManagerWorker = _BackgroundTaskManagerWorker;
							_BackgroundTaskManagerWorker = null;
						}
					}
				}
				// The worker is stopped outside the lock because its Dispose joins the thread,
				// which may be in the middle of a long action.
				if (aBackgroundTaskManagerWorker != null)
					aBackgroundTaskManagerWorker.Dispose();
			}
			base.Dispose(disposing);
		}

		private interface IAction
		{
			void Run();
		}

		private class ActionStart<T> : IAction
		{
			private Action<T> _Action;
			private T _Data;

			public ActionStart(Action<T> action, T data)
			{
				if (action == null)
					throw new ArgumentNullException("action");
				_Action = action;
				_Data = data;
			}

			#region IAction Members

			public void Run()
			{
				_Action(_Data);
			}

			#endregion
		}

		private class BackgroundTaskManagerWorker:IDisposable
		{
			private AutoResetEvent _AutoResetEvent;
			private Queue<IAction> _Actions;
			private Thread _Thread;
			private bool _Stop;

			public BackgroundTaskManagerWorker()
			{
				_AutoResetEvent = new AutoResetEvent(false);
				_Actions = new Queue<IAction>();
				_Thread = new Thread(_WorkerThread);
				_Thread.IsBackground = true;
				_Thread.Start();
			}

			private void _WorkerThread()
			{
				while (true)
				{
					// One Set can cover several enqueues because an auto-reset event does not
					// count signals; re-setting below while items remain keeps the loop draining
					// the queue.
					_AutoResetEvent.WaitOne();
					// Items still queued when the stop flag is seen are never run.
					if (_Stop)
						break;
					IAction action = null;
					try
					{
						lock (_Actions)
						{
							// On an empty queue Dequeue throws; the catch below swallows it and
							// the iteration runs nothing.
							action = _Actions.Dequeue();
							if (_Actions.Count > 0)
								_AutoResetEvent.Set();
						}
					}
					catch (ThreadAbortException)
					{
						throw;
					}
					catch
					{
					}
					try
					{
						if (action != null)
							action.Run();
					}
					catch (ThreadAbortException)
					{
						throw;
					}
					catch
					{
					}
				}
			}

			public void RunTask<T>(Action<T> action, T data)
			{
				lock (_Actions)
				{
					_Actions.Enqueue(new ActionStart<T>(action, data));
					_AutoResetEvent.Set();
					Thread.Sleep(0);
				}
			}

			public void Dispose()
			{
				// The flag is set before the signal so the woken thread sees it and exits; Join
				// then waits for any running action to finish before the event is closed.
				_Stop = true;
				_AutoResetEvent.Set();
				_Thread.Join();
				_AutoResetEvent.Close();
			}
		}
	}
}
