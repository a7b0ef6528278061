/*
 * Sends usage analytics events for a session on background tasks. DoReport is the main path: the
 * first time it runs it marks the first start and sends one admin-entry event. On later runs it
 * reads or creates a server ID, a first-start date and the last report date, all stored on the
 * categories storage object. After the first week it sends a full report at most once every seven
 * days, then writes back any values it created. All failures are swallowed, so reporting never
 * reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using DS;
using PropertyTag = Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Licensing;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Advertising;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Objects = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.Objects;


namespace Dravodor.JalmeZo.UserHelp
{
    public class AnalyticsReport
    {
        /// <summary>
        /// Session used for every property read and write and for licensing, module and department
        /// lookups.
        /// </summary>
        private ObjectModel.Data.IJalmeZoSession _Session;
        private static TPropertyTag _FIRST_START_BOOL = PropertyTag.FromUInt32( 0x8935000B ); // 2302083083
        private static TPropertyTag _ANALYTICS_REPORT_DATE = PropertyTag.FromUInt32( 0x89360040 );// 2302214208
        private const string ADMIN_LOGIN = "adminlogin";
        /// <summary>
        /// Label sent with the admin-entry event, picked once per instance by the product flag.
        /// </summary>
        private string DEMO_VERSION = ApplicationServer.ProductName.IsRalteVan ? Resource.RALTEVAN_DEMO : Resource.JALMEZO_DEMO;
        
        public AnalyticsReport( ObjectModel.Data.IJalmeZoSession session )
        {
            _Session = session;
        }

        /// <summary>
        /// Returns the earliest creation time among the categories of document libraries whose
        /// category name contains ".x". Starts from now, so it returns the current time when there
        /// are no libraries or none match. It assumes the category array lines up index for index
        /// with the library array.
        /// </summary>
        private DateTime _DetectFirstStartDate()
        {
            DateTime firstStartDate = DateTime.Now;
            OID[] libraries = _Session.ObjectDataManager.GetChildren( DocumentsLibraryStorage.Objects.OID,
                                                                        DocumentsLibraryStorage.Attributes.Libraries.Tag );
            if( libraries != null ) {
                ObjectModel.Data.ICategoryDescriptionHolder[] categories = _Session.CategoriesManager.GetObjectsCategories( libraries );
                for( int i = 0; i < libraries.Length; i++ ) {
                    ObjectModel.Data.ICategoryDescriptionHolder cat = categories[ i ];
                    if( cat != null ) {
                        if( cat.Name.Contains( ".x" ) ) {
                            // One object and one tag are requested, so the single value sits at
                            // [0][0].
                            ObjectModel.Data.IPropertyValueHolder[][] props = _Session.GetObjectsProperties( new OID[] { cat.Id },
                                                                                                          new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCreationTime } );

                            if( props[ 0 ][ 0 ].Exists ) {
                                // The stored creation time is a Windows file time, converted here
                                // to a local DateTime.
                                DateTime dt = DateTime.FromFileTime( props[ 0 ][ 0 ].Property.GettVal() ).ToLocalTime();
                                if( firstStartDate > dt ) {
                                    firstStartDate = dt;
                                }
                            }
                        }
                    }
                }
            }
            return firstStartDate;
        }

        /// <summary>
        /// Fire-and-forget: returns at once, and any error while resolving the account or sending
        /// the event is discarded on the worker task.
        /// </summary>
        public void DoReportWithSimpleEvent( string eventCategory, string eventAction, string eventLabel )
        {
            Task.Factory.StartNew( () => {
                try {
                    string googleAccount = ApplicationServer.ProductName.GetGoogleAnalyticsAccount( _Session.Session );
                    Dravodor.GoogleAnalytics.AnalyticsReport report = new Dravodor.GoogleAnalytics.AnalyticsReport( googleAccount );
                    report.TrackEvent( eventCategory, eventAction, eventLabel );
                } catch( Exception ) {
                }
            } );
        }

        /// <summary>
        /// Builds the admin-entry label from the installed module count and the Windows product
        /// name read from the registry. If the key or value is missing, the OS part is empty. For
        /// example, three modules give "Modules:3   OS:" followed by that name. Any exception falls
        /// back to the ADMIN_LOGIN text.
        /// </summary>
        private string _GetAdminLoginText( ApplicationServer.ISession session )
        {
            try {
                string productName = string.Empty;
                using( Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey( "SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion" ) ) {
                    if( key != null ) {
                        productName = key.GetValue( "ProductName" ) as string;
                    }
                }
                int moduleCount = 0;
                OID[] modules = session.ExternalModulesManager.ExternalModuleOIDs;
                if( modules != null ) {
                    moduleCount = modules.Length;
                }
                return string.Format( "Modules:{0}   OS:{1}", moduleCount, productName );
            } catch( Exception ) {
            }
            return ADMIN_LOGIN;
        }

        /// <summary>
        /// Runs entirely on a background task and never throws to the caller.
        /// </summary>
        public void DoReport()
        {
            Task.Factory.StartNew( () => {
                try {
                    string googleAccount = ApplicationServer.ProductName.GetGoogleAnalyticsAccount( _Session.Session );

                    // Reading _FirstStart has side effects: when no flag is stored, it writes the
                    // flag and a first-start date and returns true. So only the very first call
                    // takes this branch and skips the weekly report. It must also run before the
                    // read below, which then sees the date it stored.
                    if( _FirstStart ) {//log admin login with version information
                        Dravodor.GoogleAnalytics.AnalyticsReport reportAdmin = new Dravodor.GoogleAnalytics.AnalyticsReport( googleAccount );
                        try {
                            reportAdmin.TrackEvent( Resource.ADMIN_ENTERING, DEMO_VERSION, _GetAdminLoginText( _Session.Session ) );
                        } catch( Exception ) {
                        }
                        return;
                    }

                    // The values come back in tag order: [0] last report date, [1] first-start
                    // date, [2] server ID.
                    ObjectModel.Data.IPropertyValueHolder[][] propertiesArr = _Session.GetObjectsProperties( new OID[] { Objects.CategoriesStorageOID },
                                                                                                              new TPropertyTag[] { _ANALYTICS_REPORT_DATE,
                                                                                                                                   Settings._FIRST_START_DATE,
                                                                                                                                   Settings._UNIQUE_SERVER_ID } );
                    if( propertiesArr == null || propertiesArr.Length == 0 || propertiesArr[ 0 ] == null ) {
                        return;
                    }
                    ObjectModel.Data.IPropertyValueHolder[] properties = propertiesArr[ 0 ];

                    List<ObjectProperty> propForSave = new List<ObjectProperty>();
                    string serverUniqID = string.Empty;
                    // The server ID is created once as an upper-case GUID and saved, so later
                    // reports reuse the same value.
                    if( !properties[ 2 ].Exists ) {
                        serverUniqID = Guid.NewGuid().ToString().ToUpper();
                        propForSave.Add( ObjectPropertyBuilder.Create( serverUniqID, Settings._UNIQUE_SERVER_ID ) );
                    } else {
                        serverUniqID = properties[ 2 ].Property.GetstrVal();
                    }

                    DateTime firstStartDate = DateTime.Now;
                    // Normally the first-start branch has already stored this date. The fallback
                    // estimates it from library category creation times.
                    if( !properties[1].Exists ) {
                        firstStartDate = _DetectFirstStartDate();
                        propForSave.Add( ObjectPropertyBuilder.Create( firstStartDate, Settings._FIRST_START_DATE ) );
                    } else {
                        firstStartDate = DateTime.FromFileTime( properties[ 1 ].Property.GettVal() ).ToLocalTime();
                    }

                    bool sendReport = false;
                    DateTime lastLoginTime = DateTime.Now;
                    // A report goes out only after more than seven days since the first start, and
                    // then only if no report was ever made or the last one is at least seven days
                    // old. For example, first start 10 days ago and last report 5 days ago sends
                    // nothing; a last report 8 days ago sends. Math.Abs also lets a first-start
                    // date more than seven days in the future qualify.
                    if( Math.Abs( ( DateTime.Now - firstStartDate ).TotalDays ) > 7 ) {//start analytic report after week
                        if( properties[ 0 ].Exists ) {
                            lastLoginTime = DateTime.FromFileTime( properties[ 0 ].Property.GettVal() ).ToLocalTime();
                            if( ( DateTime.Now - lastLoginTime ).TotalDays >= 7 ) {
                                sendReport = true;
                            }
                        } else {
                            sendReport = true;
                        }
                    }

                    if( sendReport ) {
                        try { 
                            string organizationName;
                            string extendedInformation;
                            int workingDays;
                            int librariesCount;
                            string fullOwnerAndVersion;
                            string eventCategory = _GetReportText( serverUniqID, firstStartDate, out organizationName, out extendedInformation,
                                                                   out workingDays, out librariesCount, out fullOwnerAndVersion );
                            Dravodor.GoogleAnalytics.AnalyticsReport report = new Dravodor.GoogleAnalytics.AnalyticsReport( googleAccount );
                            // Sends a simple event plus a fuller information record built from the
                            // same values.
                            report.TrackEvent( eventCategory, organizationName, extendedInformation );
                            report.ReportInformation( fullOwnerAndVersion, organizationName, serverUniqID,
                                                      workingDays, librariesCount,
                                                      firstStartDate, DateTime.Now );
                        } catch( Exception ) {
                        }
                        // The report date is recorded even when sending threw, so a failed attempt
                        // still waits another week before retrying.
                        propForSave.Add( ObjectPropertyBuilder.Create( DateTime.Now, _ANALYTICS_REPORT_DATE ) ); 
                    }
                    // Only values that were generated or refreshed are written back, and they are
                    // all written in one call.
                    if( propForSave.Count > 0 ) {
                        _Session.ObjectDataManager.SetProperties( Objects.CategoriesStorageOID, propForSave.ToArray() );
                    }
                } catch (Exception) {
                }
            } );
        }

        /// <summary>
        /// Collects the report fields and returns the owner-and-version text, which DoReport uses
        /// as the event category. Each out value has a default: "No departments", 0 working days
        /// and a count of 0 until the queries fill them.
        /// </summary>
        private string _GetReportText( string serverUniqID, DateTime firstStartDate, out string organizationName, out string extendedInformation,
                                       out int workingDays, out int librariesCount, out string fullOwnerAndVersion )
        {
            organizationName = "No departments";
            workingDays = 0;
            librariesCount = 0;
            IManager licMan = _Session.Session.LicensingManager;
            string owner = licMan.GetLicenseUserValue("LicenseOwner");
            if( string.IsNullOrWhiteSpace( owner ) ) {
                owner = "Unknown owner";
            }
            string version = licMan.GetLicenseUserValue("Version");
            if( string.IsNullOrWhiteSpace( version ) ) {
                version = "Unknown version";
            }
            // The version is appended only when the owner text does not already contain it. For
            // example, owner "Owner 5.2" with version "5.2" stays "Owner 5.2", while owner "Owner"
            // gives "Owner 5.2".
            fullOwnerAndVersion = owner;
            if( !fullOwnerAndVersion.Contains( version ) ) {
                fullOwnerAndVersion = fullOwnerAndVersion + " " + version;
            }
            
            OID[] currDepartments = _Session.ObjectDataManager.GetChildren( DepartmentDictionary.Folder.OID, 
                                                                            DepartmentDictionary.Attributes.AllDepartments.Tag );
            // The organization name is the display name of the first department returned.
            if( currDepartments != null && currDepartments.Length > 0 ) {
                OID currDepartment = currDepartments[ 0 ];
                organizationName = _Session.ObjectDataManager.GetObjectDisplayName( currDepartment );
            } 

            // Libraries are counted under a table restriction that wraps an existence check on the
            // ReadOnly field.
            ExistRestrictionHelper notReadOnlyExistRestriction = new ExistRestrictionHelper(DocumentLibrary.PropertyTags.Field.ReadOnly);

            TableRestrictionHelper includeReadOnlyRestriction = new TableRestrictionHelper(8, new IRestrictionHelper[] { notReadOnlyExistRestriction });
            TableRestrictionHelper restriction = new TableRestrictionHelper(2, new IRestrictionHelper[] { includeReadOnlyRestriction });

            librariesCount = _Session.ObjectDataManager.GetChildrenCount(DocumentsLibraryStorage.Objects.OID, DocumentsLibraryStorage.Attributes.Libraries.Tag, (TableRestriction)restriction);

            string workingDaysText = string.Empty;
            TimeSpan timeSpan = DateTime.Now - firstStartDate;
            // Working days are reported only after more than three days and are truncated, so 9.8
            // days gives 9. Otherwise workingDays stays 0 and the label gets no days part.
            if( timeSpan.TotalDays > 3 ) {
                int days = (int)timeSpan.TotalDays;
                workingDaysText = string.Format( " Days: {0}", days );
                workingDays = days;
            }
            // For example, this gives "Libraries:4 Days: 9 ServerID:" followed by the ID.
            extendedInformation = string.Format( "Libraries:{0}", librariesCount ) + workingDaysText + " ServerID:" + serverUniqID;
            return fullOwnerAndVersion;
        }

        /// <summary>
        /// True only on the read that finds no stored flag. That same read saves the flag with a
        /// first-start date of now, so every later read returns false. Any exception yields false,
        /// and nothing is sent as a first start.
        /// </summary>
        private bool _FirstStart
        {
            get {
                bool firstStart = false;
                try {
                    OID categoryOID = Objects.CategoriesStorageOID;
                    ObjectProperty[] props = _Session.ObjectDataManager.GetProperties( categoryOID, new TPropertyTag[] { _FIRST_START_BOOL } );
                    // The flag counts as present when the first returned property carries the
                    // flag's tag. Its stored value is not checked.
                    if( props != null && props[ 0 ].PropertyTag.IsEquals( _FIRST_START_BOOL ) ) {
                        firstStart = false;
                    } else {
                        ObjectProperty[] toSave = new ObjectProperty[] { ObjectPropertyBuilder.Create( true, _FIRST_START_BOOL ), 
                                                                         ObjectPropertyBuilder.Create( DateTime.Now, Settings._FIRST_START_DATE ) };
                        _Session.ObjectDataManager.SetProperties( categoryOID, toSave );
                        firstStart = true;
                        
                    }
                } catch (Exception) {
                }
                return firstStart;
            }
        }
    }
}
