/*
 * Runs a two-step ticket login: the first step takes an email and looks up its ticket, and the
 * second takes the access identifier as a password and checks it against the ticket's access
 * records. _StepNumber tracks progress and is advanced before validation on each call, so a failed
 * step cannot be repeated and any call after the second fails. GetWorkingInterface opens a session
 * for the ticket's user only after the second step has passed.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Authentication;
using Dravodor.JalmeZo.ApplicationServer;
using DS;

namespace Dravodor.JalmeZo.ExternalModules.TicketAuthentication.Authentication
{
	class Context : Dravodor.JalmeZo.ApplicationServer.Implementation.XInterface, DSA.IContext
	{
		private readonly IServerAlgorithmSite _ServerSite;
		private Ticket _Ticket;
		private Int32 _StepNumber;
		public Context(IServerAlgorithmSite serverSite)
		{
			this._ServerSite = serverSite;			
		}
		/// <summary>
		/// Throws DSA.Failure unless a ticket was found and its access check passed; the session is
		/// created for the ticket's user and wrapped with the ticket ID and email.
		/// </summary>
		public MarshalByRefObject GetWorkingInterface()
		{
			if (this._Ticket == null || !this._Ticket.AccessAllowed)
				throw new DSA.Failure();
			OID UserID = this._Ticket.UserID;
			return new TicketSession((ISession)this._ServerSite.CreateWorkingInterface(UserID), this._Ticket.ID, this._Ticket.Email);
		}
		public DSA.IContext_package.Status _Step(ref Object data)
		{
			try
			{
				switch (_StepNumber)
				{
					case 0:
						this._StepNumber = 1;
						String Email = null;
						if (data != null)
							Email = data as String;
						if (String.IsNullOrWhiteSpace(Email))
							return DSA.IContext_package.Status.asFailure;
						String result = (String)data;
						var Ticket = new Ticket(this._ServerSite.AdministrativeSession, result);
						if (Ticket.ID.IsEmptyOrUnspecified())
							return DSA.IContext_package.Status.asFailure;
						this._Ticket = Ticket;
						return DSA.IContext_package.Status.asContinue;
					case 1:
						this._StepNumber = 2;
						String Password = null;
						if (data != null)
							Password = data as String;
						if (String.IsNullOrWhiteSpace(Password))
							return DSA.IContext_package.Status.asFailure;
						if (this._Ticket == null)
							return DSA.IContext_package.Status.asFailure;
						if (this._Ticket.ID.IsEmptyOrUnspecified())
							return DSA.IContext_package.Status.asFailure;
						// AccessAllowed caches its first result, so the password must be set
						// before that property is read.
						this._Ticket.Password = Password;
						if (!this._Ticket.AccessAllowed)
							return DSA.IContext_package.Status.asFailure;
						return DSA.IContext_package.Status.asSuccess;
					default:
						return DSA.IContext_package.Status.asFailure;
				}
			}
			catch (Exception e)
			{
				TraceSources.Main.Instance.TraceError(e.ToString());
				throw;
			}
		}
	}
}
