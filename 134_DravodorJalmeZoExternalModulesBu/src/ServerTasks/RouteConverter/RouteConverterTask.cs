/*
 * Moves routes out of the flat RoutesStorage list into year and month folders chosen by each
 * route's local creation time. Execute reads all routes and their creation times, finds or creates
 * the year folder and then the month folder, and moves the route there. Folder OIDs are cached in
 * two dictionaries so each folder is looked up or created once per run. A fifteen-minute deadline
 * stops the loop early, and when no routes remain at the root the task disables itself.
 */
namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.ServerTasks.RouteConverter
{
	using System;
	using System.Collections.Generic;

	using Dravodor.JalmeZo.ApplicationServer;
	using Dravodor.JalmeZo.ApplicationServer.Converters;
	using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
	using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
	using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
	using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
	using CategoriesSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
	using TaskManagerSchema = Dravodor.JalmeZo.ApplicationServer.Managment.TaskManager.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
	using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;

	public class RouteConverterTask
	{
		ISession _Session;

		public RouteConverterTask(ISession session)
		{
			_Session = session;
		}

		internal void Execute()
		{
			TraceSources.Main.Instance.TraceInformation(Resource.StartingConvertRoutes);

			int routeObjectsProcessed = 0;
			// Deadline of fifteen minutes from the start, checked before each route; routes not
			// reached stay at the root for a later run.
			DateTime dt = DateTime.Now.AddMinutes(15);
			long expirationDate = dt.Ticks;

			DS.OID[] routes = _Session.ObjectDataManager.GetChildren(RoutesStorage.OID, RoutesStorage.Attributes.Routes.Tag);

			// An empty root means every route is already filed, so the task's Enabled flag is set
			// to false.
			if ((routes == null) || (routes.Length == 0))
			{
				_Session.ObjectDataManager.SetProperties(Routes.Schema.Tasks.RouteConverterTaskOID,
					new DS.ObjectProperty[] { ObjectPropertyBuilder.Create(false, TaskManagerSchema.PropertyTags.Enabled) });

				TraceSources.Main.Instance.TraceInformation(Resource.FinishConvertRoutes, routeObjectsProcessed);
				return;
			}

			DS.ObjectProperty[][] properties = _Session.ObjectDataManager.GetProperties(routes, new DS.TPropertyTag[] { PropertyTags.ObjectCreationTime });

			Dictionary<string, DS.OID> yearDictionary = new Dictionary<string, DS.OID>();
			// Keyed by year folder OID and compared with OID.EqualityComparer rather than default
			// equality.
			Dictionary<DS.OID, Dictionary<string, DS.OID>> yearMonthFolders = new Dictionary<DS.OID, Dictionary<string, DS.OID>>(OID.EqualityComparer.Instance);

			for (int i = 0; i < routes.Length; i++)
			{
				if (expirationDate < DateTime.Now.Ticks)
					break;

				// Routes without a readable creation time are skipped and stay at the root.
				if ((properties[i] != null) && (properties[i].Length != 0) &&
					DS.TPropertyTagExtensions.IsEquals(properties[i][0].PropertyTag, PropertyTags.ObjectCreationTime))
				{
					// DateTime.FromFileTime already returns local time, so ToLocalTime leaves it
					// unchanged; for example a route created on 15 March 2021 local time goes to
					// year "2021", month "03".
					DateTime timeUtc = DateTime.FromFileTime(properties[i][0].Value.GettVal());
					DateTime timeLocal = timeUtc.ToLocalTime();

					string yearKey = timeLocal.Year.ToString();
					DS.OID currentMonthFolderInStorage = OID.Unspecified;

					DS.OID yearFolderStorageOID;
					if (yearDictionary.TryGetValue(yearKey, out yearFolderStorageOID))
						currentMonthFolderInStorage = _GetOrCreateMonthFolderInStorage(yearFolderStorageOID, timeLocal, yearMonthFolders);
					else
					{
						DS.OID yearFolderInStorage = _GetOrCreateFolderInStorage(RoutesStorage.OID, YearStorage.Category.OID, yearKey);
						yearDictionary[yearKey] = yearFolderInStorage;
						currentMonthFolderInStorage = _GetOrCreateMonthFolderInStorage(yearFolderInStorage, timeLocal, yearMonthFolders);
					}

					// The move happens only if a month folder OID came back, and only moved routes
					// are counted.
					if (!DS.OIDExtensions.IsEmptyOrUnspecified(currentMonthFolderInStorage))
					{
						_Session.ObjectDataManager.MoveChild(RoutesStorage.OID, RoutesStorage.Attributes.Routes.Tag,
							currentMonthFolderInStorage, RoutesStorage.Attributes.Routes.Tag, routes[i]);
						routeObjectsProcessed++;
					}
				}
			}

			TraceSources.Main.Instance.TraceInformation(Resource.FinishConvertRoutes, routeObjectsProcessed);
		}

		/// <summary>
		/// Looks the month up in the per-year cache first; on a miss it finds or creates the folder
		/// through _GetOrCreateFolderInStorage and stores it, adding the year's dictionary when
		/// that year is seen for the first time.
		/// </summary>
		DS.OID _GetOrCreateMonthFolderInStorage(DS.OID yearfolderOID, DateTime creationDate, Dictionary<DS.OID, Dictionary<string, DS.OID>> yearMonthFolders)
		{
			Dictionary<string, DS.OID> monthFolders;

			// "MM" gives a two-digit month, so March is "03" and folder names sort in calendar
			// order.
			string currentMonthString = creationDate.ToString("MM");
			DS.OID curMonthFolderInYear;

			if (yearMonthFolders.TryGetValue(yearfolderOID, out monthFolders))
			{
				if (monthFolders.TryGetValue(currentMonthString, out curMonthFolderInYear))
					return curMonthFolderInYear;

				var folder = _GetOrCreateFolderInStorage(yearfolderOID, MonthStorage.Category.OID, currentMonthString);
				yearMonthFolders[yearfolderOID].Add(currentMonthString, folder);
				return folder;
			}

			DS.OID folderYearPath = _GetOrCreateFolderInStorage(yearfolderOID, MonthStorage.Category.OID, currentMonthString);
			yearMonthFolders[yearfolderOID] = new Dictionary<string, DS.OID>();
			yearMonthFolders[yearfolderOID].Add(currentMonthString, folderYearPath);

			return folderYearPath;
		}

		DS.OID _GetOrCreateFolderInStorage(DS.OID storageOID, DS.OID categoryFolderOID, string folderName)
		{
			// Matches children whose UniqueName equals the folder name.
			var restrictionFolderName = new PropertyRestrictionHelper(CategoriesSchema.PropertyTags.UniqueName, folderName, DS.relopEQ.ConstVal, RestrictionParametersBuilder.Create(0x00010000));
			var restriction = new TableRestrictionHelper(DS.resProperty.ConstVal, restrictionFolderName);

			DS.OID[] folder = _Session.ObjectDataManager.GetChildren(new DS.OID[] { storageOID }, new DS.TPropertyTag[] { RoutesStorage.Attributes.Folders.Tag }, restriction.GetTableRestriction());

			// If several folders match, the first one returned is used.
			if ((folder != null) && (folder.Length > 0))
				return folder[0];

			// A new folder gets the given category and the same string as both UniqueName and
			// DisplayName, so the lookup above finds it next time.
			List<DS.ObjectProperty> dprops = new List<DS.ObjectProperty>();
			dprops.Add(ObjectPropertyBuilder.Create(categoryFolderOID, PropertyTags.ObjectCategoryOID));
			dprops.Add(ObjectPropertyBuilder.Create(folderName, CategoriesSchema.PropertyTags.UniqueName));
			dprops.Add(ObjectPropertyBuilder.Create(folderName, PropertyTags.DisplayName));

			return _Session.ObjectDataManager.CreateObject(storageOID, RoutesStorage.Attributes.Folders.Tag, dprops.ToArray());
		}
	}
}
