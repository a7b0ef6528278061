/*
 * Runs category lookups on one shared background thread so that callers return at once. Each
 * manager queues work through RunTask, which passes an action and its argument to a single static
 * worker. The worker thread waits on an auto-reset event, takes one item at a time off the queue
 * and runs it, and signals itself again while items remain. A static user count, guarded by a lock
 * on the worker type, creates the worker with the first manager and disposes it with the last, so
 * tasks queued by every manager run in order on the same thread.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using DS;
using System.Threading;
using Dravodor.JalmeZo.ObjectModel.Data.Searching;
using Dravodor.JalmeZo.ObjectModel.Data.Converters;
using System.Collections;


namespace Dravodor.JalmeZo.ObjectModel.Data.BackgroundTasks
{
	internal class BackgroundTaskManager : Holder, IBackgroundTaskManager
	{
		private class BackgroundTaskManagerWorker : IDisposable
		{
			interface IAction
			{
				void Run();
			}

			/// <summary>
			/// Binds a delegate to its argument so tasks of different types can share one queue; a
			/// null action is rejected when it is queued rather than on the worker thread.
			/// </summary>
			class ActionStart<T> : IAction
			{
				Action<T> _Action;
				T _Data;
				public ActionStart(Action<T> action, T data) 
				{
					if (action == null)
						throw new ArgumentNullException("action");
					
					_Action = action;
					_Data = data;
				}


				#region IAction Members

				void IAction.Run()
				{
					_Action(_Data);
				}

				#endregion
			}

			/// <summary>
			/// Auto-reset, so each Set releases one wait; several quick enqueues can merge into one
			/// signal, which is why the worker sets the event again after a dequeue that leaves
			/// items behind.
			/// </summary>
			AutoResetEvent _AutoResetEvent = new AutoResetEvent(false);
			Queue<IAction> _Actions = new Queue<IAction>();
			Thread _Thread;
			bool _Stop;

			public BackgroundTaskManagerWorker()
			{
				_Thread = new Thread(_WorkerThread);
				_Thread.IsBackground = true;
				_Thread.Start();
			}

			private void _WorkerThread()
			{
				for (; ; )
				{
					_AutoResetEvent.WaitOne();
					// The stop flag is checked before the queue, so items still queued at disposal
					// are not run.
					if (_Stop == true)
						return;
					
					IAction action = null;
					try
					{
						lock (_Actions)
						{
							action = _Actions.Dequeue();
							if (_Actions.Count != 0)
								_AutoResetEvent.Set();
						}
					}
					catch (ThreadAbortException)
					{
						throw;
					}
					catch (Exception)
					{ }
					
					// A failing task is discarded so the loop keeps serving the queue; only thread
					// aborts are rethrown.
					try
					{
						if (action != null)
							action.Run();
					}
					catch (ThreadAbortException)
					{
						throw;
					}
					catch (Exception)
					{ }
				}
			}

			public void RunTask<T>(Action<T> action, T data)
			{
				lock (_Actions)
				{
					_Actions.Enqueue(new ActionStart<T>(action, data));
					_AutoResetEvent.Set();
					//Ugly, but i have to kiss thread with dequeue events
					Thread.Sleep(0);
				}
			}

			#region IDisposable Members

			public void Dispose()
			{
				_Stop = true;
				_AutoResetEvent.Set();
				
				// Join waits for a running task to finish before the event is closed, because the
				// worker thread still waits on it.
				_Thread.Join();
				_AutoResetEvent.Close();
			}

			#endregion
		}

		/// <summary>
		/// Static and shared; the worker stops when the last live manager is disposed.
		/// </summary>
		static BackgroundTaskManagerWorker _BackgroundTaskManagerWorker;
		/// <summary>
		/// Number of live managers sharing the worker; it changes only under the lock on the worker
		/// type.
		/// </summary>
		static int _UserCount;
		/// <summary>
		/// Keeps a repeated Dispose from counting this manager's release twice.
		/// </summary>
		bool _Released;

		public BackgroundTaskManager( JalmeZoSession jalmeZoSession )
			: base( jalmeZoSession )
		{
			lock (typeof(BackgroundTaskManagerWorker))
			{
				if( _BackgroundTaskManagerWorker == null)
					_BackgroundTaskManagerWorker = new BackgroundTaskManagerWorker();
				_UserCount++;
			}
		}

		private void _ReciveCategoryDescriptions(string[] categoryNames)
		{
			Session.CategoriesManager.FindCategories(categoryNames);
		}

		public void ReciveCategoryDescriptions(string[] categoryNames)
		{
			RunTask<string[]>( _ReciveCategoryDescriptions, categoryNames );
		}

		public void ReciveCategoryDescriptionsForObjects(OID[] objectOIDs)
		{
			RunTask<OID[]>(_ReciveCategoryDescriptionsForObjects, objectOIDs);
		}

		private void _ReciveCategoryDescriptionsForObjects(OID[] objectOIDs)
		{
			Session.CategoriesManager.GetObjectsCategories(objectOIDs);
		}

		private void _ReciveCategoryDescriptions(OID[] categoryOIDs)
		{
			Session.CategoriesManager.GetCategories(categoryOIDs);
		}

		public void ReciveCategoryDescriptions(OID[] categoryOIDs)
		{
			RunTask<OID[]>(_ReciveCategoryDescriptions, categoryOIDs);
		}

		public void RunTask<T>(Action<T> action, T data)
		{
			// The field is read once into a local so that a final Dispose clearing it cannot turn
			// the call after the check into a null call.
			BackgroundTaskManagerWorker btmw = _BackgroundTaskManagerWorker;
			if( btmw == null )
				throw new ObjectDisposedException(GetType().FullName);

			btmw.RunTask(action, data);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing == true)
			{
				BackgroundTaskManagerWorker btmw = null;
				lock (typeof(BackgroundTaskManagerWorker))
				{
					if (!_Released)
					{
						_Released = true;
						if (--_UserCount == 0)
						{
							btmw = _BackgroundTaskManagerWorker;
							_BackgroundTaskManagerWorker = null;
						}
					}
				}
				// The worker is joined after the lock is released, so other managers can be
				// created or disposed while the worker thread finishes.
				if (btmw != null)
					btmw.Dispose();
			}

			base.Dispose(disposing);
		}
	}
}
