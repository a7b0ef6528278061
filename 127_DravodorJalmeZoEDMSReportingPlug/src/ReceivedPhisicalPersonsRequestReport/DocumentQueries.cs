/*
 * Counts citizen-request documents for a report, one number per criterion and per selected year.
 * Each public Get method fills a list of restriction helpers in the same way: the category filter
 * if it applies, the date range for year 1 or 2, and one restriction for its own criterion. It
 * then ANDs them into a single table restriction and passes that to _GetDocumentsCount. The
 * constructor fixes both years and builds the category filter once through the session.
 * SourceFolderIDs is read on every call, so setting it changes how later counts are scoped.
 */
using System;
using Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using CitizenRequests = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests;
using System.Linq;
using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Utilities.TemplateLibrary;

using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;

using PropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;
using ObjectDataManagment = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using PhysicalPerson = Dravodor.JalmeZo.ExternalModules.PhysicalPerson;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport
{
    internal class DocumentQueries
    {
        #region Поля

        /// <summary>
        /// Source of the object data manager and the category manager; the constructor rejects
        /// null, so every method can use it without checks.
        /// </summary>
        private ISession _Session;
        /// <summary>
        /// флаг о том, что используется новый механизм заполнения
        /// </summary>
        private bool _UseNewTagCodifier;

        /// <summary>
        /// новый тег для сбора информации по контрагенту 
        /// </summary>
        private DS.TPropertyTag _NewTagCodifier;

        /// <summary>
        /// Built once in the constructor and shared by every query; it is added only while
        /// SourceFolderIDs is null or empty.
        /// </summary>
        private IRestrictionHelper _CategoryRestriction;

        /// <summary>
        /// Cached year bounds, null until first requested; Year1 and Year2 are set only in the
        /// constructor, so a cached bound never goes out of date.
        /// </summary>
        private PropertyRestrictionHelper _StartDateFirstRestriction;
        private PropertyRestrictionHelper _EndDateFirstRestriction;
        private PropertyRestrictionHelper _StartDateSecondRestriction;
        private PropertyRestrictionHelper _EndDateSecondRestriction;
        #endregion

        #region Конструктор

        /// <summary>
        /// Throws ArgumentNullException for a null session before anything else is stored. It then
        /// queries the category tree, so building an instance already calls the server.
        /// newTagCodifier is read only when useNewTagCodifier is true.
        /// </summary>
        public DocumentQueries(ISession session, int fistYear, int secondYear, bool useNewTagCodifier, DS.TPropertyTag newTagCodifier)
        {
            _Session = session ?? throw new ArgumentNullException("session");

            this.Year1 = fistYear;
            this.Year2 = secondYear;
            this._UseNewTagCodifier = useNewTagCodifier;
            this._NewTagCodifier = newTagCodifier;

            this._CategoryRestriction = this._GetCategoryRestriction();
        }


        #endregion

        #region Свойства

        public int Year1
        {
            get; private set;
        }

        public int Year2
        {
            get; private set;
        }

        /// <summary>
        /// Null or empty counts over all containers with the category filter; a non-empty array
        /// counts only children of these folders and drops the category filter.
        /// </summary>
        public DS.OID[] SourceFolderIDs
        {
            get; set;
        }

        #endregion

        #region Список restriction

        private PropertyRestrictionHelper _GetTableRestrictionStartDateFirst()
        {
            // Lower bound of year 1, inclusive: for Year1 = 2023 it matches a creation date on or
            // after 2023-01-01 00:00:00.
            if (_StartDateFirstRestriction == null)
                _StartDateFirstRestriction = new PropertyRestrictionHelper(
                 PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION,
                 new DateTime(this.Year1, 01, 01), DS.relopGE.ConstVal);

            return _StartDateFirstRestriction;
        }

        private PropertyRestrictionHelper _GetTableRestrictionEndDateFirst()
        {
            // Upper bound of year 1, inclusive through LE: for Year1 = 2023 it is 2023-12-31
            // 23:59:59, so together with the start bound it covers the calendar year.
            if (_EndDateFirstRestriction == null)
                _EndDateFirstRestriction = new PropertyRestrictionHelper(
                PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION,
                new DateTime(this.Year1, 12, 31, 23, 59, 59), DS.relopLE.ConstVal);
            return _EndDateFirstRestriction;
        }

        private PropertyRestrictionHelper _GetTableRestrictionStartDateSecond()
        {
            // Same lower bound as for year 1, built from Year2.
            if (_StartDateSecondRestriction == null)
                _StartDateSecondRestriction = new PropertyRestrictionHelper(
                 PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION,
                 new DateTime(this.Year2, 01, 01), DS.relopGE.ConstVal);

            return _StartDateSecondRestriction;
        }

        private PropertyRestrictionHelper _GetTableRestrictionEndDateSecond()
        {
            // Same inclusive upper bound as for year 1, built from Year2.
            if (_EndDateSecondRestriction == null)
                _EndDateSecondRestriction = new PropertyRestrictionHelper(
                PropertyTags.CitizensRequests_Request.EDMS_FIELD_DATE_CREATION,
                new DateTime(this.Year2, 12, 31, 23, 59, 59), DS.relopLE.ConstVal);
            return _EndDateSecondRestriction;
        }


        /// <summary>
        /// ANDs every helper given into one table restriction; copying into a list lets a null
        /// params array pass as an empty one instead of failing.
        /// </summary>
        private DS.TableRestriction _CreateTableRestriction(params IRestrictionHelper[] restrictionHelper)
        {
            List<IRestrictionHelper> restrictions = new List<IRestrictionHelper>();
            if (restrictionHelper != null && restrictionHelper.Length > 0)
                restrictions.AddRange(restrictionHelper);

            return new TableRestrictionHelper(DS.resAND.ConstVal, restrictions.ToArray()).GetTableRestriction();
        }

        /// <summary>
        /// Year 1 adds the Year1 bounds and year 2 adds the Year2 bounds. Any other value adds
        /// nothing, so the count is not limited by creation date. The cached helper instances are
        /// reused in every query list.
        /// </summary>
        private void _AddDateRestr(IList<IRestrictionHelper> restrictions, int year)
        {
            if (year == 1)
            {
                var startDateRestrictionFirst = this._GetTableRestrictionStartDateFirst();
                restrictions.Add(startDateRestrictionFirst);

                var endDateRestrictionFirst = this._GetTableRestrictionEndDateFirst();
                restrictions.Add(endDateRestrictionFirst);
            }
            if (year == 2)
            {
                var startDateRestrictionSecond = this._GetTableRestrictionStartDateSecond();
                restrictions.Add(startDateRestrictionSecond);

                var endDateRestrictionSecond = this._GetTableRestrictionEndDateSecond();
                restrictions.Add(endDateRestrictionSecond);
            }
        }

        /// <summary>
        /// Explicit source folders replace the category filter, so it is skipped whenever
        /// SourceFolderIDs has at least one element.
        /// </summary>
        private void _AddCategoryRestr(IList<IRestrictionHelper> restrictions)
        {
            if (this.SourceFolderIDs != null && this.SourceFolderIDs.Length > 0)
                return;

            if (this._CategoryRestriction != null)
                restrictions.Add(this._CategoryRestriction);
        }

        /// <summary>
        /// Collects the request category OID plus the OIDs returned by GetChildCategories for it.
        /// It then builds an EQ restriction on the object category whose value is the whole
        /// collected set.
        /// </summary>
        private IRestrictionHelper _GetCategoryRestriction()
        {
            var pageSubdivisionsAndIncomingOID = new OIDSet();
            pageSubdivisionsAndIncomingOID.Add(CitizensRequests_Request.CategoryId);

            var childsOID = this._Session.ObjectDataManager.CategoriesManager.GetChildCategories(
                CitizensRequests_Request.CategoryId, false);

            // A null or empty child list leaves only the request category itself in the set.
            if (childsOID != null && childsOID.Length > 0)
                pageSubdivisionsAndIncomingOID.AddRange(childsOID);


            var prop = new DS.ObjectProperty();
            prop.PropertyTag = ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID;
            // The tag is typed multi-valued binary to match the array value set on the next step.
            prop.PropertyTag.Type = DS.ptmvBinary.ConstVal;

            prop.Value.SetMVoidVal(pageSubdivisionsAndIncomingOID.ToArray());

            DS.PropertyRestriction propRestr = new DS.PropertyRestriction();
            propRestr.PropertyTag = ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID;
            propRestr.PropertyValue = prop;
            propRestr.relop = DS.relopEQ.ConstVal;
            // Built with the parameterless helper and a hand-made PropertyRestriction, because the
            // value here is a multi-valued array rather than a single value.
            var restr = new PropertyRestrictionHelper();
            restr.Restriction = propRestr;
            return restr;
        }

        #endregion

        #region Методы

        /// <summary>
        /// Returns how many documents match the restriction. Without source folders the server
        /// counts across containers through the Documents attribute. With folders it fetches the
        /// matching children of those folders and counts them, so three returned OIDs give 3.
        /// </summary>
        private int _GetDocumentsCount(DS.TableRestriction restrict)
        {
            var objMgr = this._Session.ObjectDataManager;
            var result = 0;
            
            if (this.SourceFolderIDs == null || this.SourceFolderIDs.Length == 0)
            {
                result = objMgr.GetObjectsInContainersCount(
                        new DS.TPropertyTag[] { Folder.Attributes.Documents.Tag },
                        restrict
                    );
            }
            else
            {                
                var parentIds = objMgr.GetChildren(
                    this.SourceFolderIDs,
                    new DS.TPropertyTag[] { Folder.Attributes.Documents.Tag },
                    restrict
                );

                // A null child list is treated as no matches and leaves the result at 0.
                if (parentIds != null)
                    result = parentIds.Length;
            }

            return result;
        }

        /// <summary>
        /// Total for the year: only the category and date restrictions, with no per-criterion
        /// filter.
        /// </summary>
        public int GetAllPhisicalPersons(int year)
        {
            var rests = new List<IRestrictionHelper>();

            this._AddCategoryRestr(rests);
            this._AddDateRestr(rests, year);

            var restriction = this._CreateTableRestriction(rests.ToArray());
            return this._GetDocumentsCount(restriction);
        }

        /// <summary>
        /// Adds a match on the request form value for email to the common category and date
        /// restrictions.
        /// </summary>
        public int GetDocumentCountReceivedMail(int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);

            // Unlike the other methods, this one adds the form restriction before the date
            // restriction; the order makes no difference because everything is ANDed.
            var restriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.CitizenRequestForm,
                CitizenRequests.RequestForm.ByEmail, DS.relopEQ.ConstVal);
            restrict.Add(restriction);

            this._AddDateRestr(restrict, year);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Counts requests received in person: either the PersonalReception flag is true or the
        /// request form is personal reception.
        /// </summary>
        public int GetDocumentCountOnThePersonalReception(int year)
        {
            var restrict = new List<IRestrictionHelper>();

            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);
            // Both alternatives sit in one OR group inside the outer AND, so a document meeting
            // both conditions is still counted once.
            var restriction = new TableRestrictionHelper(DS.resOR.ConstVal,
                new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.PersonalReception, true, DS.relopEQ.ConstVal),
                new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.CitizenRequestForm,
                CitizenRequests.RequestForm.PersonalReception, DS.relopEQ.ConstVal)
            );
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Same pattern as the email count, with the request form set to the executive-person
        /// value.
        /// </summary>
        public int GetDocumentCountThroughOfTheAuthorizedPerson(int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.CitizenRequestForm,
                CitizenRequests.RequestForm.ViaExecutivePerson, DS.relopEQ.ConstVal);
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Same pattern, with the request form set to the authorities-with-power value.
        /// </summary>
        public int GetDocumentCountThroughAuthoritiesWithPower(int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.CitizenRequestForm,
                CitizenRequests.RequestForm.AuthoritiesWithPower, DS.relopEQ.ConstVal);
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Same pattern, with the request form set to the media value.
        /// </summary>
        public int GetDocumentCountThroughTheMedia(int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.CitizenRequestForm,
                CitizenRequests.RequestForm.ViaMedia, DS.relopEQ.ConstVal);
            restrict.Add(restriction);
            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Same pattern, with the request form set to the other agencies, institutions and
        /// organizations value.
        /// </summary>
        public int GetDocumentCountFromOtherAgenciesInstitutionsOrganizations(int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.CitizenRequestForm,
                CitizenRequests.RequestForm.ViaOtherAgenciesInstitutionsOrganizations, DS.relopEQ.ConstVal);
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Counts documents whose DeliveryDescription equals the given OID within the category and
        /// date restrictions.
        /// </summary>
        public int GetDocumentCountByDeliveryType(DS.OID type, int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.DeliveryDescription,
                type, DS.relopEQ.ConstVal);
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Counts documents whose CitizenRequestType equals the given OID.
        /// </summary>
        public int GetDocumentCountByRequestType(DS.OID requestType, int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.CitizenRequestType,
                requestType, DS.relopEQ.ConstVal);
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Filters through the author link rather than the document itself: the sub-restriction on
        /// CITIZEN_REQUEST_AUTHOR matches documents whose referenced person has Gender equal to the
        /// male OID.
        /// </summary>
        public int GetDocumentCountByMale(int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            // The outer AND wraps a single member; it only turns the sub-restriction helper into a
            // table-restriction helper for the list.
            var restriction = new TableRestrictionHelper(DS.resAND.ConstVal,
                new SubRestrictionHelper(PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR,
                    new TableRestrictionHelper(DS.resAND.ConstVal,
                    new PropertyRestrictionHelper(PhysicalPerson.Schema.PropertyTags.Gender,
                    Gender.Male.OID, DS.relopEQ.ConstVal)).GetTableRestriction())
            );
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Same as the male count, with the female gender OID.
        /// </summary>
        public int GetDocumentCountByFemale(int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new TableRestrictionHelper(DS.resAND.ConstVal,
                new SubRestrictionHelper(PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR,
                    new TableRestrictionHelper(DS.resAND.ConstVal,
                 new PropertyRestrictionHelper(PhysicalPerson.Schema.PropertyTags.Gender,
                 Gender.Female.OID, DS.relopEQ.ConstVal)).GetTableRestriction())
            );
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Counts documents whose CitizenRequestCharacteristic equals the given OID.
        /// </summary>
        public int GetDocumentCountByCharacteristicType(DS.OID type, int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.CitizenRequestCharacteristic,
                type, DS.relopEQ.ConstVal);
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Counts documents whose DeliveryAspect equals the given OID.
        /// </summary>
        public int GetDocumentCountByDeliveryAspect(DS.OID typeAspect, int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new PropertyRestrictionHelper(
                PropertyTags.CitizensRequests_Request.DeliveryAspect,
                typeAspect, DS.relopEQ.ConstVal);
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }

        /// <summary>
        /// Counts documents whose author has a Status equal to statusOID, tested through a
        /// sub-restriction on the author link.
        /// </summary>
        public int GetDocumentCountByAutorStatus(DS.OID statusOID, int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new SubRestrictionHelper(PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR,
                new TableRestrictionHelper(DS.resAND.ConstVal,
                new PropertyRestrictionHelper(PhysicalPerson.Schema.PropertyTags.Status,
                statusOID, DS.relopEQ.ConstVal)).GetTableRestriction());
            restrict.Add(restriction);

            var tableRestr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(tableRestr);
        }

        /// <summary>
        /// Counts documents whose author has CategoryOfPhysicalPerson equal to categoryOID, using
        /// the same author sub-restriction pattern.
        /// </summary>
        public int GetDocumentCountByAutorCategory(DS.OID categoryOID, int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new SubRestrictionHelper(PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR,
                new TableRestrictionHelper(DS.resAND.ConstVal,
                new PropertyRestrictionHelper(PhysicalPerson.Schema.PropertyTags.CategoryOfPhysicalPerson,
                categoryOID, DS.relopEQ.ConstVal)).GetTableRestriction());
            restrict.Add(restriction);

            var tableRestr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(tableRestr);
        }

        /// <summary>
        /// Counts documents whose CitizenRequestResult equals resultOID.
        /// </summary>
        public int GetDocumentCountByRequestResult(DS.OID resultOID, int year)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            var restriction = new PropertyRestrictionHelper(PropertyTags.CitizensRequests_Request.CitizenRequestResult,
                resultOID, DS.relopEQ.ConstVal);
            restrict.Add(restriction);

            var restr = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restr);
        }


        /// <summary>
        /// Takes two forms of the same codifier, and the constructor flag decides which one is
        /// used. In the new mode only codifierOID is compared against the configured tag, and the
        /// string is ignored. In the old mode only the string is compared, through the codifiers
        /// link, and codifierOID is ignored.
        /// </summary>
        public int GetDocumentCountByCodificator(string codificator, int year, DS.OID codifierOID)
        {
            var restrict = new List<IRestrictionHelper>();
            this._AddCategoryRestr(restrict);
            this._AddDateRestr(restrict, year);

            DS.TableRestriction restriction;
            // New mode: a direct equality on the tag passed to the constructor, so that tag must
            // be set when the flag is on.
            if (_UseNewTagCodifier)
            {
                var restriction1 = new PropertyRestrictionHelper(
                                _NewTagCodifier,
                                codifierOID, DS.relopEQ.ConstVal);
                restrict.Add(restriction1);
            }
            else
            {
                // Old mode: matches documents with a linked codifier entry whose Codifier string
                // equals codificator exactly.
                var restriction2 = new SubRestrictionHelper(PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers,
                    new TableRestrictionHelper(DS.resAND.ConstVal,
                    new PropertyRestrictionHelper(PropertyTags.CitizensRequests_ViewDictionary_Codifier.Codifier,
                    codificator, DS.relopEQ.ConstVal)).GetTableRestriction());
                restrict.Add(restriction2);
            }
            // Both branches only add to the list, so the combined AND is built once after the
            // branch.
            restriction = this._CreateTableRestriction(restrict.ToArray());
            return this._GetDocumentsCount(restriction);
        }

        #endregion
    }
}
