/*
 * Authenticates process-monitor clients with the same challenge-response exchange as the
 * user-database login, but checks them against two parallel lists in the application settings,
 * where the user at position n pairs with the password at position n. Step 0 finds the login's
 * index and returns a random challenge, deferring an unknown-user failure to step 1. Step 1
 * compares the hashed answer and on success sets the step to -1, after which GetWorkingInterface
 * returns the factory's process monitor.
 */
using System;
using System.Configuration;
using Dravodor.JalmeZo.ApplicationServer.Implementation;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using omg.org.CORBA;

namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.Algorithms.ProcessMonitor
{
	internal class ProcessMonitorContext : XInterface, DSA.IContext
	{
		private Monitoring.IProcessMonitorFactory _ProcessMonitorFactory;

		internal ProcessMonitorContext(Monitoring.IProcessMonitorFactory processMonitorFactory)
		{
			this._ProcessMonitorFactory = processMonitorFactory ?? throw new ArgumentNullException(nameof(processMonitorFactory));
			_RandomString = Guid.NewGuid().ToString();
			_StepNumber = 0;
		}

		#region DSA.IContext Members
		public MarshalByRefObject GetWorkingInterface()
		{
			// Only a successful step 1 leaves the step number negative.
			if (_StepNumber >= 0)
				throw new DSA.Failure();

			return (MarshalByRefObject)this._ProcessMonitorFactory.ProcessMonitor;
		}

		public DSA.IContext_package.Status _Step(ref object data)
		{
			try
			{
				if (!(data is string))
					throw new BAD_PARAM(0, CompletionStatus.Completed_No);

				int stepNumber = _StepNumber;
				switch (stepNumber)
				{
					case 0:
						string login = (string)data;
						data = _RandomString;
						this._LoginIndex = _IsUserExists(login);
						if (this._LoginIndex < 0)
							_DefferedFailure = true;
						_StepNumber++;
						return DSA.IContext_package.Status.asContinue;
					case 1:
						{
							if (_DefferedFailure)
								return DSA.IContext_package.Status.asFailure;

							var password = _GetUserPassword(this._LoginIndex);
							// Null means the password setting is missing or has fewer entries than
							// the user list.
							if (password == null)
								return DSA.IContext_package.Status.asFailure;

							if (!Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo.IsPasswordHashed(password))
								password = Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo.HashPasswordWithPrefix(password);

							// remove hashprefix of JalmeZo -> because with or without the hash, the finally hash is the same:
							// so abbreviated the hash prefix could be abbreviated in database as well...
							// because of that temporary hack through here!
							if (password.StartsWith("{fd}"))
								password = password.Remove(0, "{fd}".Length);

							string receivedAnswer = (string)data;
							// Same expected answer as the user-database login: the hash of the
							// challenge plus the stored hash, compared ignoring case.
							string computedAnswer = Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo.Hash(_RandomString + password);
							if (string.Compare(receivedAnswer, computedAnswer, true) != 0)
								return DSA.IContext_package.Status.asFailure;

							_StepNumber = -1;
							return DSA.IContext_package.Status.asSuccess;
						}
				}
			}
			catch (Exception ex)
			{
				System.Diagnostics.Trace.WriteLine(ex.Message);

				throw new JalmeZoException(Resource.UserAutentificationError, ex);
			}

			return DSA.IContext_package.Status.asFailure;
		}

		/// <summary>
		/// Splits "ProcessMonitor.Passwords" on ';' or ','; for "a;b", index 1 returns "b" and
		/// index 2 returns null. A missing setting throws inside the try and also yields null.
		/// </summary>
		private static string _GetUserPassword(int index)
		{
			if (index < 0)
				return string.Empty;

			try
			{
				string[] passwords = ConfigurationManager.AppSettings["ProcessMonitor.Passwords"].Split(new char[] { ';', ',' });
				if (passwords.Length > index)
					return passwords[index];
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// Returns the zero-based position of the exact, case-sensitive login in
		/// "ProcessMonitor.Users", or -1 when it is absent or the setting is missing; empty entries
		/// between separators still count as positions, keeping indexes aligned with the password
		/// list.
		/// </summary>
		private static int _IsUserExists(string login)
		{
			try
			{
				string[] users = ConfigurationManager.AppSettings["ProcessMonitor.Users"].Split(new char[] { ';', ',' });
				return Array.IndexOf(users, login);
			}
			catch
			{
			}

			return -1;
		}

		#endregion
		private string _RandomString;
		private int _StepNumber;
		private bool _DefferedFailure;
		private int _LoginIndex;
	}
}
