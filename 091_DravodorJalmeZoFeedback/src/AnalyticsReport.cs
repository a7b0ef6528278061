/*
 * Sends usage events to an analytics service from background tasks and keeps its bookkeeping as
 * properties on the categories storage object. Each report run first checks a stored flag. When
 * the flag is absent, the run writes the flag and a start date and sends only an admin-entering
 * event. Otherwise it reads the stored server ID, first-start date and last report date, creates
 * whichever are missing, and sends a full report with license owner, departments and library count
 * once the timing rules allow. Exceptions inside the background tasks are caught and discarded, so
 * no failure reaches the caller.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using Microsoft.Win32; //Registry

using SystemMath = System.Math;

namespace Dravodor.JalmeZo.Feedback
{
	public class AnalyticsReport
	{
		private ISession _Session;

		/// <summary>
		/// Its presence alone, not its value, marks that the first-start path has already run; see
		/// _FirstStart.
		/// </summary>
		private static TPropertyTag _FIRST_START_BOOL = PropertyTag.FromUInt32(0x8937000B);
		/// <summary>
		/// Time of the last full report, stored as a file time and compared with now to keep
		/// reports seven days apart.
		/// </summary>
		private static TPropertyTag _ANALYTICS_REPORT_DATE = PropertyTag.FromUInt32(0x89390040);

		public AnalyticsReport(ISession session)
		{
			_Session = session;
		}

		#region Detect OID date
		/// <summary>
		/// Parent whose children under LIBRARIES_CONTAINER_TAG are the libraries; used both for
		/// first-start estimation and for library counting.
		/// </summary>
		static DS.OID LIBRARY_STORAGE_ID = ApplicationServer.Converters.OID.FromString("00000000F7ED1B7ADAE14D1183C96DB2B7361741");

		static TPropertyTag LIBRARIES_CONTAINER_TAG = PropertyTag.FromUInt32(0x84BC1F00);
		/// <summary>
		/// Written by _FirstStart on the very first run, or by _DoReport from _DetectFirstStartDate
		/// when it is missing.
		/// </summary>
		static TPropertyTag _FIRST_START_DATE = PropertyTag.FromUInt32(0x89380040);

		/// <summary>
		/// Estimates first use as the earliest creation time, read as a file time and converted to
		/// local time, among library categories whose name contains ".x". With no library or no
		/// such category the result is DateTime.Now, so the seven-day check in _DoReport stays
		/// false for a week.
		/// </summary>
		private DateTime _DetectFirstStartDate()
		{
			DateTime minDate = DateTime.Now;

			IObjectDataManager odm = _Session.ObjectDataManager;

			ApplicationServer.ObjectDataManagment.Categories.IManager categoryManager = odm.CategoriesManager;

			//Library*x categories	
			DS.OID[] objIDs = odm.GetChildren(LIBRARY_STORAGE_ID, LIBRARIES_CONTAINER_TAG); // get all libraries

			if (objIDs != null)
			{
				// Descriptions are read in one batch for all libraries, and the loop below pairs
				// them with objIDs by position.
				IEnumerable<CategoryDescription> categories = categoryManager.GetObjectsCategoryDescription(objIDs, 
					(CategoryDescription.Fields)1503, (AttributeDescription.Fields)1535, true);

				for (int i = 0; i < objIDs.Length; i++)
				{
					CategoryDescription categoryDescription = categories.ElementAt(i);
					
					if (categoryDescription != null && categoryDescription.Name.Contains(".x"))
					{
						ObjectProperty[] props = odm.GetProperties(categoryDescription.CategoryOID, new TPropertyTag[] { PropertyTags.ObjectCreationTime });
						// A returned property whose tag differs from the requested one means the
						// value is absent, so that category is skipped.
						if (props != null && props[0].PropertyTag.IsEquals(PropertyTags.ObjectCreationTime))
						{
							DateTime dt = DateTime.FromFileTime(props[0].Value.GettVal()).ToLocalTime();
							if (minDate > dt)
							{
								minDate = dt;
							}
						}
					}
				}
			}
			return minDate;
		}
		#endregion

		/// <summary>
		/// Starts one event on a background task and returns at once; the task is not awaited, and
		/// any exception, including one from resolving the account, is discarded.
		/// </summary>
		public void DoReportWithSimpleEvent(string eventCategory, string eventAction, string eventLabel)
		{
			Task reportTask = Task.Factory.StartNew(() => 
			{
				try
				{
					Dravodor.GoogleAnalytics.AnalyticsReport googleAnalyticsManager = new Dravodor.GoogleAnalytics.AnalyticsReport(ProductName.GetGoogleAnalyticsAccount(_Session));
					googleAnalyticsManager.TrackEvent(eventCategory, eventAction, eventLabel);
				}
				catch (Exception) { }
			});
		}

		#region Admin entering report
		/// <summary>
		/// Builds the admin-event label from the number of external modules and the Windows product
		/// name in the registry. For example, with no registry value and no modules it gives
		/// "Modules:0   OS:". Any exception makes it return "adminlogin" instead.
		/// </summary>
		private string _GetAdminLoginText(ISession session)
		{
			try
			{
				string osValue = string.Empty;
				using (RegistryKey localKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
				{
					if (localKey != null)
					{
						osValue = localKey.GetValue("ProductName") as string;
					}
				}
				int modulesCount = 0;
				DS.OID[] list = session.ExternalModulesManager.ExternalModuleOIDs;
				if (list != null)
				{
					modulesCount = list.Length;
				}
				return string.Format("Modules:{0}   OS:{1}", modulesCount, osValue);
			}
			catch (Exception) { }
			return ADMIN_LOGIN;
		}

		private const string ADMIN_LOGIN = "adminlogin";

		/// <summary>
		/// Chosen per instance from the product flag and sent as the action of the admin-entering
		/// event.
		/// </summary>
		private string DEMO_VERSION = ProductName.IsRalteVan ? Resource.RALTEVAN_DEMO : Resource.JALMEZO_DEMO;

		#endregion
		public void DoReport()
		{
			_DoReport(false);
		}

		/// <summary>
		/// Unlike DoReport, this skips everything, including the first-start flag write, unless
		/// some employee has logged in within the last five days.
		/// </summary>
		public void DoReportIfServerAlive()
		{
			_DoReport(true);
		}

		/// <summary>
		/// True when at least one actor in the users container has EMPLOYEE_CATEGORY_ID and a
		/// LastLoginTime at or after now minus five days. For example, a login four days ago counts
		/// and one six days ago does not.
		/// </summary>
		private bool _ServerAlive()
		{
			int days = 5;
			DateTime lastLoginFilterDate = DateTime.Now.AddDays(-days);
			var lastLoginTimeCondition = new PropertyRestrictionHelper(ApplicationServer.AccessControl.Schema.PropertyTags.LastLoginTime, lastLoginFilterDate, DS.relopGE.ConstVal);
			var lastLoginTableCondition = new TableRestrictionHelper(DS.resProperty.ConstVal, new IRestrictionHelper[] { lastLoginTimeCondition });

			var employeeCategoryCondition = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, EMPLOYEE_CATEGORY_ID, DS.relopEQ.ConstVal);
			var employeeTableCondition = new TableRestrictionHelper(DS.resProperty.ConstVal, new IRestrictionHelper[] { employeeCategoryCondition });

			// The two property conditions are joined with AND, so an actor must satisfy both to be
			// counted.
			var actorsContainerCondition = new TableRestrictionHelper(DS.resAND.ConstVal, new IRestrictionHelper[] { lastLoginTableCondition, employeeTableCondition });

			if (_Session.ObjectDataManager.GetChildrenCount(ApplicationServer.AccessControl.Schema.Objects.ActorsDictionaryOID, ApplicationServer.AccessControl.Schema.PropertyTags.UserContainer, (TableRestriction)actorsContainerCondition) > 0)
			{
				return true;
			}
			return false;
		}

		private static DS.OID EMPLOYEE_CATEGORY_ID = ApplicationServer.Converters.OID.FromString("00000004E502AEC72DB44F34AD082BD7E7A24584");

		/// <summary>
		/// Order matters here: the liveness check comes first, then the first-start check, then
		/// reading the three stored values and deciding on a report. All stored values are written
		/// together at the end.
		/// </summary>
		private void _DoReport(bool reportOnlyIfServerAlive)
		{
			Task reportTask = Task.Factory.StartNew(() => 
			{
				try
				{
					if (reportOnlyIfServerAlive && !_ServerAlive())
					{
						return;
					}
					string googleAnalyticsAccount = ProductName.GetGoogleAnalyticsAccount(_Session);

					// _FirstStart writes its flag when the flag is missing, so this branch is
					// taken only once per storage and then returns without a full report.
					if (_FirstStart)
					{
						Dravodor.GoogleAnalytics.AnalyticsReport googleAnalyticsManager = new Dravodor.GoogleAnalytics.AnalyticsReport(googleAnalyticsAccount);
						try
						{
							googleAnalyticsManager.TrackEvent(Resource.ADMIN_ENTERING, DEMO_VERSION, _GetAdminLoginText(_Session));
						}
						catch (Exception) { }
						return;
					}

					// The tags are requested in this order, and each index below checks its own
					// tag to tell a stored value from a missing one.
					DS.ObjectProperty[] propVals = _Session.ObjectDataManager.GetProperties(ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, new DS.TPropertyTag[] { _ANALYTICS_REPORT_DATE, _FIRST_START_DATE, ServerIdentification.UNIQUE_SERVER_ID });

					if (propVals == null || propVals.Length == 0)
					{//There is _ANALYTICS_REPORT_DATE and _FIRST_START_DATE properties in the CategoriesStorage, it's sanity check.
						return;
					}

					// New values are collected here and written in one SetProperties call at the
					// end.
					List<DS.ObjectProperty> propertiesToSet = new List<DS.ObjectProperty>();

					string serverUniqID = string.Empty;
					// A missing ID is created as an uppercase GUID in the same format as
					// ServerIdentification, so both share the stored ID.
					if (!propVals[2].PropertyTag.IsEquals(ServerIdentification.UNIQUE_SERVER_ID))
					{
						serverUniqID = Guid.NewGuid().ToString().ToUpper();
						propertiesToSet.Add(ObjectPropertyBuilder.Create(serverUniqID, ServerIdentification.UNIQUE_SERVER_ID));
					}
					else
					{
						serverUniqID = propVals[2].Value.GetstrVal();
					}

					DateTime firstStartDate = DateTime.Now;
					// A missing start date is estimated from library creation times and saved, so
					// the estimate is made only once.
					if (!propVals[1].PropertyTag.IsEquals(_FIRST_START_DATE))
					{
						firstStartDate = _DetectFirstStartDate();
						propertiesToSet.Add(ObjectPropertyBuilder.Create(firstStartDate, _FIRST_START_DATE));
					}
					else
					{
						firstStartDate = DateTime.FromFileTime(propVals[1].Value.GettVal()).ToLocalTime();
					}

					bool isReportNeeded = false;
					DateTime analyticsReportDate = DateTime.Now;

					// Reporting starts only after more than seven days since first start. For
					// example, with a start ten days ago, a last report 7.5 days ago or no stored
					// report date gives a report, while a last report three days ago gives none.
					TimeSpan ts = DateTime.Now - firstStartDate;
					if (SystemMath.Abs(ts.TotalDays) > 7)
					{
						if (propVals[0].PropertyTag.IsEquals(_ANALYTICS_REPORT_DATE))
						{
							analyticsReportDate = DateTime.FromFileTime(propVals[0].Value.GettVal()).ToLocalTime();
							if ((DateTime.Now - analyticsReportDate).TotalDays >= 7)
							{
								isReportNeeded = true;
							}
						}
						else //loaded for the first time
						{
							isReportNeeded = true;
						}
					}
					if (isReportNeeded)
					{
						try
						{
							string organizationName;
							string extendedInformation;
							int workingDays;
							int librariesCount;
							string fullOwnerAndVersion;

							string reportText = _GetReportText(serverUniqID, firstStartDate, out organizationName, out extendedInformation, out workingDays, out librariesCount, out fullOwnerAndVersion);
							Dravodor.GoogleAnalytics.AnalyticsReport googleAnalyticsManager = new Dravodor.GoogleAnalytics.AnalyticsReport(googleAnalyticsAccount);
							googleAnalyticsManager.TrackEvent(reportText, organizationName, extendedInformation);
							googleAnalyticsManager.ReportInformation(fullOwnerAndVersion, organizationName, serverUniqID, workingDays, librariesCount, firstStartDate, DateTime.Now);
						}
						catch (Exception) { }

						// The date is stored even when sending failed, so the next attempt waits
						// another seven days.
						propertiesToSet.Add(ObjectPropertyBuilder.Create(DateTime.Now, _ANALYTICS_REPORT_DATE));
					}
					// Nothing is written when every value already existed and no report was due.
					if (propertiesToSet.Count > 0)
					{
						_Session.ObjectDataManager.SetProperties(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, propertiesToSet.ToArray());
					}
				}
				catch (Exception) {}
			});
		}

		/// <summary>
		/// Reads the flag. If the flag is absent, writes it together with the current time as the
		/// first-start date and returns true, so later reads return false. Any storage error also
		/// gives false.
		/// </summary>
		private bool _FirstStart
		{
			get
			{
				bool _firstStart = false;

				try
				{					
					DS.OID solutionsContainerOID = ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID;

					DS.ObjectProperty[] propVals = _Session.ObjectDataManager.GetProperties(solutionsContainerOID, new DS.TPropertyTag[] { _FIRST_START_BOOL });
					if (propVals != null && propVals[0].PropertyTag.IsEquals(_FIRST_START_BOOL))
					{
						_firstStart = false;
					}
					else
					{
						DS.ObjectProperty[] prop = new DS.ObjectProperty[] 
						{
							Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(true, _FIRST_START_BOOL),
							Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(DateTime.Now, _FIRST_START_DATE)
						};
						_Session.ObjectDataManager.SetProperties(solutionsContainerOID, prop);
						_firstStart = true;
					}
				}
				catch (Exception) { }

				return _firstStart;
			}
		}

		private static TPropertyTag READ_ONLY_LIBRARY_TAG = PropertyTag.FromUInt32(0x6681000B);
		private static DS.OID DEPARTMENT_DICTIONARY_ID = ApplicationServer.Converters.OID.FromString("00000000F2D25111C72C4CC290187F45BD552F1B");
		private static TPropertyTag DEPARTMENTS_TAG = PropertyTag.FromUInt32(0x360E1F00);
		/// <summary>
		/// Collects the report fields. The department display names are joined with ";" and cut to
		/// 200 characters, with "No departments" kept when there are none. Only libraries without
		/// the read-only tag are counted. Days since first start are included when they exceed
		/// three: 5.9 days gives workingDays 5 and " Days: 5", while 2.5 days gives 0 and no days
		/// text. Returns the owner-and-version text, which the caller uses as the event category.
		/// </summary>
		private string _GetReportText(string serverUniqID, DateTime firstStartDate, out string organizationName, out string extendedInformation, out int workingDays, out int librariesCount, out string fullOwnerAndVersion)
		{
			organizationName = "No departments";
			workingDays = 0;
			librariesCount = 0;

			ApplicationServer.Licensing.IManager licManager = _Session.LicensingManager;
			string owner = licManager.GetLicenseUserValue("LicenseOwner");
			if (string.IsNullOrWhiteSpace(owner))
			{
				owner = "Unknown owner";
			}

			string version = licManager.GetLicenseUserValue("Version");
			if (string.IsNullOrWhiteSpace(version))
			{
				version = "Unknown version";
			}

			fullOwnerAndVersion = owner;
			// The version is appended only when the owner text lacks it: owner "X 2.0" with
			// version "2.0" stays as is, while owner "X" becomes "X 2.0".
			if (!fullOwnerAndVersion.Contains(version))
			{
				fullOwnerAndVersion += " " + version;
			}


			IObjectDataManager odm = _Session.ObjectDataManager;
			DS.OID[] items = odm.GetChildren(DEPARTMENT_DICTIONARY_ID, DEPARTMENTS_TAG);

			if (items != null && items.Length != 0)
			{
				string[] names = odm.GetObjectDisplayNames(items);
				string org = string.Join(";", names);
				if (org.Length > 200)
				{
					organizationName = org.Substring(0, 200);
				}
				else
				{
					organizationName = org;
				}
			}

			// Wrapped as NOT(EXIST tag), so the count covers libraries that lack the read-only
			// tag.
			var librariesCondition = new ExistRestrictionHelper(READ_ONLY_LIBRARY_TAG);
			TableRestrictionHelper librariesTableCondition = new TableRestrictionHelper(DS.resExist.ConstVal, new IRestrictionHelper[] { librariesCondition });
			TableRestrictionHelper categoryTableCondition = new TableRestrictionHelper(DS.resNOT.ConstVal, new IRestrictionHelper[] { librariesTableCondition });

			librariesCount = odm.GetChildrenCount(LIBRARY_STORAGE_ID, LIBRARIES_CONTAINER_TAG, (TableRestriction)categoryTableCondition);
			string days = string.Empty;

			TimeSpan ts = DateTime.Now - firstStartDate;
			if (ts.TotalDays > 3)
			{
				int tempDays = (int)ts.TotalDays;
				days = string.Format(" Days: {0}", tempDays);
				workingDays = tempDays;
			}
			// For example, "Libraries:4 Days: 12 ServerID:" followed by the server GUID.
			extendedInformation = string.Format("Libraries:{0}", librariesCount) + days + " ServerID:" + serverUniqID;
			return fullOwnerAndVersion;

		}
	}
}
