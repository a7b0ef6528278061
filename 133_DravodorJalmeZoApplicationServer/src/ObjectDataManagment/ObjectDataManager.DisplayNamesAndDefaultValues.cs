/*
 * Part of the object data manager that answers read-only queries about objects (display names,
 * sizes, mapping between numeric ids and OIDs) and forwards default-value requests. Each database
 * read opens a read-lock TransactionLocker on _UserConnection, queries through the locker's
 * connection, and releases the lock when the using block ends, including on exceptions.
 * Default-value calls share one lazily created manager bound to _UserSession. Dispose releases the
 * owned managers, drops the session and sets _Disposed, which _EnsureNotDisposed checks.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DatabaseProviderGlue;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DataValidation;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DefaultValues;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Searching;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.ObjectLocker;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Logging;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.Events;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment
{
	using FDS = DS;

	internal partial class ObjectDataManager : Dravodor.TemplateLibrary.DisposableMarshalByRefObject,
		IObjectDataManagerInternal
	{
		internal delegate void GetObjectDisplayStringsAndCategoryDescriptionsDelegate(
			int index,
			string displayName,
			CategoryDescription categoryDescription);

		/// <summary>
		/// Возвращает наименования объектов по их ODI-шкам.
		/// </summary>
		/// <param name="oids">ODI объектов, для которых получается наименование.</param>
		/// <returns>Массив наименований объектов.</returns>
		public string[] GetObjectDisplayNames(params FDS.OID[] oids)
		{
			using (var locker = new TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{
				// Only the DisplayName tag is requested, converted into the current user's
				// property tag so that user-specific names are read.
				var arrOfArrObjProps = locker.Connection.GetObjectProperties(oids,
					Converters.PropertyTag.ToUserPropertyTag(
					new[] { PropertyTags.DisplayName }, _UserConnection.UserOID));

				// The result array is the same size as the property result, one slot per returned
				// object; slots start as null.
				string[] displayNames = new string[arrOfArrObjProps.Length];
				for (int i = 0; i < arrOfArrObjProps.Length; ++i)
				{
					// A slot is filled only when the object returned properties and the first one
					// really is DisplayName; otherwise, for example when the property could not be
					// read, the name stays null.
					if ((arrOfArrObjProps[i] != null) &&
						(Converters.PropertyTag.Equals(arrOfArrObjProps[i][0].PropertyTag,
						PropertyTags.DisplayName)))
						displayNames[i] = arrOfArrObjProps[i][0].Value.GetstrVal();
				}

				return displayNames;
			}
		}

		public IValidator CreateDataValidator()
		{
			// When there is no user session, the validator gets a null transaction manager instead
			// of failing here.
			return new DataValidation.Validator(this, _UserSession == null ? null : _UserSession.TransactionManager);
		}

		/// <summary>
		/// Возвращает наименование объекта по его ODI-шке.
		/// </summary>
		/// <param name="oid">ODI объекта, для которого получается наименование.</param>
		/// <returns>Наименование объекта.</returns>
		public string GetObjectDisplayName(FDS.OID oid)
		{
			// Wraps the single OID into the params array and takes the first name, so the result
			// can be null just as in the array version.
			return GetObjectDisplayNames(oid)[0];
		}

		public long[] GetObjectSizes(params FDS.OID[] oids)
		{
			if (oids == null)
				throw new ArgumentNullException("oids");
			// An empty request returns at once, without taking the read lock.
			if (oids.Length == 0)
				return new long[0];

			using (var locker = new TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{
				return locker.Connection.GetObjectSizes(oids);
			}
		}

		public FDS.ObjectProperty[] GetDefaultValues(FDS.OID categoryOID, FDS.OID parentOID,
			FDS.TPropertyTag containerTag)
		{
			return _GetDefaultValuesManager().GetDefaultValues(categoryOID, parentOID, containerTag);
		}

		public FDS.ObjectProperty GetDefaultValueForField(FDS.OID parentCategoryOID, FDS.OID attributeOID,
			out bool isCurrentUser, out bool isDateNow, out bool isDateToday, out bool isLinkToTheParentDocument)
		{
			return _GetDefaultValuesManager().GetDefaultValueForField(parentCategoryOID, attributeOID,
				out isCurrentUser, out isDateNow, out isDateToday, out isLinkToTheParentDocument);
		}

		public FDS.ObjectProperty GetDefaultValueForField(FDS.OID parentCategoryOID, FDS.OID attributeOID,
			out string macrosCode)
		{
			return _GetDefaultValuesManager().GetDefaultValueForField(parentCategoryOID, attributeOID,
				out macrosCode);
		}

		public void SetDefaultValueForField(FDS.OID categoryAttributeOID, FDS.TPropertyTag attributeTag,
			object value, FDS.TPropertyTag parentAttributeTag)
		{
			_GetDefaultValuesManager().SetDefaultValueForField(categoryAttributeOID, attributeTag, value, parentAttributeTag);
		}

		/// <summary>
		/// Every default-value method in this class goes through here, so all of them share one
		/// manager instance.
		/// </summary>
		private IDefaultValuesManager _GetDefaultValuesManager()
		{
			// Created on first use with the session current at that moment; later calls reuse it.
			if (_DefaultValuesManager == null)
				_DefaultValuesManager = new DefaultValuesManager(_UserSession); 
			return _DefaultValuesManager;	
		}

		public IFullDataSearchTagsCollection FullDataSearchTagsCollection { get; private set; }

		public int GetIdByOID(FDS.OID objectOID)
		{
			using (var locker = new TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{
				return locker.Connection.GetIdByOID(objectOID);
			}
		}

		public FDS.OID GetOIDById(int id)
		{
			using (var locker = new TransactionLocker(_UserConnection, DatabaseProvider.Transactions.LockType.Read))
			{
				return locker.Connection.GetOIDById(id);
			}
		}

		/// <summary>
		///Проверяет, не был ли удален текущий экземпляр класса и , если текущий 
		///экземпляр класса был удален, то генерирует исключение ObjectDisposedException.
		///</summary>
		private void _EnsureNotDisposed()
		{
			// ToString() supplies the object name that appears in the ObjectDisposedException.
			if (_Disposed)
				throw new ObjectDisposedException(ToString());
		}

		/// <summary>
		/// Освобождает ресурсы, используемые экземпляром класса
		/// <see cref="DisposableMarshalByRefObject"/>.
		/// </summary>
		/// <param name="disposing">Признак освобождения управляемых ресурсов.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Each owned manager is disposed and its field set to null, so a second Dispose
				// call finds nothing left to release.
				Disposable.TryDisposeAndClear(ref _AccessManager);
				Disposable.TryDisposeAndClear(ref _UserToObjectLocker);
				Disposable.TryDisposeAndClear(ref _LoggingManager);
				Disposable.TryDisposeAndClear(ref _CategoriesManager);
				Disposable.TryDisposeAndClear(ref _ViewsManager);

				// The default values manager and the license are only dropped, not disposed.
				_DefaultValuesManager = null;
				_ServerLicense = null;

				_UserSession = null;

				// After this flag is set, _EnsureNotDisposed throws for every later call that
				// checks it.
				_Disposed = true;
			}
			// The base class is always called, whether or not managed resources were released.
			base.Dispose(disposing);
		}
	}
}
