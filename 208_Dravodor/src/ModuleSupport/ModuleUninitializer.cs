/*
 * Collects EventHandler callbacks on a stack and runs them all when the current AppDomain unloads
 * or the process exits. The static constructor creates the lock before the single instance, and
 * that instance's constructor subscribes to both events. AddHandler and the unload handler take
 * the same static lock, so adding and running never overlap.
 */
using System;
using System.Collections.Generic;

using System.Security;
using System.Security.Permissions;
using System.Threading;

using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Collections;

namespace ModuleSupport
{
	internal class ModuleUninitializer: Stack
	{
		private static Object @lock;

		internal static ModuleUninitializer _ModuleUninitializer;

		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			Boolean lockTaken = false;

			RuntimeHelpers.PrepareConstrainedRegions();

			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();

				Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);

				// Prepares the delegate ahead of time so it can be called from the constrained
				// unload path.
				RuntimeHelpers.PrepareDelegate(handler);

				base.Push(handler);
			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(ModuleUninitializer.@lock);
			}
		}

		[SecurityCritical] 
		static ModuleUninitializer()
		{
			// Must be set before the instance is created, since both AddHandler and the unload
			// handler lock on it.
			ModuleUninitializer.@lock = new Object();

			ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
		}

		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			EventHandler handler;

			handler = new EventHandler(this.SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += handler;
			AppDomain.CurrentDomain.ProcessExit += handler;
		}

		[SecurityCritical] 
		[PrePrepareMethod]
		private void SingletonDomainUnload(Object source, EventArgs arguments)
		{
			Boolean lockTaken = false;

			RuntimeHelpers.PrepareConstrainedRegions();
			
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();

				Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);

				// A stack enumerates from the top, so the last handler added runs first. An
				// exception from one handler skips the rest, and finally still releases the lock.
				foreach (EventHandler handler in this)
				{
					handler.Invoke(source, arguments);
				}

			}
			finally
			{
				if (lockTaken)
					Monitor.Exit(ModuleUninitializer.@lock);
			}
		}
	}

	[Serializable]
	internal class OpenMPWithMultipleAppdomainsException: Exception
	{
		protected OpenMPWithMultipleAppdomainsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}

		public OpenMPWithMultipleAppdomainsException()
		{
		}

	}
}
