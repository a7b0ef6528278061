/*
 * Finds registration documents and registration records by their registration data, using the
 * session's object data manager for every query. GetRegisteredDocuments and
 * CheckRegNumberInSpecifiedFolder build the same nested restriction. A document must have the
 * given category, and at least one of its registration records must match the department and the
 * formatted number, with a RegDate inside the calendar year of the given date. The first searches
 * all document containers; the second searches one folder and takes the department from the user
 * the session acts as. SearchRecordByDocument, IsFirstRecord and
 * IsRegistredInCurrentUserDepartment instead query the entries of EntryStorage by their linked
 * document, and IsRegistered reads a document's own registration records.
 */
using System;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document;
using Department = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Department;
using SortOrderSet = DS.SortOrderSet;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using OID = DS.OID;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using DS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Helpers
{
    /// <summary>
    /// Holds no state besides the session, so every answer comes from a fresh query and reflects
    /// the session's current identity and rights.
    /// </summary>
    public class CheckRegNumber
    {
        /// <summary>
        /// Set once in the constructor without a null check; a null session only fails at the first
        /// query.
        /// </summary>
        private ISession _Session;

        public CheckRegNumber(ISession session)
        {
            _Session = session;
        } 

        /// <summary>
        /// Returns the OIDs of documents of the given category that already carry the formatted
        /// number for the given department in the same year as regDate. Only the category, the
        /// number and the date are validated; departmentOID goes into the record restriction as
        /// given.
        /// </summary>
        public OID[] GetRegisteredDocuments( OID categoryOID, OID departmentOID, string formattedNumber, DateTime regDate )
        {
            // An empty or unspecified OID is rejected with ArgumentNullException even though the
            // value is not null.
            if ( categoryOID.IsEmptyOrUnspecified() )
            {
                throw new ArgumentNullException( "categoryOID" );
            }
            if ( string.IsNullOrEmpty( formattedNumber ) )
            {
                throw new ArgumentNullException( "formattedNumber" );
            }
            // DateTime.MinValue is treated as "no date given" and rejected like a missing
            // argument.
            if ( regDate == DateTime.MinValue )
            {
                throw new ArgumentNullException( "regDate" );
            }

            // The outer AND needs both the category match and the sub-restriction. The
            // sub-restriction is applied to each document's RegistrationRecords table, so a
            // document matches when one of its records meets all four record conditions. The date
            // bounds cover the whole year of regDate, not the day. For any date in year Y the
            // range runs from Y-01-01 00:00:00 up to Y-12-31 23:59:59 plus 9,999,999 ticks, and
            // 9,999,999 ticks of 100 ns is 0.9999999 s, which is the last tick of the year. Both
            // bounds are inclusive (GE and LE).
            var searchResults =  _Session.ObjectDataManager.GetObjectsInContainers
                                (
                                    new TPropertyTag[] { Folder.Attributes.Documents.Tag },
                                    new TableRestrictionHelper
                                           (
                                                DS.resAND.ConstVal,
                                                new IRestrictionHelper[]
                                                {
                                                     new PropertyRestrictionHelper
                                                            (
                                                                PropertyTags.ObjectCategoryOID,
                                                                categoryOID,
                                                                DS.relopEQ.ConstVal
                                                            ),
                                                     new SubRestrictionHelper
                                                            (
                                                                Document.Attributes.RegistrationRecords.Tag,
                                                                new TableRestrictionHelper
                                                                    (
                                                                        DS.resAND.ConstVal,
                                                                        new IRestrictionHelper[]
                                                                        {
                                                                           new PropertyRestrictionHelper
                                                                                (
                                                                                    RegistrationRecord.Attributes.RegDepartment.Tag,
                                                                                    departmentOID,
                                                                                    DS.relopEQ.ConstVal
                                                                                ),
                                                                            new PropertyRestrictionHelper
                                                                                (
                                                                                    RegistrationRecord.Attributes.RegNumber.Tag,
                                                                                    formattedNumber,
                                                                                    DS.relopEQ.ConstVal
                                                                                 ),
                                                                             new PropertyRestrictionHelper
                                                                                (
                                                                                    RegistrationRecord.Attributes.RegDate.Tag,
                                                                                    new DateTime(regDate.Year, 1, 1),
                                                                                    DS.relopGE.ConstVal
                                                                                ),
                                                                              new PropertyRestrictionHelper
                                                                                (
                                                                                    RegistrationRecord.Attributes.RegDate.Tag,
                                                                                    new DateTime(regDate.Year, 12, 31, 23, 59, 59).AddTicks(9999999),
                                                                                    DS.relopLE.ConstVal
                                                                                )
                                                                        }
                                                                    )
                                                                .GetTableRestriction()
                                                            )
                                                    }
                                           )
                                        .GetTableRestriction(),
                                    new SortOrderSet()
                                );
            // The array is returned as the object data manager produced it; an empty SortOrderSet
            // means this code asks for no ordering.
            return searchResults;
        }

        /// <summary>
        /// Checks for registry number by searching only in the specified folder
        /// </summary>
        /// <returns>list of output registred doc for current user department</returns>
        public OID[] CheckRegNumberInSpecifiedFolder( OID categoryOID,  string formattedNumber, DateTime regDate, OID folderOID )
        {
            // Checks run in the order category, folder, number, date, and the first one that fails
            // throws. Empty OIDs and MinValue are reported as ArgumentNullException.
            if ( categoryOID.IsEmptyOrUnspecified() )
            {
                throw new ArgumentNullException( "categoryOID" );
            }
            if ( folderOID.IsEmptyOrUnspecified() )
            {
                throw new ArgumentNullException( "folderOID" );
            }
            if ( string.IsNullOrEmpty( formattedNumber ) )
            {
                throw new ArgumentNullException( "formattedNumber" );
            }
            if ( regDate == DateTime.MinValue )
            {
                throw new ArgumentNullException( "regDate" );
            }
            // The department is not a parameter here. It is read from the Department attribute of
            // RoleManager.ActAsUserOID, so the result depends on which user the session is
            // currently acting as.
            var actAsUserReq = _Session.ObjectDataManager.GetProperties( _Session.AccessControlManager.RoleManager.ActAsUserOID, new TPropertyTag[] { Department.Attributes.Department.Tag } );
            // When no property comes back, or the first one does not carry the Department tag, the
            // acting user has no usable department. The method then returns an empty array instead
            // of throwing, which callers cannot tell apart from "number not used".
            if ( actAsUserReq == null || !PropertyTag.Equals( actAsUserReq[ 0 ].PropertyTag, Department.Attributes.Department.Tag ) )
            {
                return new OID[ 0 ];
            }
            // The acting user's department OID replaces the departmentOID parameter of
            // GetRegisteredDocuments in the record restriction below.
            var actAsUserDepartment = actAsUserReq[ 0 ].Value.GetoidVal();


            // Unlike GetRegisteredDocuments, only children of the single folder are searched,
            // through its Documents attribute. The restriction is otherwise the same: category
            // equality AND a record with this department, this number and a RegDate in the same
            // year. No sort order is passed.
            var searchResults = _Session.ObjectDataManager.GetChildren
                                (
                                    new OID[]
                                    {
                                        folderOID
                                    },
                                    new TPropertyTag[] { Folder.Attributes.Documents.Tag },
                                    new TableRestrictionHelper
                                           (
                                                DS.resAND.ConstVal,
                                                new IRestrictionHelper[]
                                                {
                                                     new PropertyRestrictionHelper
                                                            (
                                                                PropertyTags.ObjectCategoryOID,
                                                                categoryOID,
                                                                DS.relopEQ.ConstVal
                                                            ),
                                                     new SubRestrictionHelper
                                                            (
                                                                Document.Attributes.RegistrationRecords.Tag,
                                                                new TableRestrictionHelper
                                                                    (
                                                                        DS.resAND.ConstVal,
                                                                        new IRestrictionHelper[]
                                                                        {
                                                                           new PropertyRestrictionHelper
                                                                                (
                                                                                    RegistrationRecord.Attributes.RegDepartment.Tag,
                                                                                    actAsUserDepartment,
                                                                                    DS.relopEQ.ConstVal
                                                                                ),
                                                                               new PropertyRestrictionHelper
                                                                                (
                                                                                    RegistrationRecord.Attributes.RegNumber.Tag,
                                                                                    formattedNumber,
                                                                                    DS.relopEQ.ConstVal
                                                                                 ),
                                                                                new PropertyRestrictionHelper
                                                                                (
                                                                                    RegistrationRecord.Attributes.RegDate.Tag,
                                                                                    new DateTime(regDate.Year, 1, 1),
                                                                                    DS.relopGE.ConstVal
                                                                                ),
                                                                              new PropertyRestrictionHelper
                                                                                (
                                                                                    RegistrationRecord.Attributes.RegDate.Tag,
                                                                                    new DateTime(regDate.Year, 12, 31, 23, 59, 59).AddTicks(9999999),
                                                                                    DS.relopLE.ConstVal
                                                                                )
                                                                        }
                                                                    )
                                                                .GetTableRestriction()
                                                            )
                                                    }
                                           )
                                        .GetTableRestriction()
                                );
            // An empty array means no document in this folder has the number for the acting user's
            // department that year.
            return searchResults;
        }

        /// <summary>
        /// Despite the name, the department tested is the departmentOID argument, not one read from
        /// the session. The result is true exactly when SearchRecordByDocument finds at least one
        /// record.
        /// </summary>
        public bool IsRegistredInCurrentUserDepartment( OID docOID, OID departmentOID )
        {
            var res = SearchRecordByDocument(docOID, departmentOID);
            // SearchRecordByDocument signals "not found" with OID.Unspecified, which this check
            // treats as false.
            if ( !res.IsEmptyOrUnspecified() )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Fetches all EntryStorage entries linked to docOID, across every department, sorted by
        /// RegDate ascending. It is true only when the first of them is recordOID, so the record
        /// must have the earliest RegDate of that document. If records share a RegDate, the result
        /// depends on the order the storage returns them in.
        /// </summary>
        public bool IsFirstRecord( OID docOID, OID recordOID )
        {
            var res = new PropertyRestrictionHelper(RegistrationRecord.Attributes.LinkedDocument.Tag, docOID, DS.relopEQ.ConstVal);
            // resProperty wraps the single property restriction into a table restriction that
            // GetChildren can take.
            var r = new TableRestrictionHelper( DS.resProperty.ConstVal, new IRestrictionHelper[] { res } );
            SortOrderSet so = new SortOrderSet();
            // A single sort key is used, so records with equal RegDate have no further tie-break
            // here.
            so.SortOrders = new SortOrder[1] { new SortOrder() };
            so.SortOrders[ 0 ].Order = 0; //aschended
            so.SortOrders[ 0 ].SortProperty.SetPropertyTag( RegistrationRecord.Attributes.RegDate.Tag );
            var searchRes = _Session.ObjectDataManager.GetChildren
                            ( new OID[] { EntryStorage.OID }, new TPropertyTag[] { EntryStorage.Attributes.Entries.Tag }, (TableRestriction)r, so );
            // The length check makes a document with no records return false instead of failing on
            // index 0.
            if ( searchRes.Length > 0 && searchRes[0].IsEquals( recordOID ) )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Builds an AND of two single-property tables, RegDepartment equal to departmentOID and
        /// LinkedDocument equal to docOID. It then returns the first matching EntryStorage entry,
        /// or OID.Unspecified when none matches.
        /// </summary>
        public OID SearchRecordByDocument( OID docOID, OID departmentOID )
        {
            var departmentRestriction = new PropertyRestrictionHelper( RegistrationRecord.Attributes.RegDepartment.Tag, departmentOID, DS.relopEQ.ConstVal );
            var departmentsTable = new TableRestrictionHelper( DS.resProperty.ConstVal, new IRestrictionHelper[] { departmentRestriction } );
            var docRestriction = new PropertyRestrictionHelper( RegistrationRecord.Attributes.LinkedDocument.Tag, docOID, DS.relopEQ.ConstVal );
            var docsTable = new TableRestrictionHelper( DS.resProperty.ConstVal, new IRestrictionHelper[] { docRestriction } );
            var result = new TableRestrictionHelper( DS.resAND.ConstVal, new IRestrictionHelper[] { departmentsTable, docsTable } );
            // No sort order is passed, so when several records match, which one is returned is
            // left to the storage.
            var searchRes = _Session.ObjectDataManager.GetChildren
                            ( new OID[] { EntryStorage.OID }, new TPropertyTag[] { EntryStorage.Attributes.Entries.Tag }, (TableRestriction)result );
            if ( searchRes.Length > 0 )
            {
                return searchRes[0];
            }
            // Callers test this value with IsEmptyOrUnspecified rather than comparing it to null.
            return ApplicationServer.Converters.OID.Unspecified;
        }

        /// <summary>
        /// Reads the document's own RegistrationRecords children. Any record, whatever its
        /// department, makes the result true, and a null or empty child list gives false.
        /// documentID is not validated here.
        /// </summary>
        public bool IsRegistered( OID documentID )
        {
            var documents = _Session.ObjectDataManager.GetChildren( documentID, Document.Attributes.RegistrationRecords.Tag );
            if ( documents != null && documents.Length > 0 )
            {
                return true;
            }
            return false;
        }
    }
}
