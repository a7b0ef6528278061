/*
 * Logs web users out after a period of inactivity. Callers report activity per user OID, which is
 * stored with a timestamp. A one-shot timer fires every five seconds and, while the policy is
 * enabled, finds users idle longer than the timeout, deletes their user sessions whose origin is
 * an IIS worker process, and stops tracking them. The policy starts from the stored Enabled and
 * TimeoutInMinutes values and is replaced later through SetUseLockPolicy.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Sch = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.LockUI.Schema;
using M = Dravodor.JalmeZo.ApplicationServer.Managment;
namespace Dravodor.JalmeZo.ExternalModules.WebXsp
{
	using FD = Dravodor.JalmeZo.ApplicationServer;
	public class WebLockManager : Dravodor.TemplateLibrary.DisposableMarshalByRefObject, IWebLockManager
	{
		private FD.ISession _Session;

		#region CheckInactivity
		/// <summary>
		/// Last reported activity per user. RenewUserActivityStatus and the cleanup pass both touch
		/// it under _LockRoot.
		/// </summary>
		private Dictionary<DS.OID, DateTime> _ActiveUser = new Dictionary<DS.OID, DateTime>();
		private Timer _TimerCheckInactivity;
		private static readonly TimeSpan _CheckInactivityInterval = TimeSpan.FromSeconds(5);
		private object _LockRoot = new object();

		
		public WebLockManager(FD.ISession session)
		{
			this._Session = session;

			
			var objProperties = session.ObjectDataManager.GetProperties(Sch.Policy.ObjectID
				, new DS.TPropertyTag[] { Sch.Policy.Attributes.Enabled.Tag , Sch.Policy.Attributes.TimeoutInMinutes.Tag});
			if (objProperties != null)
			{
				if (objProperties[0].PropertyTag.IsEquals(Sch.Policy.Attributes.Enabled.Tag))
					this.Enabled = objProperties[0].Value.GetbVal();
				if(objProperties[1].PropertyTag.IsEquals(Sch.Policy.Attributes.TimeoutInMinutes.Tag))
				{
					int timeInMinutes = objProperties[1].Value.GetlVal();
					// A timeout of zero or less leaves Timeout at its default zero span, which the
					// check below turns into a disabled policy.
					if (timeInMinutes > 0)
						this.Timeout = new TimeSpan(0, timeInMinutes, 0);
				}
					
				if(this.Timeout.TotalMinutes <= 0)
					this.Enabled = false;
			}
			// A zero period makes the timer fire only once, after five seconds. The callback
			// re-arms it in its finally block, so one pass always ends before the next begins.
			this._TimerCheckInactivity = new Timer(_CheckInactivityTimerProc, System.Threading.Thread.CurrentThread.CurrentUICulture, WebLockManager._CheckInactivityInterval, TimeSpan.Zero);
		}
		private void _CheckInactivityTimerProc(object state)
		{
			try
			{
				// Returning early still reaches the finally block, so the timer keeps ticking
				// while the policy is disabled or no user is tracked.
				if (!this.Enabled)
					return;
				if (this._ActiveUser.Count == 0)
					return;

				lock (this._LockRoot)
				{
					List<DS.OID> listOfInactiveUser = new List<DS.OID>();
					foreach (var activeU in this._ActiveUser)
					{
						TimeSpan diff = DateTime.Now - activeU.Value;
						// For example, with a 10 minute timeout, a user last seen 12 minutes ago
						// gives a diff of 12, which exceeds 10 and marks the user inactive.
						if (diff.TotalMinutes > this.Timeout.TotalMinutes)
							listOfInactiveUser.Add(activeU.Key);
					}
					if (listOfInactiveUser.Count > 0)
						for (int t = 0; t < listOfInactiveUser.Count; t++)
						{
							List<DS.OID> sessionsForDelete = new List<DS.OID>();
							#region Construct restrictions
							FD.Converters.Restrictions.PropertyRestrictionHelper propOriginRestriction
								= new FD.Converters.Restrictions.PropertyRestrictionHelper(FD.AccessControl.Schema.PropertyTags.UserSession.UserOID
									, FD.Converters.Properties.PropertyValueBuilder.Create(listOfInactiveUser[t])
									, DS.relopEQ.ConstVal);
							FD.Converters.Restrictions.TableRestrictionHelper finalRestriction
								= new FD.Converters.Restrictions.TableRestrictionHelper(DS.relopEQ.ConstVal
									, new FD.Converters.Restrictions.IRestrictionHelper[]
										{
											propOriginRestriction
										});
							#endregion
							// Finds the children of the user sessions dictionary whose UserOID
							// equals the inactive user.
							DS.OID[] userSessions = this._Session.ObjectDataManager.GetChildren(
								new DS.OID[] { FD.AccessControl.Schema.Objects.UserSessionsDictionary }, new DS.TPropertyTag[] { FD.AccessControl.Schema.PropertyTags.UserSessions }, finalRestriction);
							if (userSessions != null && userSessions.Length > 0)
							{
								#region Select sessions with origin = w3wp->IIS Sessions
								DS.ObjectProperty[][] userProperty = this._Session.ObjectDataManager.GetProperties(userSessions
									,new DS.TPropertyTag[] { FD.AccessControl.Schema.PropertyTags.UserSession.Origin} );
								if (userProperty != null && userProperty.Length == userSessions.Length)
								{
									for(int o = 0;o<userSessions.Length;o++)
									{
										// Only sessions whose origin contains w3wp.exe, the IIS
										// worker process, are removed. Sessions the same user
										// holds from other clients stay.
										if (userProperty[o][0].PropertyTag.IsEquals(FD.AccessControl.Schema.PropertyTags.UserSession.Origin) && userProperty[o][0].Value.GetstrVal().Contains("w3wp.exe"))
											sessionsForDelete.Add(userSessions[o]);
									}
								}
								#endregion
								#region Delete sessions
								if(sessionsForDelete.Count > 0)
									this._Session.ObjectDataManager.DeleteObjects(sessionsForDelete.ToArray());
								#endregion
							}
							// The user leaves the table whether or not any sessions were found, so
							// they are tracked again only after their next
							// RenewUserActivityStatus.
							this._ActiveUser.Remove(listOfInactiveUser[t]);
						}
				}

				return;
			}
			catch
			{
				// Any failure ends this pass silently. A user whose cleanup failed is not removed
				// and is checked again on the next tick.
				return;
			}
			finally
			{
				if (this._TimerCheckInactivity != null)
					this._TimerCheckInactivity.Change(WebLockManager._CheckInactivityInterval, TimeSpan.Zero);
			}


		}
		#endregion
		public void RenewUserActivityStatus(DS.OID userOID)
		{
			lock (this._LockRoot)
			{
				// Adding a new entry and overwriting an old one both restart the idle clock for
				// that user.
				this._ActiveUser[userOID] = DateTime.Now;
			}
		}
		public bool Enabled { get; private set; }
		public TimeSpan Timeout { get; private set; }
		public void SetUseLockPolicy(bool enabled, int minutes)
		{
			this.Enabled = enabled && minutes > 0;
			// A non-positive timeout disables the policy, as in the constructor.
			this.Timeout = new TimeSpan(0, minutes, 0);
		}
	}
}
