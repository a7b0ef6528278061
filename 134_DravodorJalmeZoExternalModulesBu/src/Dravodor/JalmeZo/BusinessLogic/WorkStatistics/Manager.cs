/*
 * Gives one user session its view of work statistics. Each of the four work calls returns early
 * when the shared Controller is unlicensed or when the session acts as the administrator user;
 * otherwise it queues a closure on the Controller through AddWork. The queued work carries the
 * SessionHolder built from the user session, so the Controller later runs it against that session.
 */
namespace Dravodor.JalmeZo.BusinessLogic.WorkStatistics
{
	using System;
	using TemplateLibrary;
	using Dravodor.JalmeZo.ApplicationServer.Utilities;

	internal class Manager: DisposableMarshalByRefObject, IWorkStatistics
	{
		#region Private data members
		Controller				_Controller;
		SessionHolder			_SSH;
		DS.OID					_ActAsUserID;
		#endregion // Private data members


		#region Constructors
		public Manager(Controller controller, Dravodor.JalmeZo.ApplicationServer.ISession userSession)
		{
			if (userSession == null)
				throw new ArgumentNullException("userSession");

			_SSH = new SessionHolder(userSession);

			// Read once here; every administrator check below compares against this stored value.
			_ActAsUserID = _SSH.Session.AccessControlManager.RoleManager.ActAsUserOID;

			_Controller = controller;
		}
		#endregion // Constructors

		#region Public methods
		public void BeginWork(DS.OID documentOID, DS.OID categoryOID)
		{
			// Uses UnspecifiedObjectOID as the parent when none is given.
			this.BeginWork(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Objects.UnspecifiedObjectOID, documentOID, categoryOID);
		}

		public void BeginWork(DS.OID parentOID, DS.OID documentOID, DS.OID categoryOID)
		{
			if (!_Controller.Licensed)
				return;

			if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(_ActAsUserID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
				return;

			// The arguments are captured by the closure, so the Controller receives them when it
			// runs the work, not at the time of this call.
			this._Controller.AddWork(() => { this._Controller.BeginWork(this._SSH, parentOID, documentOID, categoryOID); });
		}

		public void Activate(DS.OID documentOID)
		{
			if (!_Controller.Licensed)
				return;

			if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(_ActAsUserID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
				return;

			this._Controller.AddWork(() => { this._Controller.Activate(this._SSH, documentOID); });
		}

		public void Deactivate()
		{
			if (!_Controller.Licensed)
				return;

			if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(_ActAsUserID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
				return;

			this._Controller.AddWork(() => { this._Controller.Deactivate(this._SSH); });
		}

		public void EndWork(DS.OID documentOID)
		{
			if (!_Controller.Licensed)
				return;

			if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(_ActAsUserID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorUserOID))
				return;

			this._Controller.AddWork(() => { this._Controller.EndWork(this._SSH, documentOID); });
		}

		/// <summary>
		/// Reports five sixths of the Controller lease, computed on ticks: a 60 s lease of
		/// 600,000,000 ticks gives 500,000,000 ticks, which is 50 s.
		/// </summary>
		public TimeSpan		LeaseTime { get { return new TimeSpan(_Controller.LeaseTime.Ticks / 6 * 5); } }


		/// <summary>
		/// Subscription is forwarded without the licensing or administrator checks.
		/// </summary>
		public void Subscribe(Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.IWorkCallback workCallback)
		{
			this._Controller.Subscribe(workCallback);
		}

		public void Unsubscribe(Dravodor.JalmeZo.ExternalModules.BusinessLogic.WorkStatistics.IWorkCallback workCallback)
		{
			this._Controller.Unsubscribe(workCallback);
		}
		#endregion // Public methods

		#region Protected methods
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}
		#endregion // Protected methods
	}
}
