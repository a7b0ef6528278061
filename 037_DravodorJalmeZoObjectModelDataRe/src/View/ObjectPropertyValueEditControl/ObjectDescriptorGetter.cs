/*
 * Looks up users through the business-logic users-and-departments module, filtered by a user
 * group, and turns each one into an ObjectDescriptor holding its OID and name. The module
 * interface is fetched by full type name from the external module manager on first use and then
 * cached in a field, which Dispose releases.
 */
using System;
using System.Linq;
using Dravodor.JalmeZo.ApplicationServer.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl
{
	public class ObjectDescriptorGetter
		:Dravodor.TemplateLibrary.Disposable
		,IObjectDescriptorGetter
	{
		/// <summary>
		/// Создает <see cref="ObjectDescriptorGetter"/>
		/// </summary>
		/// <param name="mgr">Менеджер внешних модулей</param>
		public ObjectDescriptorGetter(
			IManager mgr
			)
		{
			_Mgr = mgr ?? throw new ArgumentNullException(nameof(mgr));
		}

		private JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager2 _UsersAndDepartmentsManager
		{
			get
			{
				// Only a null cache triggers a lookup, so a null result from the manager means the
				// lookup is repeated on every access.
				if(this.__UsersAndDepartmentsManager == null)
					this.__UsersAndDepartmentsManager =
						(JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager2)
						this._Mgr.GetExternalModuleInterface(
							"Business logic",
							typeof(JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager2).FullName
						);

				return this.__UsersAndDepartmentsManager;
			}
		}

		IManager _Mgr;
		public ObjectDescriptor[] GetObjects(DS.OID userGroupFilter)
		{
			var items = this._UsersAndDepartmentsManager.SearchUsers(
				JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.SearchFields.AllFields,
				null,
				ApplicationServer.Converters.OID.Unspecified,
				userGroupFilter);

			// An empty search gives null rather than an empty array, so callers must handle null.
			if(items == null || items.Length == 0)
				return null;

			// Null user entries are skipped, so the array can be shorter than the search result.
			return
				items
				.Where(usr => usr != null)
				.Select(usr => new ObjectDescriptor(usr.UserOID, usr.Name))
				.ToArray();
		}

		Dravodor.JalmeZo.ExternalModules.BusinessLogic.UsersAndDepartments.IUsersAndDepartmentsManager2 __UsersAndDepartmentsManager;

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				TryDisposeAndClear(ref this.__UsersAndDepartmentsManager);
			}

			base.Dispose(disposing);
		}
	}
}
