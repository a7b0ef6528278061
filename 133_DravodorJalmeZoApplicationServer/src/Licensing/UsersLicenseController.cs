/*
 * Re-checks user-account and schema license terms in the background with a one-shot timer. The
 * first check runs 600 seconds after construction, and each later check 130 minutes after the
 * previous one finished. The timer is disarmed during a check and rearmed in a finally block. Any
 * exception, a terms violation included, is only traced. Dispose disarms the timer and clears it
 * under the lock, after which rearming does nothing.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using System;
using System.Threading;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Licensing
{
	internal class UsersLicenseController : Disposable
	{
		Timer _Timer;
		const int _TIMER_INTERVAL_MINUTES = 130;
		const int _TIMER_INTERVAL_INITIAL_SECONDS = 600;

		TimeSpan _TimerMicroSpan;
		IUserConnection _UserConnection;
		License _License;

		object _LockRoot = new object();

		public UsersLicenseController( IUserConnection userConnection, License license )
		{
			_UserConnection = userConnection ?? throw new ArgumentNullException( nameof( userConnection ) );
			_License = license ?? throw new ArgumentNullException( nameof( license ) );

			_TimerMicroSpan = new TimeSpan( 0, _TIMER_INTERVAL_MINUTES, 0 );
			// A period of -1 ticks disables periodic signalling, so the timer fires once and
			// _StartTimer rearms it.
			_Timer = new Timer( _TimerCallback, null, TimeSpan.FromSeconds( _TIMER_INTERVAL_INITIAL_SECONDS ), TimeSpan.FromTicks( -1 ) );
		}

		void _StartTimer()
		{
			lock( _LockRoot )
			{
				// Null after Dispose, so a check finishing after disposal does not rearm.
				if( _Timer != null )
				{
					_Timer.Change( _TimerMicroSpan, TimeSpan.FromTicks( -1 ) );
				}
			}
		}

		void _StopTimer()
		{
			lock( _LockRoot )
			{
				if( _Timer != null )
				{
					// -1 for both due time and period disarms the timer.
					_Timer.Change( -1, -1 );
				}
			}
		}

		void _TimerCallback( object state )
		{
			try
			{
				_StopTimer();
				try
				{
					// A new guard for each check, built from the same license and connection.
					var licenseTermsGuard = new UserAccountAndSchemaLicenseTermsGuard( _License, _UserConnection );
					licenseTermsGuard.EnsureTermsNotViolated();
				}
				finally
				{
					_StartTimer();
				}
			}
			catch( Exception exception )
			{
				// Failures are only traced; the finally above has already rearmed the timer, so
				// checking continues.
				JalmeZo.ApplicationServer.MainTraceSource.Instance.TraceError( "UsersLicenseController main exception: " + exception.ToString() );
			}
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// Disarming and clearing happen under the same lock as _StartTimer, so a callback
				// that is finishing either rearms before this point or finds null.
				lock( _LockRoot )
				{
					_StopTimer();
					_Timer = null;
				}
			}

			base.Dispose( disposing );
		}
	}
}
