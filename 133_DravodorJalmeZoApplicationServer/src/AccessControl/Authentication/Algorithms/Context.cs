/*
 * Runs the two-step challenge-response login for users stored in the user database. Step 0 takes a
 * user name, looks it up through the site's administrative session, and replies with a per-context
 * random string as the challenge. Step 1 takes the client's hash of that challenge plus the stored
 * password hash and compares the two. A success or a change-password outcome sets the step number
 * negative, which is what lets GetWorkingInterface hand out a session through the site. Unknown
 * users are not rejected at step 0, so the reply to an unknown name looks the same as the reply to
 * a known one until step 1 fails.
 */
namespace Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication.Algorithms
{
	using System;
	using Dravodor.JalmeZo.ApplicationServer.Implementation;


	#region class Context
	internal class Context : XInterface, DSA.IContext
	{
		#region constructor
		public Context(IServerAlgorithmSite serverSite)
		{
			this._ServerSite = serverSite;
			this._RandomString = Guid.NewGuid( ).ToString( );
			this._StepNumber = 0;
			TraceSource.Instance.TraceInformation("Authentication.Algorithms.Context: {0}", _RandomString);
		}
		#endregion
		#region members
		private IServerAlgorithmSite _ServerSite;
		private string _RandomString;
		/// <summary>
		/// Starts as the default user OID and keeps that value when the name is not found.
		/// </summary>
		private DS.OID _UserOID = ObjectDataManagment.UserPropertyTag.DefaultUserOID;
		private int _StepNumber;
		/// <summary>
		/// Set at step 0 for an unknown user so that the failure is reported only at step 1.
		/// </summary>
		private bool _DefferedFailure;
		private bool _NeedChangePassword;
		#endregion
		#region base overriding
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.Infrastructure)]
		public override object InitializeLifetimeService()
		{
			// Lets the site apply its lease times to this context.
			return this._ServerSite.InitializeLifetimeService(base.InitializeLifetimeService( ));
		}
		#endregion
		#region DSA.IContext Members
		/// <summary>
		/// Requires a finished step 1; a user who must change the password receives only the
		/// change-password interface of a session opened for them, not the session itself.
		/// </summary>
		public MarshalByRefObject GetWorkingInterface()
		{
			if(!this._Authenticated)
			{
				throw new DSA.Failure( );
			}
			if(this.NeedChangePassword)
			{
				return (MarshalByRefObject)((ISession)this._ServerSite.CreateWorkingInterface(this._UserOID)).AccessControlManager.UserManagment.ChangeMyPassword( );
			}
			return this._ServerSite.CreateWorkingInterface(this._UserOID);
		}
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "object", Justification = "Required by IDL definition")]
		public DSA.IContext_package.Status _Step(ref object data)
		{
			ISession session = this._ServerSite.AdministrativeSession;
			try
			{
				if(!(data is string))
				{
					throw new omg.org.CORBA.BAD_PARAM(0, omg.org.CORBA.CompletionStatus.Completed_No);
				}
				switch(this._StepNumber)
				{
					case 0:
						{
							string userName = ((string)data);
							// The same ref parameter carries the challenge back to the client.
							data = this._RandomString;
							DS.OID userOID = session.AccessControlManager.UserManagment.FindUser(userName);
							if(Converters.OID.IsUnspecified(userOID))
							{
                                _DefferedFailure = true;
							}
							else
							{
								this._UserOID = userOID;
							}
							TraceSource.Instance.TraceInformation("Authentication.Algorithms.Context _Step0: _UserOID={0}", DS.OIDExtensions.ToStringRepresentation(_UserOID));
							this._StepNumber++;
							return DSA.IContext_package.Status.asContinue;
						}
					case 1:
						{
							TraceSource.Instance.TraceInformation("Authentication.Algorithms.Context _Step1: _UserOID={0}", DS.OIDExtensions.ToStringRepresentation(_UserOID));
							if(this._DefferedFailure)
							{
								TraceSource.Instance.TraceInformation("Authentication.Algorithms.Context _Step1: _DefferedFailure return asFailure ");
								return DSA.IContext_package.Status.asFailure;
							}

							string userName, password, confirmation, notes;
							AccountOptions accountOptions;
							((ObjectDataManagment.AccessControl.UserManagment)session.AccessControlManager.UserManagment).GetUserInfo(this._UserOID, out userName, out password, out confirmation, out notes, out accountOptions);
							TraceSource.Instance.TraceInformation("Authentication.Algorithms.Context _Step1: GetUserInfo done");

							bool needForceChange = false;

							// The forced-change account flag takes priority; otherwise an expired
							// account also requires a change, which is reported only after the
							// password check succeeds.
							if((accountOptions & AccountOptions.ChangePasswordOnNextLogon) != 0)
							{
								needForceChange = true;
								this._NeedChangePassword = true;
							}
							else
							{
								this._NeedChangePassword = session.AccessControlManager.UserManagment.AreAccountsExpired(new[] { this._UserOID })[0];
							}

							// An account without a password that must change it is accepted
							// without checking any answer and marked authenticated, so it can
							// reach the change-password interface.
							if(password == null && this.NeedChangePassword)
							{
								this._StepNumber = -1;
								return DSA.IContext_package.Status.asChangePassword;
							}

							// A null password with no pending change is treated like a disabled
							// account.
							if((accountOptions & AccountOptions.Disabled) != 0 || password == null)
							{
								return DSA.IContext_package.Status.asAccountDisabled;
							}

							// Brings a plain stored password into the prefixed hash form so the
							// comparison below works for either storage form.
							if(!Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo.IsPasswordHashed(password))
							{
								password = Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo.HashPasswordWithPrefix(password);
							}

							// remove hashprefix of JalmeZo -> because with or without the hash, the finally hash is the same:
							// so abbreviated the hash prefix could be abbreviated in database as well...
							// because of that temporary hack through here!
							if(password.StartsWith("{fd}"))
								password = password.Remove(0, "{fd}".Length);

							string receivedAnswer = (string)data;
							// The expected answer is the hash of the challenge concatenated with
							// the stored hash; the comparison ignores case.
							string checkAnswer = Dravodor.JalmeZo.ApplicationServer.Connection.AuthenticationAlgorithms.JalmeZo.Hash(this._RandomString + password);
							if(string.Compare(receivedAnswer, checkAnswer, true) != 0)
							{
								// A wrong answer for a known user is reported with the site's
								// address when brute-force protection is configured.
								if(this._ServerSite.BruteForceProtection != null)
								{
									this._ServerSite.BruteForceProtection.ReportAttempt(this._UserOID, userName, confirmation, password, this._ServerSite.Address);
								}

								return DSA.IContext_package.Status.asFailure;
							}
							this._StepNumber = -1;
							if(this.NeedChangePassword)
							{
								// Correct password with a pending change: asChangePassword when
								// the account flag forced it, asExpired when the account had
								// expired.
								return needForceChange ? DSA.IContext_package.Status.asChangePassword : DSA.IContext_package.Status.asExpired;
							}
							TraceSource.Instance.TraceInformation("Authentication.Algorithms.Context _Step1: return asSuccess" + Environment.NewLine);

							return DSA.IContext_package.Status.asSuccess;
						}
				}
			} 
			catch(Exception ex)
			{
				TraceSource.Instance.TraceError(ex.Message);
				throw new JalmeZoException(Resource.UserAutentificationError, ex);
			}

			return DSA.IContext_package.Status.asFailure;
		}
		#endregion
		#region security checkers
		private bool _Authenticated
		{
			get
			{
				// Steps 0 and 1 mean the exchange is still in progress; -1 is set only on success
				// or in the password-less change case.
				return this._StepNumber < 0;
			}
		}
		private bool NeedChangePassword
		{
			get
			{
				return _NeedChangePassword;
			}
		}
		#endregion
	}
	#endregion

}
