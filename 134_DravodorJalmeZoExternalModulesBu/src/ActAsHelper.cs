/*
 * Runs a piece of code on behalf of another user. ActAs clones the held server session and
 * switches the clone into acting as the given user. It then passes the clone to a delegate, or to
 * the overridable ActingProcedure, and ends the acting and disposes the clone in finally blocks.
 * Each stage that can fail reports to its own overridable hook. The default hooks do nothing, so
 * by default no exception leaves ActAs.
 */
using System;

using DS;
using DS.Events;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Utilities;
using Dravodor.JalmeZo.ApplicationServer.Utilities.Events;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic
{
	class ActAsHelper
	{
		/// <summary>
		/// Receives the cloned holder whose session is already acting as the target user; the
		/// holder is disposed right after the call returns.
		/// </summary>
		public delegate void ActingProcedureDelegate(SessionHolder session);
		protected SessionHolder _SSH;

		public void ActAs(OID userOID)
		{
            ActAs(userOID, new ActingProcedureDelegate(ActingProcedure));

		}
/// конструктор
		public ActAsHelper(SessionHolder serverSessionHolder)
		{
			_SSH = serverSessionHolder;
		}

		public void ActAs(OID userOID, ActingProcedureDelegate actingProcedure)
		{
			try
			{
				SessionHolder newSSH;
				try
				{
					newSSH = new SessionHolder(_SSH.Session.Clone());
				}
				catch (Exception deadnessOfProgrammer)
				{
					OnSessionCloneError(deadnessOfProgrammer, userOID);
					// The clone was never made, so there is nothing to dispose.
					return;
				}

				try
				{
					try
					{
						newSSH.Session.AccessControlManager.RoleManager.BeginActAs(userOID);
					}
					catch (Exception deadnessOfProgrammer)
					{
						OnBeginActAsError(deadnessOfProgrammer, userOID);
						// Returning here still runs the outer finally, so the clone is disposed,
						// but EndActAs is skipped because acting never began.
						return;
					}
					try
					{
						actingProcedure(newSSH);
					}
					finally
					{
						try
						{
							newSSH.Session.AccessControlManager.RoleManager.EndActAs();

						}
						catch (Exception someError)
						{
							// An EndActAs failure is handed to its hook and does not propagate, so
							// disposal of the clone still follows.
							OnEndActAsError(someError, userOID);
						}
					}
				}
				finally
				{
					newSSH.Session.Dispose();
				}
			}
			catch (Exception someError)
			{
				OnActAsError(someError);
			}
		}

        protected virtual  void ActingProcedure (SessionHolder sessionHolder)
        {
        }
        protected virtual void OnSessionCloneError (Exception e, OID userOID)
        {
        }
        protected virtual void OnBeginActAsError (Exception e, OID userOID)
        {
        }
        protected virtual void OnEndActAsError (Exception e, OID userOID)
        {
        }
        protected virtual void OnActAsError (Exception e)
        {
        }
	}
}
