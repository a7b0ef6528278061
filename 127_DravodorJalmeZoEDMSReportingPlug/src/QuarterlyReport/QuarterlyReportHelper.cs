/*
 * Counts citizen-request documents for the quarterly report over a fixed creation-date period. The
 * constructor stores the session and period and resolves the source folders once: the EDMS
 * department's citizen-requests root plus those direct child folders that are not virtual document
 * containers. Every count method then builds a restriction that ANDs the inclusive creation-date
 * range with its own condition and queries the source folders. One helper instance therefore gives
 * figures for the same period and folders across many calls.
 */
using System;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport
{
	/// <summary>
	/// Класс помошник для Генератора отчетов
	/// </summary>
	class QuarterlyReportHelper
	{
		#region Fields
		/// <summary>
		/// Сессия с сервером базы данных.
		/// </summary>
		private IJalmeZoSession _Session;

		/// <summary>
		/// Inclusive bounds of the creation-date filter applied by every query; time of day counts,
		/// so an end of 23:59:59 keeps the whole last day.
		/// </summary>
		private DateTime _StartDate;
		private DateTime _EndDate;

		/// <summary>
		/// Идентификаторы папок-источников
		/// </summary>
		private DS.OID[] _SourceFolderIDs;
		#endregion

		/// <summary>
		/// Консруктор QuarterlyReportHelper
		/// </summary>
		/// <param name="session">Сессия с сервером базы данных.</param>
		/// <param name="startDate">Начало периода.</param>
		/// <param name="endDate">Конец периода.</param>
		public QuarterlyReportHelper( IJalmeZoSession session, DateTime startDate, DateTime endDate)
		{
		  _Session = session;
		  _StartDate = startDate;
		  _EndDate = endDate;
		 

		 IObjectDataManager objectDataManager = session.ObjectDataManager;

		 // The department interface comes from the EDMS external module and is disposed as soon as
		 // the folder list is built; only folder IDs are kept.
		 using ( IDepartment department = (IDepartment)_Session.ExternalModuleManager.GetExternalModuleInterface( "EDMS", typeof( IDepartment ).ToString() ) )
		 {
			OIDSet folderIDs = new OIDSet();

			// корневой процессинг входящих сообщений
			DS.OID rootFolder = department.CitizenRequestsFolder;
			// The root is a source even when it has no child folders.
			folderIDs.Add( rootFolder );
			
			// процессинги
			DS.OID[] folders = objectDataManager.GetChildren( rootFolder, Folder.Attributes.Folders.Tag );
			if ( folders != null && folders.Length > 0 )
			{
			   // Flags come back in the same order as folders, so index i pairs each child with
			   // its flag: for children A, B, C flagged false, true, false the sources are root, A
			   // and C.
			   bool[] virtualFolders = objectDataManager.VirtualContainersManager.AreVirtualContainers(folders, Folder.Attributes.Documents.Tag);
			   for (int i = 0; i < folders.Length; i++)
			   {
				  if (!virtualFolders[i])
				  {
					 folderIDs.Add(folders[i]);
				  }
			   }
			}

			// Only direct children are checked; folders nested deeper are not added.
			_SourceFolderIDs = folderIDs.ToArray();
		 }
	  }

	  /// <summary>
	  /// Количество документов попавших под фильтр 
	  /// </summary>
	  /// <param name="tag">идентификатор типа поля</param>
	  /// <param name="valueOID">значение поля</param>
	  /// <returns>Количество документов</returns>
	  public int GetDocumnetCount( DS.TPropertyTag tag, DS.OID valueOID)
	  {
		 // Counts documents in the period whose tag equals valueOID.
		 return GetDocumnetCount(new PropertyRestrictionHelper(tag, valueOID, DS.relopEQ.ConstVal));
	  }

	  public int GetDocumnetCountByPersonallyFileld()
	  {
		  // Counts documents in the period whose personal reception flag equals true.
		  return GetDocumnetCount(new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.PersonalReception,true, DS.relopEQ.ConstVal));
	  }
	  /// <summary>
		/// Количество документов попавших под фильтр 
		/// </summary>
		/// <param name="restrictionHelper">дополнительные ограничения для выборки</param>
		/// <returns>Количество документов</returns>
		public int GetDocumnetCount( params IRestrictionHelper[] restrictionHelper)
		{
			 // Counts are taken per source folder and added: folders returning 4, 0 and 2 give 6.
			 int summaryCount = 0;
		   // считаем сумму по процессингам
		   int folderCount = _SourceFolderIDs.Length;

		   for ( int i = 0; i < folderCount; i++ )
		   {
			  int count = _Session.ObjectDataManager.GetChildrenCount(_SourceFolderIDs[i], Folder.Attributes.Documents.Tag, _CreateTableRestriction(restrictionHelper));
			  summaryCount += count;
		   }
		  
			return summaryCount;
		}

		/// <summary>
		///  Создает ограничение для выборки
		/// </summary>
		/// <param name="restrictionHelper">дополнительне ограничение для поиска</param>
		/// <returns>ограничение для выборки по умолчанию + восстановленное </returns>
		private DS.TableRestriction _CreateTableRestriction(params IRestrictionHelper[] restrictionHelper)
		{
			List<IRestrictionHelper> restrictionCollectionHelper = new List<IRestrictionHelper>();
			// The two date bounds come first and the caller's restrictions are appended, all
			// joined by resAND, so extra conditions only narrow the period filter; null or empty
			// input leaves just the date range.
			restrictionCollectionHelper.Add(new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, _StartDate, DS.relopGE.ConstVal));
			restrictionCollectionHelper.Add(new PropertyRestrictionHelper(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION, _EndDate, DS.relopLE.ConstVal));

			// задаем дополнительне ограниченя
			if ( restrictionHelper != null && restrictionHelper.Length > 0 )
			{
				restrictionCollectionHelper.AddRange(restrictionHelper);
			}

			return new TableRestrictionHelper(DS.resAND.ConstVal, restrictionCollectionHelper.ToArray()).GetTableRestriction();
		}
	  
		public int GetDocumnetFieldValueCount( DS.TPropertyTag tag, DS.OID valueOID, DS.TPropertyTag tagFieldValue)
		{
		   // Unlike the counting methods, this fetches the matching documents from all source
		   // folders in one call and then reads the field from each.
		   DS.OID[] docs = _Session.ObjectDataManager.GetChildren( _SourceFolderIDs, 
															   new DS.TPropertyTag[] { Folder.Attributes.Documents.Tag }, 
															   _CreateTableRestriction(new PropertyRestrictionHelper( tag, valueOID, DS.relopEQ.ConstVal)), 
															   true, 
															   true );
		   
		   if ( docs == null || docs.Length == 0 )
			 return 0;

		   DS.ObjectProperty[][] props = _Session.ObjectDataManager.GetProperties(docs, new DS.TPropertyTag[] { tagFieldValue });
		   // A missing result or a property array whose length differs from the document list
		   // yields 0 rather than a partial sum.
		   if ( props == null || props.Length != docs.Length )
			 return 0;

		   int summ = 0;
		   foreach ( DS.ObjectProperty[] prop in props )
		   {
			 // Only a first property whose value type equals the field tag's type is added, so
			 // documents lacking the field or holding another type add nothing: values 3 and 5
			 // plus one of a different type sum to 8.
			 if ( prop != null && prop.Length > 0 && prop[0].Value.Discriminator == tagFieldValue.Type )
			 {
			   summ += prop[0].Value.GetlVal();
			 }
		   }

		   return summ;
		}
		/// <summary>
		/// Количество документов с путем
		/// </summary>
		public int GetDocumnetCountWidthSubRestriction( DS.TPropertyTag subTag,DS.TPropertyTag tag, DS.OID valueOID  )
		{
			// Wraps a single equality on tag inside a SubRestrictionHelper on subTag, then counts
			// it together with the period filter.
			return GetDocumnetCount(new SubRestrictionHelper(subTag, new TableRestrictionHelper(DS.resAND.ConstVal, new PropertyRestrictionHelper(tag,valueOID, DS.relopEQ.ConstVal)).GetTableRestriction()));
		}


		public int GetDocumnetCountWidthSubRestriction(DS.TPropertyTag subTag, DS.TPropertyTag tag, params string[] values)
		{
			// Null or empty values return 0 without querying.
			if ( values == null || values.Length == 0 )
				return 0;

			List<IRestrictionHelper> restrictionHelpers = new List<IRestrictionHelper>();
			foreach ( string item in values )
			{
				restrictionHelpers.Add(new PropertyRestrictionHelper(tag, item, DS.relopEQ.ConstVal));
			}

			// The value equalities are joined with resOR, so matching any one is enough: values a
			// and b give tag = a OR tag = b under subTag.
			return GetDocumnetCount(new SubRestrictionHelper(subTag, new TableRestrictionHelper(DS.resOR.ConstVal, restrictionHelpers.ToArray()).GetTableRestriction()));
		}
		public int GetDocumnetCountWidthSubRestriction(DS.TPropertyTag subTag, DS.OID objectOID,DS.TPropertyTag tag, params string[] values)
		{
			if ( values == null || values.Length == 0 )
				return 0;

			List<IRestrictionHelper> restrictionHelpers = new List<IRestrictionHelper>();
			// The object OID equality joins the value equalities in the same resOR group under
			// subTag.
			restrictionHelpers.Add(new PropertyRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID, objectOID, DS.relopEQ.ConstVal));
			foreach ( string item in values )
			{
				restrictionHelpers.Add(new PropertyRestrictionHelper(tag, item, DS.relopEQ.ConstVal));
			}

			return GetDocumnetCount(new SubRestrictionHelper(subTag, new TableRestrictionHelper(DS.resOR.ConstVal, restrictionHelpers.ToArray()).GetTableRestriction()));
		}

	}
}
