/*
 * Builds one quarterly statistics record on citizens' requests for a chosen period and appends it
 * to two public lists. Generate stores the session and dates, builds a QuarterlyReportHelper from
 * them, and fills a fresh QuaterlyDocumentTable and AdditionalQuaterlyDocument through _FillData.
 * _FillData works section by section. It asks the helper for document counts filtered by request
 * form, delivery description, request type, author gender, characteristic, delivery aspect, author
 * category and social status, review result and codifier code, then adds up each section.
 * Per-branch codifier methods write every sub-code count and the branch total into the additional
 * document and return that total for the main table. Every number becomes text through
 * _ConvertToString, which shows zero as a dash.
 */
#region using

using System;
using System.Collections.Generic;
using System.Data;
using OID = DS.OID;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ObjectModel.Data;

using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReportEngine;
using ft = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema.PropertyTags;
using ps = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using bs = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using cr = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests;
using edms = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;

using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;

#endregion

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.QuarterlyReport
{
    /// <summary>
    /// Holds the generated rows in two parallel lists together with the state a single Generate
    /// call needs. The session and helper fields are assigned only inside Generate, so _FillData
    /// and every counting method rely on Generate having set them first in the same call.
    /// </summary>
    class QuaterlyDocumentLocalReport
    {
        #region Fields

        #region DataTable

        /// <summary>
        /// Main-table rows. Each successful Generate call appends exactly one entry, so after n
        /// calls the list holds n more rows than before, in call order.
        /// </summary>
        protected List<QuaterlyDocumentTable> _DocumentsTable = new List<QuaterlyDocumentTable>();

        /// <summary>
        /// Companion list for the per-code breakdown. Generate appends here right after appending
        /// the main row, so while neither list is replaced or edited in between, entry i of both
        /// lists comes from the same Generate call.
        /// </summary>
        protected List<AdditionalQuaterlyDocument> _AdditionalQuaterlyDocument = new List<AdditionalQuaterlyDocument>();

        #endregion

        /// <summary>
        /// Period bounds, overwritten on every Generate call and passed into the helper
        /// constructor. DateTime is a value type, so changing these fields later through the
        /// properties does not change a helper that was already built.
        /// </summary>
        protected DateTime _StartDate;
        protected DateTime _EndDate;

        PropertyRestriction _PropRestriction = new PropertyRestriction();

        /// <summary>
        /// Session from the most recent Generate call; _FillData reads it directly for the
        /// GetExistance check, and the same session is given to the helper.
        /// </summary>
        private IJalmeZoSession _Session;
        /// <summary>
        /// Counting helper, rebuilt on every Generate call from the current session and dates.
        /// Every private counting method routes through it, so it is null until Generate has run
        /// once and calling any of them earlier would throw.
        /// </summary>
        private QuarterlyReportHelper _QuarterlyReportHelper;
        #endregion

        #region Properties
        /// <summary>
        /// Settable list. Assigning another list makes later Generate calls append to that list
        /// instead; assigning null makes the next Generate throw at its Add call, after all
        /// counting work has already been done.
        /// </summary>
        public List<QuaterlyDocumentTable> DocumentsTable
        {
            get { return this._DocumentsTable; }
            set { this._DocumentsTable = value; }
        }
        /// <summary>
        /// Same contract as DocumentsTable: Generate appends to whatever list this property
        /// currently holds, and a null list makes the second Add in Generate throw after the first
        /// row has already been appended.
        /// </summary>
        public List<AdditionalQuaterlyDocument> AdditionalQuaterlyDocument
        {
            get { return this._AdditionalQuaterlyDocument; }
            set { this._AdditionalQuaterlyDocument = value; }
        }

        /// <summary>
        /// Setting StartDate does not reach the counting helper; the date that counts is the one
        /// passed to Generate, which also overwrites this value.
        /// </summary>
        public DateTime StartDate
        {
            get { return this._StartDate; }
            set { this._StartDate = value; }
        }

        /// <summary>
        /// Like StartDate, this is only a stored copy; Generate overwrites it and uses its own
        /// parameter for the helper.
        /// </summary>
        public DateTime EndDate
        {
            get { return this._EndDate; }
            set { this._EndDate = value; }
        }
        #endregion

        /// <summary>
        /// Runs one full report pass: store the inputs, build the helper, fill a new pair of row
        /// objects, then append them. whoReviewed is copied unchanged, null included, into the main
        /// row's header field. If any count throws, neither list changes, because both Add calls
        /// come after _FillData.
        /// </summary>
        public void Generate(IJalmeZoSession session, DateTime startDate, DateTime endDate, string whoReviewed)
        {
            // The session must be stored before the helper is created, because the constructor
            // call below reads this._Session rather than the parameter.
            _Session = session;

            _StartDate = startDate;
            _EndDate = endDate;
            // A new helper per call ties every count in this pass to this session and these dates;
            // any helper from an earlier call is replaced.
            _QuarterlyReportHelper = new QuarterlyReportHelper(this._Session, this._StartDate, this._EndDate);
            // The main row starts empty except for the header set next; every statistic cell is
            // filled later by _FillData.
            QuaterlyDocumentTable quaterlyDocumentTable = new QuaterlyDocumentTable();
            quaterlyDocumentTable.HeaderExecutiveCommitteeAlravanCityCouncil = whoReviewed;

            // This object is filled only by the codifier branch methods that _FillData calls in
            // its AdditionalData part.
            AdditionalQuaterlyDocument additionalQuaterlyDocument = new AdditionalQuaterlyDocument();

            // Both objects are filled in place; _FillData returns nothing, and any exception from
            // a helper query propagates out of Generate.
            this._FillData(quaterlyDocumentTable, additionalQuaterlyDocument);

            // Both lists are appended in the same order every time, which keeps them index-aligned
            // across repeated calls.
            this._DocumentsTable.Add(quaterlyDocumentTable);
            this._AdditionalQuaterlyDocument.Add(additionalQuaterlyDocument);
        }

        /// <summary>
        /// Fills every field of both rows in one pass. Each section runs its own helper queries,
        /// and each section total is an int sum of the counts just computed in that section, never
        /// a separate query. Values are stored as strings through _ConvertToString, so zero counts
        /// and zero totals both appear as "-". Sections do not depend on each other; within a
        /// section the total must be computed after its parts.
        /// </summary>
        private void _FillData(QuaterlyDocumentTable quaterlyDocumentTable, AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            #region IncomingViewsEntry

            // Counts documents whose request form property equals the ByEmail form OID. The other
            // _GetDocumnetCountByRequestForm calls in this section follow the same single-property
            // pattern.
            int receivedMail = this._GetDocumnetCountByRequestForm(cr.RequestForm.ByEmail); // поступило почтой
            // For example, 0 matching documents gives "-" in this cell and 14 gives "14".
            quaterlyDocumentTable.ReceivedMail = this._ConvertToString(receivedMail);

            // This restriction is built inline instead of going through a by-form wrapper. One
            // table restriction holds two property conditions: the PersonalReception flag equal to
            // true, and the request form equal to the PersonalReception form, both compared with
            // relopEQ.ConstVal. TableRestrictionHelper and its first argument decide how the two
            // conditions combine; that argument is 1 here, where the gender restrictions below
            // pass 0.
            IRestrictionHelper[] restriction = new IRestrictionHelper[]
            { 
                new TableRestrictionHelper(
                1,
                new IRestrictionHelper[] 
                    {
                        new PropertyRestrictionHelper(edms.PropertyTags.CitizensRequests_Request.PersonalReception, true, DS.relopEQ.ConstVal),
                        new PropertyRestrictionHelper(edms.PropertyTags.CitizensRequests_Request.CitizenRequestForm, edms.CitizenRequests.RequestForm.PersonalReception, DS.relopEQ.ConstVal)
                    })
            };

            // Uses the helper's array overload, so this count follows the combined restriction
            // above rather than a single property comparison.
            int receivedMailPersonalReceptionThroughGarbage = this._QuarterlyReportHelper.GetDocumnetCount(restriction); // на личных приемах через сборщика
            // The value becomes the OnThePersonalReception cell and is one of the seven terms in
            // totalReceivedCountInForm below.
            quaterlyDocumentTable.OnThePersonalReception = this._ConvertToString(receivedMailPersonalReceptionThroughGarbage); ;

            // Same single-property query on the request form, here with the ViaExecutivePerson
            // form OID.
            int personallyAcceptedThroughExecutivePerson = this._GetDocumnetCountByRequestForm(cr.RequestForm.ViaExecutivePerson); // принято лично через ispolnitelnoe lico
            quaterlyDocumentTable.ThroughOfTheAuthorizedPerson = this._ConvertToString(personallyAcceptedThroughExecutivePerson);

            // Request form equal to AuthoritiesWithPower; an independent helper query like the
            // others in this section.
            int passedThroughAuthoritiesWithThePowerPersonallyAdmitted = this._GetDocumnetCountByRequestForm(cr.RequestForm.AuthoritiesWithPower); // прошло через органы власти пуносиленых лиц
            quaterlyDocumentTable.ThroughAuthoritiesWithPower = this._ConvertToString(passedThroughAuthoritiesWithThePowerPersonallyAdmitted);

            // Request form equal to ViaMedia.
            int receivedThroughTheMedia = this._GetDocumnetCountByRequestForm(cr.RequestForm.ViaMedia); // получено через сми
            quaterlyDocumentTable.ThroughTheMedia = this._ConvertToString(receivedThroughTheMedia);

            // Request form equal to ViaOtherAgenciesInstitutionsOrganizations; this is the last of
            // the plain by-form counts before the conditional personally count.
            int receivedFromOtherAgenciesInstitutionsOrganizations = this._GetDocumnetCountByRequestForm(cr.RequestForm.ViaOtherAgenciesInstitutionsOrganizations); // получено от других органов, учреждений, организаций 
            quaterlyDocumentTable.FromOtherAgenciesInstitutionsOrganizations = this._ConvertToString(receivedFromOtherAgenciesInstitutionsOrganizations);

            // The initial 0 is always replaced, because both branches below assign a count.
            int receivedPersonally = 0;
            // Checks that the Personally request form object exists in the object store before
            // anything is counted by its OID.
            if (_Session.ObjectDataManager.GetExistance(edms.CitizenRequests.RequestForm.Personally))
            {
                // The form object exists, so the count uses the usual form-equality query.
                receivedPersonally = this._GetDocumnetCountByRequestForm(cr.RequestForm.Personally); // лично поступило
            }
            else
            {
                // The form object is absent, so the count falls back to the helper's separate
                // count based on a personally field, and the cell is still filled.
                receivedPersonally = this._GetDocumentCountByPersonallyFileld();
            }
            quaterlyDocumentTable.Personally = this._ConvertToString(receivedPersonally);

            // Seven terms: mail, the personal-reception restriction, executive person,
            // authorities, media, other agencies and personally. For example, 10 + 3 + 0 + 2 + 1 +
            // 0 + 4 gives 20, written as "20"; if all seven are zero the total shows "-".
            int totalReceivedCountInForm = receivedMail + receivedMailPersonalReceptionThroughGarbage + personallyAcceptedThroughExecutivePerson + passedThroughAuthoritiesWithThePowerPersonallyAdmitted + receivedThroughTheMedia + receivedFromOtherAgenciesInstitutionsOrganizations + receivedPersonally; // всего поступило обращений по форме
            quaterlyDocumentTable.AllAppealsInFormArrivals = this._ConvertToString(totalReceivedCountInForm);
            #endregion

            #region ReceiptBasisViews

            // Delivery description counts: each description OID gets its own query on the
            // DeliveryDescription property.
            int primary = this._GetDocumnetCountByDeliveryDescription(cr.DeliveryDescription.Primary); // первичные
            quaterlyDocumentTable.Primary = this._ConvertToString(primary);

            // The Re description OID, queried on the same property.
            int re = this._GetDocumnetCountByDeliveryDescription(cr.DeliveryDescription.Re); // от
            quaterlyDocumentTable.Re = this._ConvertToString(re);

            // The Doublet description OID.
            int doublet = this._GetDocumnetCountByDeliveryDescription(cr.DeliveryDescription.Doublet); // дубликат
            quaterlyDocumentTable.Doublet = this._ConvertToString(doublet);

            // The Repeated description OID.
            int repeated = this._GetDocumnetCountByDeliveryDescription(cr.DeliveryDescription.Repeated); // повторные
            quaterlyDocumentTable.Repeated = this._ConvertToString(repeated);

            // The Bulk description OID, the last of the five terms summed below.
            int bulk = this._GetDocumnetCountByDeliveryDescription(cr.DeliveryDescription.Bulk); // Коллективной
            quaterlyDocumentTable.Bulk = this._ConvertToString(bulk);

            // Sum of the five delivery-description counts, for example 6 + 1 + 0 + 2 + 1 = 10; no
            // other section feeds this total.
            int totalNumberOfAppealsOfReceiptBasis = primary + re + doublet + repeated + bulk; // Всего обращений по основанию поступления
            quaterlyDocumentTable.AllAppealsOnTheGroundsOfReceipt = this._ConvertToString(totalNumberOfAppealsOfReceiptBasis);
            #endregion

            #region TypesOfAppealsAccordingToTheoProceeds

            // Request type counts, one query per type OID on the CitizenRequestType property; the
            // Suggestion type fills OfferComment.
            int offerComment = this._GetDocumnetCountByRequestType(cr.RequestType.Suggestion); // заявление, замечание 
            quaterlyDocumentTable.OfferComment = this._ConvertToString(offerComment);

            // The Statement type fills RequestMotion.
            int requestMotion = this._GetDocumnetCountByRequestType(cr.RequestType.Statement); // заявление, ходатайство
            quaterlyDocumentTable.RequestMotion = this._ConvertToString(requestMotion);

            // The Complaint type fills the Complaint cell.
            int claims = this._GetDocumnetCountByRequestType(cr.RequestType.Complaint); // жалоба 
            quaterlyDocumentTable.Complaint = this._ConvertToString(claims);

            // Three-way sum of the type counts, for example 5 + 8 + 3 = 16.
            int totalNumberOfAppealsByViewsThoProceeds = offerComment + requestMotion + claims; // всего обращений по видам поступления
            quaterlyDocumentTable.AllAppealsByViews = this._ConvertToString(totalNumberOfAppealsByViewsThoProceeds);
            #endregion

            #region CitizensThatAreAuthors

            // for men
            IRestrictionHelper[] authorMenRestriction = new IRestrictionHelper[]
            { 
                        new TableRestrictionHelper(
                        0,
                        new IRestrictionHelper[] 
                        {
                            new SubRestrictionHelper(
                                edms.PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR, 
                                new TableRestrictionHelper(
                                0,
                                new IRestrictionHelper[] 
                                {
                                    new PropertyRestrictionHelper(ft.Gender, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Gender.Male.OID, DS.relopEQ.ConstVal),
                                }))
                        })
            };
            // The men restriction reaches gender through the author link. The outer table
            // restriction wraps a sub-restriction on the request's CITIZEN_REQUEST_AUTHOR
            // property, and inside it a table restriction compares the author's Gender property
            // with the Male gender object's OID. The condition is therefore checked on the linked
            // author, not on a field of the request.
            int authorsMen = this._QuarterlyReportHelper.GetDocumnetCount(authorMenRestriction); // мужчины
            quaterlyDocumentTable.Male = this._ConvertToString(authorsMen);

            // for woman
            IRestrictionHelper[] authorWomanRestriction = new IRestrictionHelper[]
            { 
                        new TableRestrictionHelper(
                        0,
                        new IRestrictionHelper[] 
                        {
                            new SubRestrictionHelper(
                                edms.PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR, 
                                new TableRestrictionHelper(
                                0,
                                new IRestrictionHelper[] 
                                {
                                    new PropertyRestrictionHelper(ft.Gender, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Gender.Female.OID, DS.relopEQ.ConstVal),
                                }))
                        })
            };
            // Same nested shape as the men restriction, with the Female gender OID as the only
            // difference.
            int authorWomen = this._QuarterlyReportHelper.GetDocumnetCount(authorWomanRestriction); // женщины
            quaterlyDocumentTable.Female = this._ConvertToString(authorWomen);


            // Sum of the male and female author counts only. A request whose author's gender
            // equals neither OID matches neither query and is not included.
            int totalCountAuthors = authorsMen + authorWomen; // В т.ч. с пометкой
            quaterlyDocumentTable.AllAppealsByGenderLabels = this._ConvertToString(totalCountAuthors);

            #endregion

            #region СharacteristicsOfTheAppealsAndAuthors

            // Characteristic counts on the CitizenRequestCharacteristic property, one query per
            // characteristic OID.
            int СharacteristicsIndividual = this._GetDocumnetCountByCharacteristicType(cr.CharacteristicType.Individual); // Индивидуальная
            quaterlyDocumentTable.Individual = this._ConvertToString(СharacteristicsIndividual);

            // The Collective characteristic OID; this count is one term of the total below.
            int CharacteristicsTotalCollective = this._GetDocumnetCountByCharacteristicType(cr.CharacteristicType.Collective); // Коллективная
            quaterlyDocumentTable.TotalCollective = this._ConvertToString(CharacteristicsTotalCollective);

            // Separate helper call that takes the characteristic property, the Collective value
            // and the CitizensCount field. Its figure fills InTheCollectiveSignatures and is not
            // added to totalAppealsAnonymousAndCollective.
            int citizenscount = this._QuarterlyReportHelper.GetDocumnetFieldValueCount(edms.PropertyTags.CitizensRequests_Request.CitizenRequestCharacteristic, cr.CharacteristicType.Collective, edms.PropertyTags.CitizensRequests_Request.CitizensCount); // В коллективных подписях
            quaterlyDocumentTable.InTheCollectiveSignatures = this._ConvertToString(citizenscount);

            // The Anonimus characteristic OID, the third term of the total below.
            int СhoractaristicsAnonimus = this._GetDocumnetCountByCharacteristicType(cr.CharacteristicType.Anonimus); // Анонимных
            quaterlyDocumentTable.Anonymous = this._ConvertToString(СhoractaristicsAnonimus);

            // Adds the individual, collective and anonymous counts, for example 30 + 4 + 2 = 36.
            // The signature figure is not part of it.
            int totalAppealsAnonymousAndCollective = СharacteristicsIndividual + CharacteristicsTotalCollective + СhoractaristicsAnonimus; // Всего обращений анолимных и коллективных
            // The sum is written to TotalDownloadsForSubject, the cell this sum feeds.
            quaterlyDocumentTable.TotalDownloadsForSubject = this._ConvertToString(totalAppealsAnonymousAndCollective);

            #endregion

            #region ReceiptAspectsAppeals

            // Delivery aspect counts on the DeliveryAspect property, one query per aspect OID.
            int appealsTelegram = this._GetDocumnetCountByDeliveryAspect(cr.DeliveryAspect.Telegram); // телеграмма
            quaterlyDocumentTable.Telegram = this._ConvertToString(appealsTelegram);

            // The Letter aspect OID.
            int appealsLetter = this._GetDocumnetCountByDeliveryAspect(cr.DeliveryAspect.Letter); // письмо
            quaterlyDocumentTable.Letter = this._ConvertToString(appealsLetter);

            // The Oral aspect OID.
            int appealsVerbalReception = this._GetDocumnetCountByDeliveryAspect(cr.DeliveryAspect.Oral); // изустный прием
            quaterlyDocumentTable.Oral = this._ConvertToString(appealsVerbalReception);

            // Sum of the three aspect counts, for example 1 + 12 + 4 = 17.
            int totalConstructsAppealsToWaysOfSubmission = appealsTelegram + appealsLetter + appealsVerbalReception; // Всего обращений по способу подачи
            quaterlyDocumentTable.AllAppealsByType = this._ConvertToString(totalConstructsAppealsToWaysOfSubmission);

            #endregion

            #region CategoryAuthor

            // Author category counts use the helper's sub-restriction overload: the request's
            // author property, then the author's CategoryOfPhysicalPerson property compared with
            // the category OID. This line and the eighteen category lines after it repeat that
            // query with a different category OID each.
            int CategoryAuthorsVeteranOfWar = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.WarVeteransOID); // ветеранов войны
            quaterlyDocumentTable.WarVeterans = this._ConvertToString(CategoryAuthorsVeteranOfWar);

            // Another category OID through the same author-link query.
            int CategoryAuthorsChildrenOfWar = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.ChildrenOfWarOID); // Дети войны
            quaterlyDocumentTable.ChildrenOfWar = this._ConvertToString(CategoryAuthorsChildrenOfWar);

            int CategoryAuthorsVeteransTheGreatPatrioticWar = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.HandicappedTheGreatPatrioticWarOID); // ветеранов ВОВ
            quaterlyDocumentTable.HandicappedTheGreatPatrioticWar = this._ConvertToString(CategoryAuthorsVeteransTheGreatPatrioticWar);

            int CategoryAuthorsVeteransWithDisabilities = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.DisabledVeteransOID); // инвалидов войны
            quaterlyDocumentTable.DisabledVeterans = this._ConvertToString(CategoryAuthorsVeteransWithDisabilities);

            int CategoryAuthorsWarveterans = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.CombatantsOID); // воиннов
            quaterlyDocumentTable.Combatants = this._ConvertToString(CategoryAuthorsWarveterans);

            int CategoryAuthorsVeteranLabour = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.VeteranLabourOID); // Ветераны тружеников тыла
            quaterlyDocumentTable.VeteranLabour = this._ConvertToString(CategoryAuthorsVeteranLabour);

            int CategoryAuthorsDisabilityGroupI = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.DisabilityGroupIOID); // инвалиды I группы
            quaterlyDocumentTable.DisabilityGroupI = this._ConvertToString(CategoryAuthorsDisabilityGroupI);

            int CategoryAuthorsDisabilityGroupII = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.DisabilityGroupIIOID); // инвалиды II группы
            quaterlyDocumentTable.DisabilityGroupII = this._ConvertToString(CategoryAuthorsDisabilityGroupII);

            int CategoryAuthorsDisabilityGroupIII = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.DisabilityGroupIIIOID); // инвалиды III группы
            quaterlyDocumentTable.DisabilityGroupIII = this._ConvertToString(CategoryAuthorsDisabilityGroupIII);

            int CategoryAuthorsDisabledChildren = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.DisabledChildrenOID); // дети инвалиды
            quaterlyDocumentTable.DisabledChildren = this._ConvertToString(CategoryAuthorsDisabledChildren);

            int CategoryAuthorsSingleMothers = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.SingleMothersOID); // матере одиночки
            quaterlyDocumentTable.SingleMothers = this._ConvertToString(CategoryAuthorsSingleMothers);

            int CategoryAuthorsMothersHeroines = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.MothersHeroinesOID); // матери героини
            quaterlyDocumentTable.MothersHeroines = this._ConvertToString(CategoryAuthorsMothersHeroines);

            int CategoryAuthorsFamilies = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.FamiliesOID); // семьи
            quaterlyDocumentTable.Families = this._ConvertToString(CategoryAuthorsFamilies);

            // Category counts are independent queries, so the order of these lines does not affect
            // any value.
            int CategoryAuthorsPersonsAffectedByTheChernobylDisaster = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.PersonsAffectedByTheChernobylDisasterOID); // Признанные пострадавшими в РЧП
            quaterlyDocumentTable.PersonsAffectedByTheChernobylDisaster = this._ConvertToString(CategoryAuthorsPersonsAffectedByTheChernobylDisaster);

            int CategoryAuthorsLiquidatorsOftheChernobylAccident = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.LiquidatorsOftheChernobylAccidentOID); // Ликвидаторы Чорнобыльской катастрофы
            quaterlyDocumentTable.LiquidatorsOftheChernobylAccident = this._ConvertToString(CategoryAuthorsLiquidatorsOftheChernobylAccident);

            int CategoryAuthorsheRoesState = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.HeroesOfUkraineOID); // герои государства
            quaterlyDocumentTable.HeroesOfUkraine = this._ConvertToString(CategoryAuthorsheRoesState);

            int CategoryAuthorsHeroesOfTheSovietUnion = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.HeroesOfTheSovietUnionOID); // герои Советского союза
            quaterlyDocumentTable.HeroesOfTheSovietUnion = this._ConvertToString(CategoryAuthorsHeroesOfTheSovietUnion);

            int CategoryAuthorsHeroesOfSocialistLabor = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.HeroesOfSocialistLaborOID); // герои соц труда
            quaterlyDocumentTable.HeroesOfSocialistLabor = this._ConvertToString(CategoryAuthorsHeroesOfSocialistLabor);

            int CategoryAuthorsChildren = this._GetDocumnetCountByAutorCategory(ps.CategoryPhysicalPerson.Objects.ChildrenOID); // детей
            quaterlyDocumentTable.Children = this._ConvertToString(CategoryAuthorsChildren);

            // не указали
            int CategoryAuthorsOtherCategories = 0; // Другие категории
            // OtherCategories is a constant zero, so this cell always reads "-" and the category
            // total gains nothing from it.
            quaterlyDocumentTable.OtherCategories = this._ConvertToString(CategoryAuthorsOtherCategories);

            // Twenty terms: the nineteen queried category counts plus the zero OtherCategories. It
            // is a sum of per-category counts, added with plain int addition like every other
            // total here.
            int totalNumberOfAppealsAuthorsCategories = CategoryAuthorsVeteranOfWar + CategoryAuthorsChildrenOfWar + CategoryAuthorsVeteransTheGreatPatrioticWar + CategoryAuthorsVeteransWithDisabilities + CategoryAuthorsWarveterans + CategoryAuthorsVeteranLabour + CategoryAuthorsDisabilityGroupI + CategoryAuthorsDisabilityGroupII + CategoryAuthorsDisabilityGroupIII + CategoryAuthorsDisabledChildren + CategoryAuthorsSingleMothers +
                                                     CategoryAuthorsMothersHeroines + CategoryAuthorsFamilies + CategoryAuthorsPersonsAffectedByTheChernobylDisaster + CategoryAuthorsLiquidatorsOftheChernobylAccident + CategoryAuthorsheRoesState + CategoryAuthorsHeroesOfTheSovietUnion + CategoryAuthorsHeroesOfSocialistLabor + CategoryAuthorsChildren + CategoryAuthorsOtherCategories; // Всего обращений по категориям авторов
            // For example, 3 war veterans, 1 labour veteran and all other categories zero gives 4,
            // written as "4".
            quaterlyDocumentTable.AllAppealsByCategoryAuthors = this._ConvertToString(totalNumberOfAppealsAuthorsCategories);

            #endregion

            #region StatusSocialAuthor

            // Social status counts use the same author-link route as the categories, but compare
            // the author's Status property with each status OID.
            int StatusAuthorsSeniors = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.SeniorsOID); // пенсионеры
            quaterlyDocumentTable.Seniors = this._ConvertToString(StatusAuthorsSeniors);

            // Same status query with the Employees OID; the eleven status lines differ only in OID
            // and target cell.
            int StatusAuthorsEmployees = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.EmployeesOID); // рабочие
            quaterlyDocumentTable.Employees = this._ConvertToString(StatusAuthorsEmployees);

            int StatusAuthorsPeasants = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.PeasantsOID); // крестьяне
            quaterlyDocumentTable.Peasants = this._ConvertToString(StatusAuthorsPeasants);

            int StatusAuthorsEmployeesOfPublicSector = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.EmployeesOfPublicSectorOID); // служащие
            quaterlyDocumentTable.EmployeesOfPublicSector = this._ConvertToString(StatusAuthorsEmployeesOfPublicSector);

            int StatusAuthorsStateEmployees = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.StateEmployeesOID); // госслужащие
            quaterlyDocumentTable.StateEmployees = this._ConvertToString(StatusAuthorsStateEmployees);

            int StatusAuthorsMilitaries = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.MilitariesOID); // Военнослужащие
            quaterlyDocumentTable.Militaries = this._ConvertToString(StatusAuthorsMilitaries);

            int StatusAuthorsEntrepreneurs = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.EntrepreneursOID); // предприниматели
            quaterlyDocumentTable.Entrepreneurs = this._ConvertToString(StatusAuthorsEntrepreneurs);

            int StatusAuthorsUnemployeds = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.UnemployedsOID); // безработные
            quaterlyDocumentTable.Unemployeds = this._ConvertToString(StatusAuthorsUnemployeds);

            int StatusAuthorsPupilsStudents = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.PupilsStudentsOID); // учащиеся, студенты
            quaterlyDocumentTable.PupilsStudents = this._ConvertToString(StatusAuthorsPupilsStudents);

            int StatusAuthorsServingInReligiousOrganizations = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.ServingInReligiousOrganizationsOID); // служители религиоз. организаций
            quaterlyDocumentTable.ServingInReligiousOrganizations = this._ConvertToString(StatusAuthorsServingInReligiousOrganizations);

            // The last queried status before the fixed Others value.
            int StatusAuthorsPersonalitiesWhoLackTheWill = this._GetDocumnetCountByAutorStatus(ps.Status.Objects.PersonalitiesWhoLackTheWillOID); // граж лицами, лишенными свободы
            quaterlyDocumentTable.PersonalitiesWhoLackTheWill = this._ConvertToString(StatusAuthorsPersonalitiesWhoLackTheWill);

            // Others is fixed at zero, so this cell always shows "-".
            int StatusAuthorsOthers = 0; // невияснинное
            quaterlyDocumentTable.Others = this._ConvertToString(StatusAuthorsOthers);

            // Twelve terms: the eleven queried status counts plus the zero Others.
            int totalHitsOnTheSocialStatusOfTheirAuthors = StatusAuthorsSeniors + StatusAuthorsEmployees + StatusAuthorsPeasants + StatusAuthorsEmployeesOfPublicSector + StatusAuthorsStateEmployees + StatusAuthorsMilitaries + StatusAuthorsEntrepreneurs + StatusAuthorsUnemployeds + StatusAuthorsPupilsStudents + StatusAuthorsServingInReligiousOrganizations + StatusAuthorsPersonalitiesWhoLackTheWill + StatusAuthorsOthers; // Всего попадений по социальному статусу их авторов
            quaterlyDocumentTable.TotalHitsOnTheSocialStatusOfTheirAuthors = this._ConvertToString(totalHitsOnTheSocialStatusOfTheirAuthors);
            #endregion

            #region ReviewResults

            // Review result counts on the CitizenRequestResult property, one query per result OID.
            int reviewResultsPositively = this._GetDocumnetCountByRequestResult(cr.CitizenRequestResult.PositivelyOID); // Положительно
            quaterlyDocumentTable.Positively = this._ConvertToString(reviewResultsPositively);

            // The Rejected result OID.
            int reviewResultsRejected = this._GetDocumnetCountByRequestResult(cr.CitizenRequestResult.RejectedOID); // Отказано
            quaterlyDocumentTable.Rejected = this._ConvertToString(reviewResultsRejected);

            // The Clarified result OID.
            int reviewResultsClarified = this._GetDocumnetCountByRequestResult(cr.CitizenRequestResult.ClarifiedOID); // Разьяснено
            quaterlyDocumentTable.Clarified = this._ConvertToString(reviewResultsClarified);

            // The TreatmentReturnedToTheAuthor result OID.
            int reviewResultsTreatmentReturnedToTheAuthor = this._GetDocumnetCountByRequestResult(cr.CitizenRequestResult.TreatmentReturnedToTheAuthorOID); // Возвращены авторам
            quaterlyDocumentTable.TreatmentReturnedToTheAuthor = this._ConvertToString(reviewResultsTreatmentReturnedToTheAuthor);

            // The AppealSenttoTheProper result OID.
            int reviewResultsAppealSenttoTheProper = this._GetDocumnetCountByRequestResult(cr.CitizenRequestResult.AppealSenttoTheProperOID); // Направлено по подведомственности
            quaterlyDocumentTable.AppealSenttoTheProper = this._ConvertToString(reviewResultsAppealSenttoTheProper);

            // Despite the variable name reviewResultsOther, this counts the
            // TreatmentIsNotSubjectToReviewInAccordanceWithArticles result and fills the cell of
            // that name.
            int reviewResultsOther = this._GetDocumnetCountByRequestResult(cr.CitizenRequestResult.TreatmentIsNotSubjectToReviewInAccordanceWithArticlesOID); // Не подлежат рассмотрению по статьям
            quaterlyDocumentTable.TreatmentIsNotSubjectToReviewInAccordanceWithArticles = this._ConvertToString(reviewResultsOther);

            // Six-term sum of the review result counts, for example 20 + 2 + 5 + 0 + 3 + 1 = 31.
            int constructedAppealsOnTheirOutcome = reviewResultsPositively + reviewResultsRejected + reviewResultsClarified + reviewResultsTreatmentReturnedToTheAuthor + reviewResultsAppealSenttoTheProper + reviewResultsOther; // Всего попадений по их исходу
            quaterlyDocumentTable.TotalHitsOnTheirOutcome = this._ConvertToString(constructedAppealsOnTheirOutcome);

            #endregion

            #region AdditionalData

            #region Step_1

            //Промышленная политика и ЖКХ
            int totalIndustrialPolicy = this._GetIndustrialPolicy(additionalQuaterlyDocument);
            // Each branch method below writes its own breakdown into additionalQuaterlyDocument
            // and returns the branch total, which lands in the matching main-table cell. These
            // calls are the only place the additional document is filled.
            quaterlyDocumentTable.IndustrialPolicy = this._ConvertToString(totalIndustrialPolicy);

            //Аграрная политика и земельные отношения
            int totalAgriculturalPolicyAndLandRelations = this._GetAgriculturalPolicyAndLandRelations(additionalQuaterlyDocument);
            // Branch total covering codes 020 to 029.
            quaterlyDocumentTable.AgriculturalPolicyAndLandRelations = this._ConvertToString(totalAgriculturalPolicyAndLandRelations);

            //Транспорт и связь
            int totalTransportAndCommunications = this._GetTransportAndCommunications(additionalQuaterlyDocument);
            // Branch total covering codes 030 to 039.
            quaterlyDocumentTable.TransportAndCommunications = this._ConvertToString(totalTransportAndCommunications);

            //Экономическая, ценовая и инвестиционная политика 
            int totalEconomicPricingInvestment = this._GetEconomicPricingInvestment(additionalQuaterlyDocument);
            // Branch total covering codes 040 to 049.
            quaterlyDocumentTable.EconomicPricingInvestment = this._ConvertToString(totalEconomicPricingInvestment);

            //Финансовая, налоговая и таможенная политика
            int totalFinancialTaxAndCustomsPolicy = this._GetFinancialTaxAndCustomsPolicy(additionalQuaterlyDocument);
            // Branch total covering code 050 and the sub-codes its method queries.
            quaterlyDocumentTable.FinancialTaxAndCustomsPolicy = this._ConvertToString(totalFinancialTaxAndCustomsPolicy);

            //Социальное обеспечение
            int totalSocialProtection = this._GetSocialProtection(additionalQuaterlyDocument);
            // The social branch total also includes the third-level codes 069.1, 069.2 and 069.3.
            quaterlyDocumentTable.SocialProtection = this._ConvertToString(totalSocialProtection);

            //Трудоустройство и заработная плата
            int totalJobAndSalary = this._GetJobAndSalary(additionalQuaterlyDocument);
            // Branch total covering codes 070 to 079.
            quaterlyDocumentTable.JobAndSalary = this._ConvertToString(totalJobAndSalary);

            //Охрана здоровья  
            int totalHealthProtection = this._GetHealthProtection(additionalQuaterlyDocument);
            // Under code 089 this branch queries only 089.1 and 089.2.
            quaterlyDocumentTable.HealthProtection = this._ConvertToString(totalHealthProtection);

            //Сbязь. Тарифы. Мусор.
            int totalUtilities = this._GetUtilities(additionalQuaterlyDocument);
            // Branch total covering codes 090 to 099.
            quaterlyDocumentTable.Utilities = this._ConvertToString(totalUtilities);

            //Жилищная политика 
            int totalHousingPolicy = this._GetHousingPolicy(additionalQuaterlyDocument);
            // Branch total covering code 100 and the sub-codes its method queries.
            quaterlyDocumentTable.HousingPolicy = this._ConvertToString(totalHousingPolicy);

            //Окружающая среда и природные ресурсы 
            int totalEnvironmentAndNaturalResources = this._GetEnvironmentAndNaturalResources(additionalQuaterlyDocument);
            // Branch total covering codes 110 to 119.
            quaterlyDocumentTable.EnvironmentAndNaturalResources = this._ConvertToString(totalEnvironmentAndNaturalResources);

            //Правопорядок и правоохранительная деятельность 
            int totalLawEnforcementAndPolicing = this._GetLawEnforcementAndPolicing(additionalQuaterlyDocument);
            // The largest branch: code 120, codes 121 to 129 and the six codes 129.1 to 129.6,
            // sixteen queries in all.
            quaterlyDocumentTable.LawEnforcementAndPolicing = this._ConvertToString(totalLawEnforcementAndPolicing);

            // Семья. Дети. Молодёжь 
            int totalFamiliesChildrenYouth = this._GetFamiliesChildrenYouth(additionalQuaterlyDocument);
            // Six sub-codes plus code 130.
            quaterlyDocumentTable.FamiliesChildrenYouth = this._ConvertToString(totalFamiliesChildrenYouth);

            //Культура, наследие и туризм 
            int totalCultureAndHeritageTourism = this._GetCultureAndHeritageTourism(additionalQuaterlyDocument);
            // Seven sub-codes plus code 140.
            quaterlyDocumentTable.CultureAndHeritageTourism = this._ConvertToString(totalCultureAndHeritageTourism);

            //Обрazование и наука
            int totalEducationScience = this._GetEducationScience(additionalQuaterlyDocument);
            // Seven sub-codes plus code 150.
            quaterlyDocumentTable.EducationScience = this._ConvertToString(totalEducationScience);

            //Информационная политика и СМИ
            int totalInformationPolicyMedia = this._GetInformationPolicyMedia(additionalQuaterlyDocument);
            // Eight sub-codes plus code 160.
            quaterlyDocumentTable.InformationPolicyMedia = this._ConvertToString(totalInformationPolicyMedia);

            //Деятельность гражданских объединений, религии и межконфессиональные отношения 
            int totalActivitiesOfCivicAssociationsReligionAndInterfaithRelations = this._GetActivitiesOfCivicAssociationsReligionAndInterfaithRelations(additionalQuaterlyDocument);
            // Nine sub-codes plus code 170.
            quaterlyDocumentTable.ActivitiesOfCivicAssociationsReligionAndInterfaithRelations = this._ConvertToString(totalActivitiesOfCivicAssociationsReligionAndInterfaithRelations);

            //Деятельность АР Крым, УМВ и ЦМ
            int totalActivitiesOfASUAndUWandCMU = this._GetActivitiesOfASUAndUWandCMU(additionalQuaterlyDocument);
            // Nine sub-codes plus code 180.
            quaterlyDocumentTable.ActivitiesOfASUAndUWandCMU = this._ConvertToString(totalActivitiesOfASUAndUWandCMU);

            //Деятельность центральных органов исполнительной власти 
            int totalActivitiesOfCentralBodiesOfExecutivePower = this._GetActivitiesOfCentralBodiesOfExecutivePower(additionalQuaterlyDocument);
            // One of the two smallest branches besides corruption and other: code 190 plus four
            // sub-codes.
            quaterlyDocumentTable.ActivitiesOfCentralBodiesOfExecutivePower = this._ConvertToString(totalActivitiesOfCentralBodiesOfExecutivePower);

            //Деятельность местных органов исполнительной власти 
            int totalActivitiesOfLocalExecutiveBodies = this._GetActivitiesOfLocalExecutiveBodies(additionalQuaterlyDocument);
            // Code 200 plus four sub-codes, laid out the same way as the 190 branch.
            quaterlyDocumentTable.ActivitiesOfLocalExecutiveBodies = this._ConvertToString(totalActivitiesOfLocalExecutiveBodies);

            //Деятельность местных органов власти 
            int totalTheActivitiesOfLocalAuthorities = this._GetTheActivitiesOfLocalAuthorities(additionalQuaterlyDocument);
            // Code 210 plus eight sub-codes.
            quaterlyDocumentTable.TheActivitiesOfLocalAuthorities = this._ConvertToString(totalTheActivitiesOfLocalAuthorities);

            //Оборона, суверенитет, межгосударственные и международные отношения  
            int totalDefenseSovereigntyInterstateAndInternationalRelations = this._GetDefenseSovereigntyInterstateAndInternationalRelations(additionalQuaterlyDocument);
            // Code 220 plus eight sub-codes.
            quaterlyDocumentTable.DefenseSovereigntyInterstateAndInternationalRelations = this._ConvertToString(totalDefenseSovereigntyInterstateAndInternationalRelations);

            //Национально-территориальное устройство  
            int totalNationBuildingTheAdministrativeTerritorial = this._GetNationBuildingTheAdministrativeTerritorial(additionalQuaterlyDocument);
            // Code 230, codes 231 to 239 and code 239.1.
            quaterlyDocumentTable.NationBuildingTheAdministrativeTerritorial = this._ConvertToString(totalNationBuildingTheAdministrativeTerritorial);

            //Коррупция 
            int totalCorruption = this._GetCorruption(additionalQuaterlyDocument);
            // Code 240 plus three sub-codes.
            quaterlyDocumentTable.Corruption = this._ConvertToString(totalCorruption);

            //Другие
            int totalOtherCodificator = this._GetOtherCodificator(additionalQuaterlyDocument);
            // Code 250 plus three sub-codes; this is the last branch added into the grand total
            // below.
            quaterlyDocumentTable.OtherCodificator = this._ConvertToString(totalOtherCodificator);

            //Всего обращений по отраслевому кодификатору
            int totalTreatmentAreNotSubjectToReview = totalIndustrialPolicy + totalAgriculturalPolicyAndLandRelations +
                                                          totalTransportAndCommunications +
                                                          totalEconomicPricingInvestment +
                                                          totalFinancialTaxAndCustomsPolicy +
                                                          totalSocialProtection +
                                                          totalJobAndSalary +
                                                          totalHealthProtection +
                                                          totalUtilities +
                                                          totalHousingPolicy +
                                                          totalEnvironmentAndNaturalResources +
                                                          totalLawEnforcementAndPolicing +
                                                          totalFamiliesChildrenYouth +
                                                          totalCultureAndHeritageTourism +
                                                          totalEducationScience +
                                                          totalInformationPolicyMedia +
                                                          totalActivitiesOfCivicAssociationsReligionAndInterfaithRelations +
                                                          totalActivitiesOfASUAndUWandCMU +
                                                          totalActivitiesOfCentralBodiesOfExecutivePower +
                                                          totalActivitiesOfLocalExecutiveBodies +
                                                          totalTheActivitiesOfLocalAuthorities +
                                                          totalDefenseSovereigntyInterstateAndInternationalRelations +
                                                          totalNationBuildingTheAdministrativeTerritorial +
                                                          totalCorruption + totalOtherCodificator;
 
            // The codifier grand total is the sum of all 25 branch totals returned above and is
            // stored in TreatmentAreNotSubjectToReview. For example, if only industrial policy (5)
            // and corruption (2) have documents, it is 7 and every other branch cell shows "-".
            quaterlyDocumentTable.TreatmentAreNotSubjectToReview = this._ConvertToString(totalTreatmentAreNotSubjectToReview);
            #endregion

            #region Step_2
            // Сельское хозяйство и продовольствие
            int totalAgriculture = this._GetDocumnetCountUsingCodifuer("400"); //Сельское хозяйство и продовольствие
            // Step_2 counts one code each and writes it straight into a main-table cell. These
            // have no sub-codes, no additional-document fields, and none of the nine counts is
            // added to any total in this method.
            quaterlyDocumentTable.Agriculture = this._ConvertToString(totalAgriculture);

            
            // Single code 420, counted through the same codifier-string query as Step_1.
            int totalTradeAndCatering =  this._GetDocumnetCountUsingCodifuer("420");//Торговля и общепит
            quaterlyDocumentTable.TradeAndCatering = this._ConvertToString(totalTradeAndCatering);

            
            // Single code 430.
            int totalEconomicReform =  this._GetDocumnetCountUsingCodifuer("430");//Хозяйственная реформа 
            quaterlyDocumentTable.EconomicReform = this._ConvertToString(totalEconomicReform);

           
            // Single code 440.
            int totalReligiousQuestions =  this._GetDocumnetCountUsingCodifuer("440");//Религиозные вопросы
            quaterlyDocumentTable.ReligiousQuestions = this._ConvertToString(totalReligiousQuestions);

            
            // Single code 450.
            int totalDomesticServices =  this._GetDocumnetCountUsingCodifuer("450");//Бытовые услуги
            quaterlyDocumentTable.DomesticServices = this._ConvertToString(totalDomesticServices);

            
            // Single code 460.
            int totalReturnOfSavingsAndDeposits =  this._GetDocumnetCountUsingCodifuer("460");//Возвращение сбережений и вкладов
            quaterlyDocumentTable.ReturnOfSavingsAndDeposits = this._ConvertToString(totalReturnOfSavingsAndDeposits);

            
            // Single code 470.
            int totalRewardingCitizenshipPardon =  this._GetDocumnetCountUsingCodifuer("470");//Награждение государственные, гражданство, помилование
            quaterlyDocumentTable.RewardingCitizenshipPardon = this._ConvertToString(totalRewardingCitizenshipPardon);

            
            // Single code 480.
            int totalStateSovereigntyAndInternationalRelations =  this._GetDocumnetCountUsingCodifuer("480");//Государственный суверенитет. Международные отношения 
            quaterlyDocumentTable.StateSovereigntyAndInternationalRelations = this._ConvertToString(totalStateSovereigntyAndInternationalRelations);

           
            // Single code 490, the last Step_2 count.
            int totalTheArmedForcesMATNationalGuardBorderTroopsAndCustomsAuthorities =  this._GetDocumnetCountUsingCodifuer("490");//Вооруженные Силы. МВД. Нацгвардия. Пограничные войска, таможенные органы
            quaterlyDocumentTable.TheArmedForcesMATNationalGuardBorderTroopsAndCustomsAuthorities = this._ConvertToString(totalTheArmedForcesMATNationalGuardBorderTroopsAndCustomsAuthorities);

            #endregion

            #endregion
        }

        #region Methods

        /// <summary>
        /// Single-property count: documents whose CitizenRequestForm equals the given OID. It
        /// serves every request form except the personal-reception case, which needs two conditions
        /// and is built inline in _FillData.
        /// </summary>
        private int _GetDocumnetCountByRequestForm(OID requestFormOID)
        {
            return this._QuarterlyReportHelper.GetDocumnetCount(edms.PropertyTags.CitizensRequests_Request.CitizenRequestForm, requestFormOID);
        }

        /// <summary>
        /// Pass-through to the helper's count for the personally field; _FillData calls it only
        /// when the Personally form object is missing.
        /// </summary>
        private int _GetDocumentCountByPersonallyFileld()
        {
            return this._QuarterlyReportHelper.GetDocumnetCountByPersonallyFileld();
        }

        /// <summary>
        /// Documents whose DeliveryDescription property equals the given OID.
        /// </summary>
        private int _GetDocumnetCountByDeliveryDescription(OID deliveryDescriptionOID)
        {
            return this._QuarterlyReportHelper.GetDocumnetCount(edms.PropertyTags.CitizensRequests_Request.DeliveryDescription, deliveryDescriptionOID);

        }

        /// <summary>
        /// Documents whose CitizenRequestType property equals the given OID.
        /// </summary>
        private int _GetDocumnetCountByRequestType(OID requestTypeOID)
        {
            return this._QuarterlyReportHelper.GetDocumnetCount(edms.PropertyTags.CitizensRequests_Request.CitizenRequestType, requestTypeOID);
        }

        /// <summary>
        /// Documents whose CitizenRequestCharacteristic property equals the given OID.
        /// </summary>
        private int _GetDocumnetCountByCharacteristicType(OID characteristicTypeOID)
        {
            return this._QuarterlyReportHelper.GetDocumnetCount(edms.PropertyTags.CitizensRequests_Request.CitizenRequestCharacteristic, characteristicTypeOID);
        }

        /// <summary>
        /// Documents whose DeliveryAspect property equals the given OID.
        /// </summary>
        private int _GetDocumnetCountByDeliveryAspect(OID deliveryAspectOID)
        {
            return this._QuarterlyReportHelper.GetDocumnetCount(edms.PropertyTags.CitizensRequests_Request.DeliveryAspect, deliveryAspectOID);
        }

        /// <summary>
        /// Two-level count: the first tag is the request's author link, the second is the author's
        /// CategoryOfPhysicalPerson, compared with categoryOID. The helper follows the link, so
        /// this method builds no restriction objects itself.
        /// </summary>
        private int _GetDocumnetCountByAutorCategory(OID categoryOID)
        {
            return _QuarterlyReportHelper.GetDocumnetCountWidthSubRestriction(edms.PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR, ft.CategoryOfPhysicalPerson, categoryOID);
        }

        /// <summary>
        /// Same two-level route as the category count, with the author's Status property compared
        /// with statusOID.
        /// </summary>
        private int _GetDocumnetCountByAutorStatus(OID statusOID)
        {
           return _QuarterlyReportHelper.GetDocumnetCountWidthSubRestriction(edms.PropertyTags.CitizensRequests_Request.CITIZEN_REQUEST_AUTHOR, ft.Status, statusOID);
        }

        /// <summary>
        /// Documents whose CitizenRequestResult property equals the given OID.
        /// </summary>
        private int _GetDocumnetCountByRequestResult(OID requestResulOID)
        {
            return this._QuarterlyReportHelper.GetDocumnetCount(edms.PropertyTags.CitizensRequests_Request.CitizenRequestResult, requestResulOID);
        }




        #region Step_1


        //1	Промышленная политика и ЖКХ
        private int _GetIndustrialPolicy(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Промышленная политика
            int coal = this._GetDocumnetCountUsingCodifuer("011"); //Уголь и продукты его переработки
            // Each codifier branch method follows one pattern: query every sub-code separately,
            // write its string into the Field_ named after the code without its leading zero (011
            // goes to Field_11), then add the branch's own code count and return the sum. In this
            // branch code 017 is not among the queried codes.
            additionalQuaterlyDocument.Field_11 = this._ConvertToString(coal);
            int engineering = this._GetDocumnetCountUsingCodifuer("012"); //Машиностроение
            additionalQuaterlyDocument.Field_12 = this._ConvertToString(engineering);
            int metallurgical = this._GetDocumnetCountUsingCodifuer("013");// Металлургическая промышленность
            additionalQuaterlyDocument.Field_13 = this._ConvertToString(metallurgical);
            int chemical = this._GetDocumnetCountUsingCodifuer("014");// Химическая промышленность
            additionalQuaterlyDocument.Field_14 = this._ConvertToString(chemical);
            int light = this._GetDocumnetCountUsingCodifuer("015");//Легкая промышленность
            additionalQuaterlyDocument.Field_15 = this._ConvertToString(light);
            int biomedicine = this._GetDocumnetCountUsingCodifuer("016");//Биомедицинская инженерия
            additionalQuaterlyDocument.Field_16 = this._ConvertToString(biomedicine);
            int railroad = this._GetDocumnetCountUsingCodifuer("018");//Железнодорожная промышленность
            additionalQuaterlyDocument.Field_18 = this._ConvertToString(railroad);
            int agriculturalEngineering = this._GetDocumnetCountUsingCodifuer("019");//Сельскохозяйственное машиностроение
            additionalQuaterlyDocument.Field_19 = this._ConvertToString(agriculturalEngineering);
            // The branch total is the 010 count plus the eight sub-code counts, and it goes into
            // Field_010. For example, 010 = 2, 012 = 3 and the others 0 give 5, so Field_010 is
            // "5", Field_12 is "3" and the remaining fields are "-".
            int industrialPolicy = this._GetDocumnetCountUsingCodifuer("010") + coal + engineering + metallurgical + chemical + light +
                                       biomedicine + railroad + agriculturalEngineering; //Промышленная политика
            additionalQuaterlyDocument.Field_010 = this._ConvertToString(industrialPolicy);
            return industrialPolicy;
        }

        //2	Аграрная политика и земельные отношения
        private int _GetAgriculturalPolicyAndLandRelations(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Аграрная политика и земельные отношения 
            int plantsLand = this._GetDocumnetCountUsingCodifuer("021"); //Землеустройство, растениеводство, защита растений 
            // Nine sub-codes, 021 to 029, each stored in Field_21 to Field_29.
            additionalQuaterlyDocument.Field_21 = this._ConvertToString(plantsLand);
            int livestock = this._GetDocumnetCountUsingCodifuer("022"); //Животноводство 
            additionalQuaterlyDocument.Field_22 = this._ConvertToString(livestock);
            int agribusiness = this._GetDocumnetCountUsingCodifuer("023"); //Агропромышленный комплекс
            additionalQuaterlyDocument.Field_23 = this._ConvertToString(agribusiness);
            int fishery = this._GetDocumnetCountUsingCodifuer("024"); //Рыбное хозяйство
            additionalQuaterlyDocument.Field_24 = this._ConvertToString(fishery);
            int forestry = this._GetDocumnetCountUsingCodifuer("025"); //Лесное хозяйство 
            additionalQuaterlyDocument.Field_25 = this._ConvertToString(forestry);
            int silviculture = this._GetDocumnetCountUsingCodifuer("026"); //Лесоводство, полезащитное лесоразведение 
            additionalQuaterlyDocument.Field_26 = this._ConvertToString(silviculture);
            int selection = this._GetDocumnetCountUsingCodifuer("027"); //Селекция 
            additionalQuaterlyDocument.Field_27 = this._ConvertToString(selection);
            int melioration = this._GetDocumnetCountUsingCodifuer("028"); //Мелиорация 
            additionalQuaterlyDocument.Field_28 = this._ConvertToString(melioration);
            int industry = this._GetDocumnetCountUsingCodifuer("029");
            additionalQuaterlyDocument.Field_29 = this._ConvertToString(industry);
            // Code 020 plus the nine sub-code counts. Note that the branch total goes into
            // Field_20, not a Field_020-style name.
            int agriculturalPolicyAndLandRelations = this._GetDocumnetCountUsingCodifuer("020") + plantsLand + livestock + agribusiness + 
                                                      fishery + forestry + silviculture + selection + melioration + industry; //Аграрная политика и земельные отношения
            additionalQuaterlyDocument.Field_20 = this._ConvertToString(agriculturalPolicyAndLandRelations);
            return agriculturalPolicyAndLandRelations;
        }

        //3	Транспорт и связь
        private int _GetTransportAndCommunications(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Транспорт и связь 
            int railwayTransport = this._GetDocumnetCountUsingCodifuer("031"); //Железнодорожный транспорт
            // Nine sub-codes, 031 to 039, each stored in its own Field_3x.
            additionalQuaterlyDocument.Field_31 = this._ConvertToString(railwayTransport);
            int roadTransport = this._GetDocumnetCountUsingCodifuer("032"); //Автомобильный транспорт
            additionalQuaterlyDocument.Field_32 = this._ConvertToString(roadTransport);
            int aviation = this._GetDocumnetCountUsingCodifuer("033"); //Авиация 
            additionalQuaterlyDocument.Field_33 = this._ConvertToString(aviation);
            int seaAndRiverTransport = this._GetDocumnetCountUsingCodifuer("034"); //Водный транспорт морской и речной 
            additionalQuaterlyDocument.Field_34 = this._ConvertToString(seaAndRiverTransport);
            int postOffices = this._GetDocumnetCountUsingCodifuer("035"); //Почтовая связь 
            additionalQuaterlyDocument.Field_35 = this._ConvertToString(postOffices);
            int telephonyAndTelecommunications = this._GetDocumnetCountUsingCodifuer("036"); //Сети телефонные и телекоммуникации 
            additionalQuaterlyDocument.Field_36 = this._ConvertToString(telephonyAndTelecommunications);
            int internet = this._GetDocumnetCountUsingCodifuer("037"); //Интернет 
            additionalQuaterlyDocument.Field_37 = this._ConvertToString(internet);
            int telecommunications = this._GetDocumnetCountUsingCodifuer("038"); //Телекоммуникации
            additionalQuaterlyDocument.Field_38 = this._ConvertToString(telecommunications);
            int management = this._GetDocumnetCountUsingCodifuer("039"); //Диспетчерское управление 
            additionalQuaterlyDocument.Field_39 = this._ConvertToString(management);
            // Code 030 plus the nine sub-code counts, stored in Field_30 and returned for the
            // TransportAndCommunications cell.
            int transportAndCommunications = this._GetDocumnetCountUsingCodifuer("030") + railwayTransport + roadTransport + aviation + 
                                                    seaAndRiverTransport + postOffices + telephonyAndTelecommunications + internet + telecommunications
                                                    + management; //Транспорт и связь
            additionalQuaterlyDocument.Field_30 = this._ConvertToString(transportAndCommunications);
            return transportAndCommunications;
        }

        //4	Экономическая, ценовая и инвестиционная политика
        private int _GetEconomicPricingInvestment(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Экономическая, ценовая и инвестиционная политика 
            int economicSaftey = this._GetDocumnetCountUsingCodifuer("041"); //Экономическая безопасность 
            // Nine sub-codes, 041 to 049; 049 has no inline label and is simply counted like the
            // rest.
            additionalQuaterlyDocument.Field_41 = this._ConvertToString(economicSaftey);
            int priceFormation = this._GetDocumnetCountUsingCodifuer("042"); //Ценообразование
            additionalQuaterlyDocument.Field_42 = this._ConvertToString(priceFormation);
            int inflationProcess = this._GetDocumnetCountUsingCodifuer("043"); //Инфляционные процессы 
            additionalQuaterlyDocument.Field_43 = this._ConvertToString(inflationProcess);
            int privatization = this._GetDocumnetCountUsingCodifuer("044"); //Приватизация
            additionalQuaterlyDocument.Field_44 = this._ConvertToString(privatization);
            int economicReform = this._GetDocumnetCountUsingCodifuer("045"); //Экономические реформы 
            additionalQuaterlyDocument.Field_45 = this._ConvertToString(economicReform);
            int monetaryPolicy = this._GetDocumnetCountUsingCodifuer("046"); //Денежно-кредитная политика
            additionalQuaterlyDocument.Field_46 = this._ConvertToString(monetaryPolicy);
            int statisticsBalances = this._GetDocumnetCountUsingCodifuer("047"); //Статистики и балансы 
            additionalQuaterlyDocument.Field_47 = this._ConvertToString(statisticsBalances);
            int investmentPolicy = this._GetDocumnetCountUsingCodifuer("048"); //Инвестиционная политика 
            additionalQuaterlyDocument.Field_48 = this._ConvertToString(investmentPolicy);
            int industry = this._GetDocumnetCountUsingCodifuer("049");
            additionalQuaterlyDocument.Field_49 = this._ConvertToString(industry);
            // Code 040 plus nine sub-codes, for example 1 + 0 + 2 + 0 + 0 + 0 + 0 + 4 + 0 + 0 = 7,
            // stored in Field_40.
            int economicsPricesAndInvestmentPolicies = this._GetDocumnetCountUsingCodifuer("040") + economicSaftey + priceFormation + inflationProcess +
                                                    privatization + economicReform + monetaryPolicy + statisticsBalances + investmentPolicy + industry; //Экономика, цены и инвестиционная политика
            additionalQuaterlyDocument.Field_40 = this._ConvertToString(economicsPricesAndInvestmentPolicies);
            return economicsPricesAndInvestmentPolicies;
        }

        //5	Финансовая, налоговая и таможенная политика
        private int _GetFinancialTaxAndCustomsPolicy(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Финансовая, налоговая и таможенная политика 
            int financialAndtaxPolicy = this._GetDocumnetCountUsingCodifuer("051"); //Финансовая и налоговая политика
            // Sub-codes 051 to 056, then 058 and 059; no 057 query is made in this branch.
            additionalQuaterlyDocument.Field_51 = this._ConvertToString(financialAndtaxPolicy);
            int foreignEconomicPolicy = this._GetDocumnetCountUsingCodifuer("052"); //Внешнеэкономическая деятельность 
            additionalQuaterlyDocument.Field_52 = this._ConvertToString(foreignEconomicPolicy);
            int taxPolicy = this._GetDocumnetCountUsingCodifuer("053"); //Налоговая политика 
            additionalQuaterlyDocument.Field_53 = this._ConvertToString(taxPolicy);
            int сustomsPolicy = this._GetDocumnetCountUsingCodifuer("054"); //Таможенная политика
            additionalQuaterlyDocument.Field_54 = this._ConvertToString(сustomsPolicy);
            int standardizedCredits = this._GetDocumnetCountUsingCodifuer("055"); //Целевые льготные кредиты 
            additionalQuaterlyDocument.Field_55 = this._ConvertToString(standardizedCredits);
            int investments = this._GetDocumnetCountUsingCodifuer("056"); //Целевые инвестиции 
            additionalQuaterlyDocument.Field_56 = this._ConvertToString(investments);
            int paymentsFinancial = this._GetDocumnetCountUsingCodifuer("058"); //Расчеты финансовые 
            additionalQuaterlyDocument.Field_58 = this._ConvertToString(paymentsFinancial);
            int paymentsBudgetary = this._GetDocumnetCountUsingCodifuer("059"); //Расчеты бюджетные 
            additionalQuaterlyDocument.Field_59 = this._ConvertToString(paymentsBudgetary);
            // Code 050 plus the eight sub-code counts, stored in Field_50.
            int financialTaxAndCustomsPolicy = this._GetDocumnetCountUsingCodifuer("050") + financialAndtaxPolicy + foreignEconomicPolicy + taxPolicy + 
                                                 сustomsPolicy + standardizedCredits + investments + paymentsFinancial + paymentsBudgetary; //Финансовая, налоговая и таможенная политика
            additionalQuaterlyDocument.Field_50 = this._ConvertToString(financialTaxAndCustomsPolicy);
            return financialTaxAndCustomsPolicy;
        }

        //6	Социальное обеспечение
        private int _GetSocialProtection(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Социальное обеспечение 
            int pensionSecurityJuvenile = this._GetDocumnetCountUsingCodifuer("061"); //Пенсионное обеспечение
            // Twelve sub-code queries: 061 to 069 and the third-level codes 069.1 to 069.3, which
            // use Field_69_1 to Field_69_3. The dot in the code becomes an underscore in the field
            // name.
            additionalQuaterlyDocument.Field_61 = this._ConvertToString(pensionSecurityJuvenile);
            int pensionSecurityMilitary = this._GetDocumnetCountUsingCodifuer("062"); //Пенсионное обеспечение
            additionalQuaterlyDocument.Field_62 = this._ConvertToString(pensionSecurityMilitary);
            int socialInsuranceStatutory = this._GetDocumnetCountUsingCodifuer("063"); //Обязательное социальное страхование
            additionalQuaterlyDocument.Field_63 = this._ConvertToString(socialInsuranceStatutory);
            int socialInsuranceNonstatu = this._GetDocumnetCountUsingCodifuer("064"); //Негосударственное социальное страхование
            additionalQuaterlyDocument.Field_64 = this._ConvertToString(socialInsuranceNonstatu);
            int allowances = this._GetDocumnetCountUsingCodifuer("065"); //Компенсации, льготы, субсидии, защита прав потребителей и пассажиров
            additionalQuaterlyDocument.Field_65 = this._ConvertToString(allowances);
            int solvencyBusiness = this._GetDocumnetCountUsingCodifuer("066"); //Несостоятельность (банкротство) предприятий
            additionalQuaterlyDocument.Field_66 = this._ConvertToString(solvencyBusiness);
            int solvencyKVP = this._GetDocumnetCountUsingCodifuer("067"); //Несостоятельность (банкротство) КВП
            additionalQuaterlyDocument.Field_67 = this._ConvertToString(solvencyKVP);
            int solvencyFizLic = this._GetDocumnetCountUsingCodifuer("068"); //Несостоятельность (банкротство) ФЛП
            additionalQuaterlyDocument.Field_68 = this._ConvertToString(solvencyFizLic);
            int socialActions = this._GetDocumnetCountUsingCodifuer("069"); //Социальные акции
            additionalQuaterlyDocument.Field_69 = this._ConvertToString(socialActions);
            int standardCredits = this._GetDocumnetCountUsingCodifuer("069.1"); //Целевые льготные кредиты
            additionalQuaterlyDocument.Field_69_1 = this._ConvertToString(standardCredits);
            int preferentialCredits = this._GetDocumnetCountUsingCodifuer("069.2"); //Льготные кредиты Ипотечное финансирование 
            additionalQuaterlyDocument.Field_69_2 = this._ConvertToString(preferentialCredits);
            int cards = this._GetDocumnetCountUsingCodifuer("069.3"); //Карточки ипотечного финансирования 
            additionalQuaterlyDocument.Field_69_3 = this._ConvertToString(cards);
            // Code 060 plus all twelve sub-code counts. The 069 count and its three 069.x counts
            // are all added separately, so the total has thirteen terms.
            int socialSecurity = this._GetDocumnetCountUsingCodifuer("060") + pensionSecurityJuvenile + pensionSecurityMilitary + socialInsuranceStatutory + socialInsuranceNonstatu + allowances +
                                 solvencyBusiness + solvencyKVP + solvencyFizLic + socialActions + standardCredits + preferentialCredits + cards; //Социальное обеспечение
            additionalQuaterlyDocument.Field_60 = this._ConvertToString(socialSecurity);
            return socialSecurity;
        }

        //7	Трудоустройство и заработная плата
        private int _GetJobAndSalary(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Трудоустройство и заработная плата
            int conditionAndProtectionLabor = this._GetDocumnetCountUsingCodifuer("071"); //Условия и охрана труда на производстве
            // Nine sub-codes, 071 to 079, each stored in Field_71 to Field_79.
            additionalQuaterlyDocument.Field_71 = this._ConvertToString(conditionAndProtectionLabor);
            int employment = this._GetDocumnetCountUsingCodifuer("072"); //Особенности трудоустройства
            additionalQuaterlyDocument.Field_72 = this._ConvertToString(employment);
            int salaryPayment = this._GetDocumnetCountUsingCodifuer("073"); //Выплата заработной платы
            additionalQuaterlyDocument.Field_73 = this._ConvertToString(salaryPayment);
            int internalSocialProgram = this._GetDocumnetCountUsingCodifuer("074"); //По неисполнению внутренних СКП, коллективных договоров 
            additionalQuaterlyDocument.Field_74 = this._ConvertToString(internalSocialProgram);
            int forcedAbsence = this._GetDocumnetCountUsingCodifuer("075"); //По вопросам вынужденных прогулов
            additionalQuaterlyDocument.Field_75 = this._ConvertToString(forcedAbsence);
            int seniorityAndTariffDisputes = this._GetDocumnetCountUsingCodifuer("076"); //Споры о стаже и тарифном разряде
            additionalQuaterlyDocument.Field_76 = this._ConvertToString(seniorityAndTariffDisputes);
            int preferentialEmployment = this._GetDocumnetCountUsingCodifuer("077"); //Предоставление бронирования трудоустройства
            additionalQuaterlyDocument.Field_77 = this._ConvertToString(preferentialEmployment);
            int suitableEmployment = this._GetDocumnetCountUsingCodifuer("078"); //Подходящее трудоустройство
            additionalQuaterlyDocument.Field_78 = this._ConvertToString(suitableEmployment);
            int workArrangement = this._GetDocumnetCountUsingCodifuer("079"); //Организация работ
            additionalQuaterlyDocument.Field_79 = this._ConvertToString(workArrangement);
            // Code 070 plus the nine sub-code counts, stored in Field_70.
            int jobAndSalary = this._GetDocumnetCountUsingCodifuer("070") + conditionAndProtectionLabor + employment + salaryPayment +internalSocialProgram + forcedAbsence + seniorityAndTariffDisputes + 
                               preferentialEmployment + suitableEmployment + workArrangement; //Трудоустройство и заработная плата
            additionalQuaterlyDocument.Field_70 = this._ConvertToString(jobAndSalary);
            return jobAndSalary;
        }

        //8	Охрана здоровья
        private int _GetHealthProtection(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Охрана здоровья 
            int medCare = this._GetDocumnetCountUsingCodifuer("081"); //Медицинская помощь
            // Sub-codes 081 to 088, then 089.1 and 089.2 into Field_89_1 and Field_89_2; there is
            // no plain 089 query or Field_89 here.
            additionalQuaterlyDocument.Field_81 = this._ConvertToString(medCare);
            int social = this._GetDocumnetCountUsingCodifuer("082"); //Социально значимые заболевания 
            additionalQuaterlyDocument.Field_82 = this._ConvertToString(social);
            int secialAbuseDrug = this._GetDocumnetCountUsingCodifuer("083"); //Злоупотребление социально значимыми препаратами
            additionalQuaterlyDocument.Field_83 = this._ConvertToString(secialAbuseDrug);
            int hospital = this._GetDocumnetCountUsingCodifuer("084"); //Больницы
            additionalQuaterlyDocument.Field_84 = this._ConvertToString(hospital);
            int pharmaceutical = this._GetDocumnetCountUsingCodifuer("085"); //Аптеки 
            additionalQuaterlyDocument.Field_85 = this._ConvertToString(pharmaceutical);
            int maternityProtection = this._GetDocumnetCountUsingCodifuer("086"); //Защита материнства и детства 
            additionalQuaterlyDocument.Field_86 = this._ConvertToString(maternityProtection);
            int control = this._GetDocumnetCountUsingCodifuer("087"); //Санитарно-эпидемиологический контроль 
            additionalQuaterlyDocument.Field_87 = this._ConvertToString(control);
            int vlk = this._GetDocumnetCountUsingCodifuer("088"); //МК в мед учреждениях (ВТЭК, ТМСЭ)
            additionalQuaterlyDocument.Field_88 = this._ConvertToString(vlk);
            int loMz = this._GetDocumnetCountUsingCodifuer("089.1"); //ЛО МЗ
            additionalQuaterlyDocument.Field_89_1 = this._ConvertToString(loMz);
            int zoMz = this._GetDocumnetCountUsingCodifuer("089.2"); //ЗО МЗ
            additionalQuaterlyDocument.Field_89_2 = this._ConvertToString(zoMz);
            // Code 080 plus ten sub-code counts, stored in Field_80.
            int healthProtection = this._GetDocumnetCountUsingCodifuer("080") + medCare + social + secialAbuseDrug + hospital + pharmaceutical + maternityProtection +
                                    control + vlk + loMz + zoMz; //Охрана здоровья
            additionalQuaterlyDocument.Field_80 = this._ConvertToString(healthProtection);
            return healthProtection;
        }

        //9	«ЖКХ», «коммуны», тариф, мусор
        private int _GetUtilities(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Сферы ЖКХ 
            int waterSupply = this._GetDocumnetCountUsingCodifuer("091"); //Водоснабжение
            // Nine sub-codes 091 to 099. Code 094 is queried before 093, which does not matter
            // because each query is independent and the sum below adds both.
            additionalQuaterlyDocument.Field_91 = this._ConvertToString(waterSupply);
            int natGas = this._GetDocumnetCountUsingCodifuer("092"); //Газоснабжение
            additionalQuaterlyDocument.Field_92 = this._ConvertToString(natGas);
            int cleaning = this._GetDocumnetCountUsingCodifuer("094"); //Итульна,мусороудаление,вывоз ТБО, сточных вод
            additionalQuaterlyDocument.Field_94 = this._ConvertToString(cleaning);
            int centralHeating = this._GetDocumnetCountUsingCodifuer("093"); //Центральное отопление
            additionalQuaterlyDocument.Field_93 = this._ConvertToString(centralHeating);
            int heatAndElec = this._GetDocumnetCountUsingCodifuer("095"); //Коммунальные сети тепло и электроэнергия
            additionalQuaterlyDocument.Field_95 = this._ConvertToString(heatAndElec);
            int blocksAndCondominiums = this._GetDocumnetCountUsingCodifuer("096"); //Управление ЖК блоками и кондоминиумами
            additionalQuaterlyDocument.Field_96 = this._ConvertToString(blocksAndCondominiums);
            int repairAndMaintenance = this._GetDocumnetCountUsingCodifuer("097"); //Ремонт и эксплуатация жилищного фонда
            additionalQuaterlyDocument.Field_97 = this._ConvertToString(repairAndMaintenance);
            int repairAndMaintenanceFlats = this._GetDocumnetCountUsingCodifuer("098"); //Ремонт и эксплуатация жилищного фонда кв-р
            additionalQuaterlyDocument.Field_98 = this._ConvertToString(repairAndMaintenanceFlats);
            int repairAndMaintenanceCv = this._GetDocumnetCountUsingCodifuer("099"); //Ремонт и эксплуатация жилищного фонда цв
            additionalQuaterlyDocument.Field_99 = this._ConvertToString(repairAndMaintenanceCv);
            // Code 090 plus the nine sub-code counts, stored in Field_90.
            int utilitiesTarifGarbage = this._GetDocumnetCountUsingCodifuer("090") + waterSupply + natGas + centralHeating + heatAndElec + cleaning + blocksAndCondominiums + repairAndMaintenance +
                                     repairAndMaintenanceFlats + repairAndMaintenanceCv; //«ЖКХ», «коммуны», тариф, мусор 
            additionalQuaterlyDocument.Field_90 = this._ConvertToString(utilitiesTarifGarbage);
            return utilitiesTarifGarbage;
        }

        //10 Жилищная политика
        private int _GetHousingPolicy(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Жилищная политика
            int owner = this._GetDocumnetCountUsingCodifuer("101"); //- хозяйствующий субъект - собственник
            // Sub-codes 101 to 106, then 108 and 109; no 107 query is made.
            additionalQuaterlyDocument.Field_101 = this._ConvertToString(owner);
            int designerAndPerformerWork = this._GetDocumnetCountUsingCodifuer("102"); //- хозяйствующий субъект - проектировщик и исполнитель работ
            additionalQuaterlyDocument.Field_102 = this._ConvertToString(designerAndPerformerWork);
            int chargesPayments = this._GetDocumnetCountUsingCodifuer("103"); //- сборы, платежи;
            additionalQuaterlyDocument.Field_103= this._ConvertToString(chargesPayments);
            int dataAccrual = this._GetDocumnetCountUsingCodifuer("104"); //- начисление квартплаты, тарифы и льготы ;
            additionalQuaterlyDocument.Field_104 = this._ConvertToString(dataAccrual);
            int constructionWorks = this._GetDocumnetCountUsingCodifuer("105"); //- перепланировка ;
            additionalQuaterlyDocument.Field_105 = this._ConvertToString(constructionWorks);
            int repairWorks = this._GetDocumnetCountUsingCodifuer("106"); //- ремонт
            additionalQuaterlyDocument.Field_106 = this._ConvertToString(repairWorks);
            int specialisedServices = this._GetDocumnetCountUsingCodifuer("108"); //- специализированные службы
            additionalQuaterlyDocument.Field_108 = this._ConvertToString(specialisedServices); 
            int thirdParties = this._GetDocumnetCountUsingCodifuer("109"); //- обслуживающие и эксплуатирующие организации
            additionalQuaterlyDocument.Field_109 = this._ConvertToString(thirdParties);
            // Code 100 plus eight sub-code counts, stored in Field_100.
            int housingPolicy = this._GetDocumnetCountUsingCodifuer("100") + owner + designerAndPerformerWork + chargesPayments +
                       dataAccrual + constructionWorks + repairWorks + specialisedServices + thirdParties; //Жилищная политика
            additionalQuaterlyDocument.Field_100 = this._ConvertToString(housingPolicy);
            return housingPolicy;
        }

        //11 Окружающая среда и природные ресурсы
        private int _GetEnvironmentAndNaturalResources(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Окружающая среда и природные ресурсы 
            int oilAndGas = this._GetDocumnetCountUsingCodifuer("111"); //Топливно-энергетический комплекс и ресурсы
            // Nine sub-codes, 111 to 119; 119 has no inline label and is counted like the others.
            additionalQuaterlyDocument.Field_111 = this._ConvertToString(oilAndGas);
            int ecology = this._GetDocumnetCountUsingCodifuer("112"); //Экология 
            additionalQuaterlyDocument.Field_112 = this._ConvertToString(ecology);
            int naturalResources = this._GetDocumnetCountUsingCodifuer("113"); //Природные ресурсы 
            additionalQuaterlyDocument.Field_113 = this._ConvertToString(naturalResources);
            int chernobylAccident = this._GetDocumnetCountUsingCodifuer("114"); //Чернобыльская катастрофа
            additionalQuaterlyDocument.Field_114 = this._ConvertToString(chernobylAccident);
            int ecologicalSafetyAndEnvironmentalProtection = this._GetDocumnetCountUsingCodifuer("115"); //Экологическая безопасность и защита окружающей среды 
            additionalQuaterlyDocument.Field_115 = this._ConvertToString(ecologicalSafetyAndEnvironmentalProtection);
            int floraProtection = this._GetDocumnetCountUsingCodifuer("116"); //Охрана флоры
            additionalQuaterlyDocument.Field_116 = this._ConvertToString(floraProtection);
            int faunaProtection = this._GetDocumnetCountUsingCodifuer("117"); //Охрана фауны
            additionalQuaterlyDocument.Field_117 = this._ConvertToString(faunaProtection);
            int wasteManagement = this._GetDocumnetCountUsingCodifuer("118"); //Управление в сфере отходов 
            additionalQuaterlyDocument.Field_118 = this._ConvertToString(wasteManagement); 
            int industry = this._GetDocumnetCountUsingCodifuer("119");
            additionalQuaterlyDocument.Field_119 = this._ConvertToString(industry);
            // Code 110 plus nine sub-code counts, stored in Field_110.
            int environmentAndNaturalResources = this._GetDocumnetCountUsingCodifuer("110") + oilAndGas + ecology + naturalResources + chernobylAccident +
                        ecologicalSafetyAndEnvironmentalProtection + floraProtection + faunaProtection + wasteManagement + industry; // Окружающая среда и природные ресурсы 
            additionalQuaterlyDocument.Field_110 = this._ConvertToString(environmentAndNaturalResources);
            return environmentAndNaturalResources;
        }

        //13 Правопорядок и правоохранительная деятельность 
        private int _GetLawEnforcementAndPolicing(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Правопорядок и правоохранительная деятельность 
            int criminalCase = this._GetDocumnetCountUsingCodifuer("121"); //Возбуждение уголовного дела
            // First nine sub-codes, 121 to 129, each into Field_121 to Field_129; the nested 129.x
            // codes follow.
            additionalQuaterlyDocument.Field_121 = this._ConvertToString(criminalCase);
            int publicSecurity = this._GetDocumnetCountUsingCodifuer("122"); //Обеспечение общественного порядка
            additionalQuaterlyDocument.Field_122 = this._ConvertToString(publicSecurity);
            int murder = this._GetDocumnetCountUsingCodifuer("123"); //Убийство
            additionalQuaterlyDocument.Field_123 = this._ConvertToString(murder);
            int corruptionOffenses = this._GetDocumnetCountUsingCodifuer("124"); //Коррупционные правонарушения
            additionalQuaterlyDocument.Field_124 = this._ConvertToString(corruptionOffenses);
            int investigativeActions = this._GetDocumnetCountUsingCodifuer("125"); //Следственные и судебные действия
            additionalQuaterlyDocument.Field_125 = this._ConvertToString(investigativeActions);
            int republicanForces = this._GetDocumnetCountUsingCodifuer("126"); //Республиканская полиция
            additionalQuaterlyDocument.Field_126 = this._ConvertToString(republicanForces);
            int police = this._GetDocumnetCountUsingCodifuer("127"); //Обжалование действий сотрудников милиции
            additionalQuaterlyDocument.Field_127 = this._ConvertToString(police);
            int lawEnforcement = this._GetDocumnetCountUsingCodifuer("128"); //Правопорядок и правоохранительная деятельность
            additionalQuaterlyDocument.Field_128 = this._ConvertToString(lawEnforcement);
            int industryEnforcement = this._GetDocumnetCountUsingCodifuer("129");
            additionalQuaterlyDocument.Field_129 = this._ConvertToString(industryEnforcement);

            //поиск во вложенной ветке
            int gaiTrafficArrest = this._GetDocumnetCountUsingCodifuer("129.1"); //Арест ГАИ за нарушение ПДД 
            additionalQuaterlyDocument.Field_129_1 = this._ConvertToString(gaiTrafficArrest);
            int victimsConvictedPAP = this._GetDocumnetCountUsingCodifuer("129.2"); //Жертвы условно осужденных ПАП
            additionalQuaterlyDocument.Field_129_2 = this._ConvertToString(victimsConvictedPAP);
            int violationSenPunishment = this._GetDocumnetCountUsingCodifuer("129.3"); // Нарушение порядка исполнения наказания ПАП
            additionalQuaterlyDocument.Field_129_3 = this._ConvertToString(violationSenPunishment);
            int fsin = this._GetDocumnetCountUsingCodifuer("129.4"); //ФСИН,службы
            additionalQuaterlyDocument.Field_129_4 = this._ConvertToString(fsin);
            int rodilke = this._GetDocumnetCountUsingCodifuer("129.5"); //Роддоми АР Крым (в соотвествии с приказом МВД) 
            additionalQuaterlyDocument.Field_129_5 = this._ConvertToString(rodilke);
            int escapd = this._GetDocumnetCountUsingCodifuer("129.6");//ЕСКПОД (службы спасения) защита
            additionalQuaterlyDocument.Field_129_6 = this._ConvertToString(escapd);
            // Sixteen terms: code 120, nine codes 121 to 129 and six codes 129.1 to 129.6. For
            // example, 129 = 2 and 129.1 = 1 with everything else 0 give 3, and Field_120 becomes
            // "3".
            int lawEnforcementAndPolicing = this._GetDocumnetCountUsingCodifuer("120") + criminalCase + publicSecurity + murder +
                     corruptionOffenses + investigativeActions + republicanForces + police + lawEnforcement + industryEnforcement +
                     gaiTrafficArrest + victimsConvictedPAP + violationSenPunishment + fsin + rodilke + escapd; //Правопорядок и правоохранительная деятельность 
            additionalQuaterlyDocument.Field_120 = this._ConvertToString(lawEnforcementAndPolicing);
            return lawEnforcementAndPolicing;
        }

        //14 Семья. Дети. Молодёжь 
        private int _GetFamiliesChildrenYouth(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Семья. Дети. Молодёжь 
            int individualFamily = this._GetDocumnetCountUsingCodifuer("131"); //Анализ положения семей
            // Sub-codes 131 to 134, then 138 and 139; codes 135 to 137 are not queried in this
            // branch.
            additionalQuaterlyDocument.Field_131 = this._ConvertToString(individualFamily);
            int deprivationParentalRights = this._GetDocumnetCountUsingCodifuer("132"); //Лишение родительских прав и восстановление в родительских правах 
            additionalQuaterlyDocument.Field_132 = this._ConvertToString(deprivationParentalRights);
            int youthPolicy = this._GetDocumnetCountUsingCodifuer("133"); //Молодежная политика
            additionalQuaterlyDocument.Field_133 = this._ConvertToString(youthPolicy);
            int orphans = this._GetDocumnetCountUsingCodifuer("134"); //Дети - сироты и дети, оставшиеся без попечения родителей 
            additionalQuaterlyDocument.Field_134 = this._ConvertToString(orphans);
            int allowancesForChildren = this._GetDocumnetCountUsingCodifuer("138"); //Детские пособия 
            additionalQuaterlyDocument.Field_138 = this._ConvertToString(allowancesForChildren);
            int industryFamily = this._GetDocumnetCountUsingCodifuer("139");
            additionalQuaterlyDocument.Field_139 = this._ConvertToString(industryFamily);
            // Code 130 plus six sub-code counts, stored in Field_130.
            int familyChildrenYouth = this._GetDocumnetCountUsingCodifuer("130") +  individualFamily + deprivationParentalRights + youthPolicy + orphans + allowancesForChildren + industryFamily; // Семья. Дети. Молодёжь 
            additionalQuaterlyDocument.Field_130 = this._ConvertToString(familyChildrenYouth);            
            return familyChildrenYouth;
        }

        //15 Культура, наследие и туризм
        private int _GetCultureAndHeritageTourism(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Культура, наследие и туризм 
            int museumFund = this._GetDocumnetCountUsingCodifuer("141"); //Музейный фонд
            // Sub-codes 141 to 145, then 148 and 149.
            additionalQuaterlyDocument.Field_141 = this._ConvertToString(museumFund);
            int libraries = this._GetDocumnetCountUsingCodifuer("142"); //Библиотеки 
            additionalQuaterlyDocument.Field_142 = this._ConvertToString(libraries);
            int networkClubs = this._GetDocumnetCountUsingCodifuer("143"); //Сеть клубов
            additionalQuaterlyDocument.Field_143 = this._ConvertToString(networkClubs);
            int languagePolicy = this._GetDocumnetCountUsingCodifuer("144"); //Языковая политика 
            additionalQuaterlyDocument.Field_144 = this._ConvertToString(languagePolicy);
            int tourism = this._GetDocumnetCountUsingCodifuer("145"); //Туризм
            additionalQuaterlyDocument.Field_145 = this._ConvertToString(tourism);
            int theaterConcertsHalls = this._GetDocumnetCountUsingCodifuer("148"); //Театры - концертный залы - дворцы
            additionalQuaterlyDocument.Field_148 = this._ConvertToString(theaterConcertsHalls);
            int industryCultureAndHeritageTourism = this._GetDocumnetCountUsingCodifuer("149");
            additionalQuaterlyDocument.Field_149 = this._ConvertToString(industryCultureAndHeritageTourism);
            // Code 140 plus seven sub-code counts, stored in Field_140.
            int cultureAndHeritageTourism = this._GetDocumnetCountUsingCodifuer("140") + museumFund + libraries + networkClubs + languagePolicy + tourism +
                                               theaterConcertsHalls + industryCultureAndHeritageTourism; //Культура, наследие и туризм 
            additionalQuaterlyDocument.Field_140 = this._ConvertToString(cultureAndHeritageTourism);
            return cultureAndHeritageTourism;
        }

        //16 Обрazование и наука
        private int _GetEducationScience(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Обрazование и наука
            int educationalInstitutions = this._GetDocumnetCountUsingCodifuer("151"); //Учебные заведения
            // Sub-codes 151 to 155, then 158 and 159.
            additionalQuaterlyDocument.Field_151 = this._ConvertToString(educationalInstitutions);
            int preschoolChildrenInstitutions = this._GetDocumnetCountUsingCodifuer("152"); //Дошкольные детские учреждения 
            additionalQuaterlyDocument.Field_152 = this._ConvertToString(preschoolChildrenInstitutions);
            int healthResortTreatment = this._GetDocumnetCountUsingCodifuer("153"); //Курортно-санаторное лечение детей
            additionalQuaterlyDocument.Field_153 = this._ConvertToString(healthResortTreatment);
            int schoolCanteens = this._GetDocumnetCountUsingCodifuer("154"); //Школьные и студенческие столовые
            additionalQuaterlyDocument.Field_154 = this._ConvertToString(schoolCanteens);
            int scientificActivity = this._GetDocumnetCountUsingCodifuer("155"); //Научная деятельность 
            additionalQuaterlyDocument.Field_155 = this._ConvertToString(scientificActivity);
            int orphScienceAcademy = this._GetDocumnetCountUsingCodifuer("158"); //АПНУ, ВНЗ IV уровня аккредитации, НАНУ
            additionalQuaterlyDocument.Field_158 = this._ConvertToString(orphScienceAcademy);
            int industryEducation = this._GetDocumnetCountUsingCodifuer("159");
            additionalQuaterlyDocument.Field_159 = this._ConvertToString(industryEducation);
            // Code 150 plus seven sub-code counts, stored in Field_150.
            int educationAndScience = this._GetDocumnetCountUsingCodifuer("150") + educationalInstitutions + preschoolChildrenInstitutions + healthResortTreatment + schoolCanteens +
                                           scientificActivity + orphScienceAcademy + industryEducation; //Обрazование и наука
            additionalQuaterlyDocument.Field_150 = this._ConvertToString(educationAndScience);
            return educationAndScience;
        }

        //17 Информационная политика и СМИ
        private int _GetInformationPolicyMedia(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Информационная политика и СМИ 
            int publicInformation = this._GetDocumnetCountUsingCodifuer("161"); //Информирование населения
            // Sub-codes 161 to 166, then 168 and 169.
            additionalQuaterlyDocument.Field_161 = this._ConvertToString(publicInformation);
            int media = this._GetDocumnetCountUsingCodifuer("162"); //СМИ
            additionalQuaterlyDocument.Field_162 = this._ConvertToString(media);
            int informationPolitics = this._GetDocumnetCountUsingCodifuer("163"); //Информационная политика 
            additionalQuaterlyDocument.Field_163 = this._ConvertToString(informationPolitics);
            int museumsAndArchival = this._GetDocumnetCountUsingCodifuer("164"); //Музеи и архивное дело 
            additionalQuaterlyDocument.Field_164 = this._ConvertToString(museumsAndArchival);
            int usingIndividualInformation = this._GetDocumnetCountUsingCodifuer("165"); //Использование конкретной информации
            additionalQuaterlyDocument.Field_165 = this._ConvertToString(usingIndividualInformation);
            int publicationAndHandouts = this._GetDocumnetCountUsingCodifuer("166"); //Издание книжек, материалы по истории
            additionalQuaterlyDocument.Field_166 = this._ConvertToString(publicationAndHandouts);
            int industryActionsCivilUnions = this._GetDocumnetCountUsingCodifuer("168"); //Деятельность гражданских объединений, религии и межконфессиональные отношения
            additionalQuaterlyDocument.Field_168 = this._ConvertToString(industryActionsCivilUnions);

            int industryMedia = this._GetDocumnetCountUsingCodifuer("169");
            additionalQuaterlyDocument.Field_169 = this._ConvertToString(industryMedia);

            // Code 160 plus eight sub-code counts, stored in Field_160.
            int informationPolicyMedia = this._GetDocumnetCountUsingCodifuer("160") + publicInformation + media + informationPolitics + museumsAndArchival +
                                         usingIndividualInformation + publicationAndHandouts + industryActionsCivilUnions + industryMedia; //Информационная политика и СМИ
            additionalQuaterlyDocument.Field_160 = this._ConvertToString(informationPolicyMedia);
            return informationPolicyMedia;
        }

        //18 Деятельность гражданских объединений, религии и межконфессиональные отношения 
        private int _GetActivitiesOfCivicAssociationsReligionAndInterfaithRelations(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Деятельность гражданских объединений, религии и межконфессиональные отношения 
            int cultAndIslamicRellations = this._GetDocumnetCountUsingCodifuer("171"); //Культы, ислам, проведение религиозных обрядов 
            // Nine sub-codes, 171 to 179, each stored in its own Field_17x.
            additionalQuaterlyDocument.Field_171 = this._ConvertToString(cultAndIslamicRellations);
            int burialRelations = this._GetDocumnetCountUsingCodifuer("172"); //Погребение и сохранность кладбищ
            additionalQuaterlyDocument.Field_172 = this._ConvertToString(burialRelations);
            int forcedTransfersToMorgue = this._GetDocumnetCountUsingCodifuer("173"); //Перенос в морг принудительный 
            additionalQuaterlyDocument.Field_173 = this._ConvertToString(forcedTransfersToMorgue);
            int churchBuildings = this._GetDocumnetCountUsingCodifuer("174"); //Церковные здания, собрания
            additionalQuaterlyDocument.Field_174 = this._ConvertToString(churchBuildings);
            int tssAQG = this._GetDocumnetCountUsingCodifuer("175"); //Активность ТСС АНГ 
            additionalQuaterlyDocument.Field_175 = this._ConvertToString(tssAQG);
            int cooperationDeath = this._GetDocumnetCountUsingCodifuer("176"); //Сотрудничество с сепаратистами и содействие их смертью
            additionalQuaterlyDocument.Field_176 = this._ConvertToString(cooperationDeath);
            int industryСollectiveAgreement = this._GetDocumnetCountUsingCodifuer("177"); //Деятельность коллективных договоров
            additionalQuaterlyDocument.Field_177 = this._ConvertToString(industryСollectiveAgreement);
            int industrySpouses = this._GetDocumnetCountUsingCodifuer("178"); //Деятельность профсоюзов   
            additionalQuaterlyDocument.Field_178 = this._ConvertToString(industrySpouses);
            int industryCitizensAuthorities = this._GetDocumnetCountUsingCodifuer("179"); //Взаимоотношение между гражданами и органами власти 
            additionalQuaterlyDocument.Field_179 = this._ConvertToString(industryCitizensAuthorities);
            // Code 170 plus nine sub-code counts, stored in Field_170 and returned for the civic
            // associations cell.
            int hisionAndSpeech = this._GetDocumnetCountUsingCodifuer("170") + cultAndIslamicRellations + burialRelations + 
                                  forcedTransfersToMorgue + churchBuildings + tssAQG + cooperationDeath + industryСollectiveAgreement + 
                                  industrySpouses + industryCitizensAuthorities; //Деятельность гражданских объединений, религии и межконфессиональные отношения 
            additionalQuaterlyDocument.Field_170 = this._ConvertToString(hisionAndSpeech);
            return hisionAndSpeech;
        }

        //19 Будівництво та Транспорт;
        private int _GetActivitiesOfASUAndUWandCMU(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Деятельность АР Крым, УМВ и ЦМ
            int industrialAndCivilEngineering = this._GetDocumnetCountUsingCodifuer("181"); //Промышленное и гражданское строительство
            // Nine sub-codes, 181 to 189; the sum below lists them in a different order, which
            // does not change the result.
            additionalQuaterlyDocument.Field_181 = this._ConvertToString(industrialAndCivilEngineering);
            int transportAndCommunications = this._GetDocumnetCountUsingCodifuer("182"); //Транспорт и связь 
            additionalQuaterlyDocument.Field_182 = this._ConvertToString(transportAndCommunications);
            int industryAndPollution = this._GetDocumnetCountUsingCodifuer("183"); //Промышленность и загрязнение окружающей среды 
            additionalQuaterlyDocument.Field_183 = this._ConvertToString(industryAndPollution);
            int healthcareSystem = this._GetDocumnetCountUsingCodifuer("184"); //Система охраны здоровья
            additionalQuaterlyDocument.Field_184 = this._ConvertToString(healthcareSystem);
            int educationAndScience = this._GetDocumnetCountUsingCodifuer("185"); //Образование и наука
            additionalQuaterlyDocument.Field_185 = this._ConvertToString(educationAndScience);
            int municipalPropertyManagement = this._GetDocumnetCountUsingCodifuer("186"); //Управление коммунальной собственностью 
            additionalQuaterlyDocument.Field_186 = this._ConvertToString(municipalPropertyManagement);
            int relationsWithCitizens = this._GetDocumnetCountUsingCodifuer("187"); //Взаимоотношения с гражданами 
            additionalQuaterlyDocument.Field_187 = this._ConvertToString(relationsWithCitizens);
            int industryCulturallyEducational = this._GetDocumnetCountUsingCodifuer("188"); //Культурно-просветительская деятельность
            additionalQuaterlyDocument.Field_188 = this._ConvertToString(industryCulturallyEducational);
            int industyCorruption = this._GetDocumnetCountUsingCodifuer("189"); //Коррупция
            additionalQuaterlyDocument.Field_189 = this._ConvertToString(industyCorruption);
            // Code 180 plus nine sub-code counts, stored in Field_180.
            int activitiesOfASUAndUWandCMU = this._GetDocumnetCountUsingCodifuer("180") + industrialAndCivilEngineering + transportAndCommunications + industryAndPollution +
                                             educationAndScience + healthcareSystem + municipalPropertyManagement + relationsWithCitizens +
                                             industryCulturallyEducational + industyCorruption; //Деятельность АР Крым, УМВ и ЦМ
            additionalQuaterlyDocument.Field_180 = this._ConvertToString(activitiesOfASUAndUWandCMU);
            return activitiesOfASUAndUWandCMU;
        }

        //20 Деятельность центральных органов исполнительной власти 
        private int _GetActivitiesOfCentralBodiesOfExecutivePower(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Деятельность центральных органов исполнительной власти 
            int publicIssues = this._GetDocumnetCountUsingCodifuer("191"); 
            // Only four sub-codes are queried: 191, 192, 198 and 199.
            additionalQuaterlyDocument.Field_191 = this._ConvertToString(publicIssues);
            int industrialPolicy = this._GetDocumnetCountUsingCodifuer("192"); 
            additionalQuaterlyDocument.Field_192 = this._ConvertToString(industrialPolicy);
            int personal = this._GetDocumnetCountUsingCodifuer("198");
            additionalQuaterlyDocument.Field_198 = this._ConvertToString(personal);
            int industryCVBOVP = this._GetDocumnetCountUsingCodifuer("199");
            additionalQuaterlyDocument.Field_199 = this._ConvertToString(industryCVBOVP);
            // Code 190 plus four sub-code counts, for example 0 + 1 + 0 + 2 + 0 = 3, stored in
            // Field_190.
            int activitiesOfCentralBodiesOfExecutivePower = this._GetDocumnetCountUsingCodifuer("190") + publicIssues + industrialPolicy + personal + industryCVBOVP; //Деятельность центральных органов исполнительной власти 
            additionalQuaterlyDocument.Field_190 = this._ConvertToString(activitiesOfCentralBodiesOfExecutivePower);
            return activitiesOfCentralBodiesOfExecutivePower;
        }

        //21 Деятельность местных органов исполнительной власти 
        private int _GetActivitiesOfLocalExecutiveBodies(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Деятельность местных органов исполнительной власти 
            int publicIssues = this._GetDocumnetCountUsingCodifuer("201");
            // Same layout as the 190 branch, shifted to codes 201, 202, 208 and 209.
            additionalQuaterlyDocument.Field_201 = this._ConvertToString(publicIssues); 
            int industrialPolicy = this._GetDocumnetCountUsingCodifuer("202"); 
            additionalQuaterlyDocument.Field_202 = this._ConvertToString(industrialPolicy);
            int personal = this._GetDocumnetCountUsingCodifuer("208");
            additionalQuaterlyDocument.Field_208 = this._ConvertToString(personal);
            int industryCVBOVP = this._GetDocumnetCountUsingCodifuer("209");
            additionalQuaterlyDocument.Field_209 = this._ConvertToString(industryCVBOVP);
            // Code 200 plus four sub-code counts, stored in Field_200.
            int activitiesOfLocalExecutiveBodies = this._GetDocumnetCountUsingCodifuer("200") + publicIssues + industrialPolicy + personal + industryCVBOVP; //Деятельность местных органов исполнительной власти 
            additionalQuaterlyDocument.Field_200 = this._ConvertToString(activitiesOfLocalExecutiveBodies);
            return activitiesOfLocalExecutiveBodies;
        }

        //22 Деятельность местных органов власти 
        private int _GetTheActivitiesOfLocalAuthorities(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Деятельность местных органов власти 
            int selfGovernance = this._GetDocumnetCountUsingCodifuer("211"); //Самоуправление
            // Sub-codes 211 to 216, then 218 and 219.
            additionalQuaterlyDocument.Field_211 = this._ConvertToString(selfGovernance);
            int industrialPolicy = this._GetDocumnetCountUsingCodifuer("212"); //Промышленная политика 
            additionalQuaterlyDocument.Field_212 = this._ConvertToString(industrialPolicy);
            int secureHousing = this._GetDocumnetCountUsingCodifuer("213"); //Жилищное обеспечение 
            additionalQuaterlyDocument.Field_213 = this._ConvertToString(secureHousing);
            int electionsReferendums = this._GetDocumnetCountUsingCodifuer("214"); //Выборы и референдумы
            additionalQuaterlyDocument.Field_214 = this._ConvertToString(electionsReferendums);
            int personsDeprivedOfLiberty = this._GetDocumnetCountUsingCodifuer("215"); //Лица, лишённые свободы
            additionalQuaterlyDocument.Field_215 = this._ConvertToString(personsDeprivedOfLiberty);
            int uNPWDAndStateGovernmental = this._GetDocumnetCountUsingCodifuer("216"); //Деятельность и решения ООВ и ГОВ 
            additionalQuaterlyDocument.Field_216 = this._ConvertToString(uNPWDAndStateGovernmental);
            int individualActions = this._GetDocumnetCountUsingCodifuer("218"); //Конкретные деяния
            additionalQuaterlyDocument.Field_218 = this._ConvertToString(individualActions);
            int industryAA = this._GetDocumnetCountUsingCodifuer("219");
            additionalQuaterlyDocument.Field_219 = this._ConvertToString(industryAA);
            // Code 210 plus eight sub-code counts, stored in Field_210.
            int activitiesOfLocalAuthorities = this._GetDocumnetCountUsingCodifuer("210") + selfGovernance + industrialPolicy  + 
                                                 secureHousing + electionsReferendums + personsDeprivedOfLiberty + uNPWDAndStateGovernmental + 
                                                 individualActions + industryAA; //Деятельность местных органов власти 
            additionalQuaterlyDocument.Field_210 = this._ConvertToString(activitiesOfLocalAuthorities);
            return activitiesOfLocalAuthorities;
        }

        //23 Оборона, суверенитет, межгосударственные и международные отношения  
        private int _GetDefenseSovereigntyInterstateAndInternationalRelations(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Оборона, суверенитет, межгосударственные и международные отношения  
            int defense = this._GetDocumnetCountUsingCodifuer("221"); //Оборона
            // Sub-codes 221 to 226, then 228 and 229.
            additionalQuaterlyDocument.Field_221 = this._ConvertToString(defense);
            int sovereignty = this._GetDocumnetCountUsingCodifuer("222"); //Суверенитет 
            additionalQuaterlyDocument.Field_222 = this._ConvertToString(sovereignty);
            int interstateRelations = this._GetDocumnetCountUsingCodifuer("223"); //Межгосударственные и международные отношения 
            additionalQuaterlyDocument.Field_223 = this._ConvertToString(interstateRelations);
            int territorialIntegrity = this._GetDocumnetCountUsingCodifuer("224"); //Территориальная целостность
            additionalQuaterlyDocument.Field_224 = this._ConvertToString(territorialIntegrity);
            int restrictionOfRightsFtoR = this._GetDocumnetCountUsingCodifuer("225"); //Раздел: Ограничение прав и выезд из РФ 
            additionalQuaterlyDocument.Field_225 = this._ConvertToString(restrictionOfRightsFtoR);
            int appealOnBoundless = this._GetDocumnetCountUsingCodifuer("226"); //Раскол в парламенте - попытка объявить референдумы- объединения с РФ 
            additionalQuaterlyDocument.Field_226 = this._ConvertToString(appealOnBoundless);
            int industryDefence = this._GetDocumnetCountUsingCodifuer("228"); //Производство изделий военного назначения , обучение по специальности военного назначения
            additionalQuaterlyDocument.Field_228 = this._ConvertToString(industryDefence);
            int industryAmnesty = this._GetDocumnetCountUsingCodifuer("229");
            additionalQuaterlyDocument.Field_229 = this._ConvertToString(industryAmnesty);
            // Code 220 plus eight sub-code counts, stored in Field_220.
            int defenseSovereigntyInterstateAndInternationalRelations = this._GetDocumnetCountUsingCodifuer("220") + defense + sovereignty + interstateRelations + territorialIntegrity +
                                                                        restrictionOfRightsFtoR + appealOnBoundless + industryDefence + industryAmnesty; //Оборона, суверенитет, межгосударственные и международные отношения  
            additionalQuaterlyDocument.Field_220 = this._ConvertToString(defenseSovereigntyInterstateAndInternationalRelations);
            return defenseSovereigntyInterstateAndInternationalRelations;
        }

        //24 Национально-территориальное устройство  
        private int _GetNationBuildingTheAdministrativeTerritorial(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Национально-территориальное устройство  
            int languagePolicy = this._GetDocumnetCountUsingCodifuer("231"); //Языковая политика 
            // Sub-codes 231 to 239, plus 239.1 stored in Field_239_1.
            additionalQuaterlyDocument.Field_231 = this._ConvertToString(languagePolicy);
            int questioned = this._GetDocumnetCountUsingCodifuer("232"); //Репрессированные 
            additionalQuaterlyDocument.Field_232 = this._ConvertToString(questioned);
            int culture = this._GetDocumnetCountUsingCodifuer("233"); //Культура и наследие 
            additionalQuaterlyDocument.Field_233 = this._ConvertToString(culture);
            int civilRights = this._GetDocumnetCountUsingCodifuer("234"); //Гражданские права
            additionalQuaterlyDocument.Field_234 = this._ConvertToString(civilRights);
            int interfaithRelations = this._GetDocumnetCountUsingCodifuer("235"); //Межконфессиональные отношения 
            additionalQuaterlyDocument.Field_235 = this._ConvertToString(interfaithRelations);
            int questionsBorderBetweenTT = this._GetDocumnetCountUsingCodifuer("236"); //Вопросы границ между т.т. 
            additionalQuaterlyDocument.Field_236 = this._ConvertToString(questionsBorderBetweenTT);
            int reestablishmentOfRepressed = this._GetDocumnetCountUsingCodifuer("237"); //Восстановление репрессированных
            additionalQuaterlyDocument.Field_237 = this._ConvertToString(reestablishmentOfRepressed);
            int industrySovietMethodology = this._GetDocumnetCountUsingCodifuer("238"); //Устройство советской методологии
            additionalQuaterlyDocument.Field_238 = this._ConvertToString(industrySovietMethodology);
            int industry = this._GetDocumnetCountUsingCodifuer("239");
            additionalQuaterlyDocument.Field_239 = this._ConvertToString(industry);
            int industryRussianLanguage = this._GetDocumnetCountUsingCodifuer("239.1");
            additionalQuaterlyDocument.Field_239_1 = this._ConvertToString(industryRussianLanguage);
            // Code 230 plus ten sub-code counts. The 239 and 239.1 counts are both added, in the
            // reverse order of their queries.
            int nationBuildingTheAdministrativeTerritorial = this._GetDocumnetCountUsingCodifuer("230") + languagePolicy + questioned + culture +
                                                             civilRights + interfaithRelations + questionsBorderBetweenTT + reestablishmentOfRepressed +
                                                             industrySovietMethodology + industryRussianLanguage + industry; //Национально-территориальное устройство  
            additionalQuaterlyDocument.Field_230 = this._ConvertToString(nationBuildingTheAdministrativeTerritorial);
            return nationBuildingTheAdministrativeTerritorial;
        }

        // 25 Коррупция
        private int _GetCorruption(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Коррупция 
            int corruptionOffenses = this._GetDocumnetCountUsingCodifuer("241"); //Коррупционные правонарушения 
            // Three sub-codes, 241 to 243.
            additionalQuaterlyDocument.Field_241 = this._ConvertToString(corruptionOffenses);
            int economics = this._GetDocumnetCountUsingCodifuer("242"); //Экономика 
            additionalQuaterlyDocument.Field_242 = this._ConvertToString(economics);
            int state = this._GetDocumnetCountUsingCodifuer("243"); //Государство 
            additionalQuaterlyDocument.Field_243 = this._ConvertToString(state);
            // Code 240 plus three sub-code counts, stored in Field_240.
            int corruption = this._GetDocumnetCountUsingCodifuer("240") + corruptionOffenses + economics + state; //Коррупция
            additionalQuaterlyDocument.Field_240 = this._ConvertToString(corruption);
            return corruption;
        }

        //26 Другие
        private int _GetOtherCodificator(AdditionalQuaterlyDocument additionalQuaterlyDocument)
        {
            // Другие 
            int notOpredelenna = this._GetDocumnetCountUsingCodifuer("251");
            // Three sub-codes, 251 to 253, none with an inline label.
            additionalQuaterlyDocument.Field_251 = this._ConvertToString(notOpredelenna);
            int other = this._GetDocumnetCountUsingCodifuer("252");
            additionalQuaterlyDocument.Field_252 = this._ConvertToString(other);
            int notIndetified = this._GetDocumnetCountUsingCodifuer("253");
            additionalQuaterlyDocument.Field_253 = this._ConvertToString(notIndetified);
            // Code 250 plus three sub-code counts, stored in Field_250; this is the last branch
            // total returned to _FillData.
            int otherIndustrialCodifier = this._GetDocumnetCountUsingCodifuer("250") + notOpredelenna + other + notIndetified;
            additionalQuaterlyDocument.Field_250 = this._ConvertToString(otherIndustrialCodifier);
            return otherIndustrialCodifier;
        }



        #endregion




        /// <summary>
        /// OID-based counterpart of the codifier count: it compares the request's
        /// CitizenRequestCodifiers property directly with a codifier object OID, with no lookup by
        /// code text.
        /// </summary>
        private int _GetDocumnetCountUsingCodifuerOID(OID codifuerOID)
        {
            return _QuarterlyReportHelper.GetDocumnetCount(edms.PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers,codifuerOID);        
        }

        /// <summary>
        /// Counts requests by codifier code text. The first tag is the request's codifier link and
        /// the second is the codifier entry's Codifier value, and the code is wrapped in a
        /// one-element string array for the helper. Every Step_1 and Step_2 figure is one such
        /// call, so the 120 branch alone costs sixteen helper queries.
        /// </summary>
        private int _GetDocumnetCountUsingCodifuer(string codifuer)
        {
            return _QuarterlyReportHelper.GetDocumnetCountWidthSubRestriction(edms.PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers, edms.PropertyTags.CitizensRequests_ViewDictionary_Codifier.Codifier, new string[] { codifuer });

        }

        /// <summary>
        /// Turns every count and total into a display string; the parameter name is reused for all
        /// values, not only mail counts.
        /// </summary>
        private string _ConvertToString(int receivedMail)
        {
            // Zero is shown as a dash rather than "0", so a section whose parts are all zero shows
            // "-" in every cell, its total included.
            if (receivedMail == 0)
            {
                return "-";
            }
            // Any other value uses int.ToString with the default format, for example 1234 becomes
            // "1234" with no group separators.
            return receivedMail.ToString();
        }

        #endregion
    }
}
