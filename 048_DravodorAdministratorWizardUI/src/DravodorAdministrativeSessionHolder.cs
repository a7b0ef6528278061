/*
 * Wraps a JalmeZo session for administrative use: construction throws unless the user is in the
 * administrators group, then binds a business-logic interface holder to the session. The form
 * manager is created from the session's view site on first access and cached. Dispose releases
 * only the business-logic holder, after which BusinessLogic throws ObjectDisposedException.
 */
using System;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.BusinessLogic;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;

namespace Dravodor.AdministratorWizard.UI
{
	public class DravodorAdministrativeSessionHolder
	: IDravodorAdministrativeSession, IDisposable
	{
		public DravodorAdministrativeSessionHolder(IJalmeZoSession jalmeZoSession)
		{
			JalmeZoSession = jalmeZoSession;

			// IsUserInGroups is given a single group, so element 0 is the answer for the
			// administrators group.
			if (!jalmeZoSession.IsUserInGroups(new DS.OID[] { Objects.AdministratorsGroupOID })[0])
				throw new Exception(Dravodor.AdministratorWizard.UI.Resources.AccessDeniedOnlyAdministratorsJalmeZo);
			
			_BusinessLogicSessionInterfaceHolder = new JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IBusinessLogic2>(
				"Business logic", "Business logic 2");
			_BusinessLogicSessionInterfaceHolder.Session = jalmeZoSession;
		}
		#region Служебные
		private JalmeZo.ObjectModel.Data.ExternalModules.InterfaceHolder<IBusinessLogic2> _BusinessLogicSessionInterfaceHolder;
		#endregion

		#region Реализация DravodorAdministrativeSession
		public IJalmeZoSession JalmeZoSession
		{
			get;
			protected set;
		}
		public IBusinessLogic2  BusinessLogic
		{
			get
			{
				// Dispose clears this field to null, which is how a disposed instance is
				// recognised here.
				if (_BusinessLogicSessionInterfaceHolder == null)
					throw new ObjectDisposedException("_BusinessLogicSessionInterfaceHolder");
				return _BusinessLogicSessionInterfaceHolder.Interface;
			}
		}

		private JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormManager _FormManager;
		public JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.IFormManager FormManager
		{
			get
			{
				if (_FormManager == null)
					_FormManager = JalmeZoSession.ViewSite.CreateFormManager();
				return _FormManager;
			}
		}
		#endregion
		public void Dispose()
		{
			Disposable.TryDisposeAndClear(ref _BusinessLogicSessionInterfaceHolder);
		}
	}
}
