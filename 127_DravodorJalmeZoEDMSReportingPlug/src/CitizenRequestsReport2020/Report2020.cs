/*
 * Builds a citizen-requests report for a date range by loading request documents from the
 * department's citizen-requests folder and counting them into a fixed set of report rows. Build
 * first maps each request-form codifier to the rows that use it. It then resolves the folder
 * through the EDMS department module and queries child documents filtered by both dates. Documents
 * are loaded in blocks, and each one is counted into every row its trimmed codifier maps to, with
 * a detailed log written along the way. Cancellation is polled between stages and ends the build
 * early, leaving Rows unset and BuildFinished false.
 */
using System;
using DS;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using EDMSI = Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using FCR = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests;

using FTL = Dravodor.TemplateLibrary;
using FLF = Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenReqBlocks.Codifiers;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizenRequestsReport2020
{
    /// <summary>
    /// Holds the inputs of one report build and, after Build completes, its rows and any documents
    /// that lacked a request-form codifier; every property is set only here, in the constructor or
    /// in Build.
    /// </summary>
    internal class Report2020
    {
        /// <summary>
        /// Number of document IDs passed to each LoadDocuments call, so documents are read in
        /// blocks instead of one call for the whole result.
        /// </summary>
        private const int _BLOCK_COUNT = 50;

        /// <summary>
        /// Source of the ExternalModuleManager, used to reach the EDMS department module, and of
        /// the ObjectDataManager, used for the folder query and document loading.
        /// </summary>
        public Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession Session { get; private set; }
        /// <summary>
        /// Passed to DocumentRestrictions.GetTableRestrictionStartDate to build the lower date
        /// restriction of the folder query.
        /// </summary>
        public DateTime ReportDateStart { get; private set; }

        /// <summary>
        /// Passed to DocumentRestrictions.GetTableRestrictionEndDate to build the upper date
        /// restriction; both bounds are also written to the log.
        /// </summary>
        public DateTime ReportDateEnd { get; private set; }

        public Report2020(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session, DateTime reportDateStart, DateTime reportDateEnd, string logFileName)
        {
            this.Session = session;
            this.ReportDateStart = reportDateStart;
            this.ReportDateEnd = reportDateEnd;

            this.LogFileName = logFileName;
        }


        /// <summary>
        /// Each Build call opens a LogFile on this name inside a using block, so the log is
        /// disposed even when Build returns early or throws.
        /// </summary>
        public string LogFileName { get; private set; }

        /// <summary>
        /// Set to true only when at least one loaded document has a null or empty request-form
        /// codifier; documents whose codifier maps to no row do not set it.
        /// </summary>
        public bool HasProblems { get; private set; }

        /// <summary>
        /// Set as the very last step of Build, so it stays false after cancellation or an exception
        /// and a caller can use it to tell whether Rows is complete.
        /// </summary>
        public bool BuildFinished { get; private set; }

        /// <summary>
        /// Null until a build reaches the end of the counting stage; then it holds the same array
        /// that was counted into, after BuildRow was called on each row.
        /// </summary>
        public ReportRow[] Rows { get; private set; }

        /// <summary>
        /// Stays null when no document lacked a request-form codifier, so callers should check
        /// HasProblems before reading it.
        /// </summary>
        public DS.OID[] ProblemDocumentsIDs { get; private set; }

        /// <summary>
        /// Every cancellation check returns without setting Rows, HasProblems or BuildFinished,
        /// while the log keeps whatever was already written. A fresh row array is created on each
        /// call, so a later call starts its counts from zero.
        /// </summary>
        public void Build(ICancelReportBuild cancelReportBuild)
        {
            using (LogFile log = new LogFile(this.LogFileName))
            {
                // Reverse index from a request-form codifier to every row that counts it. A
                // codifier can feed several rows, so each key maps to a list.
                Dictionary<string, List<ReportRow>> reportRowsCodifiers = new Dictionary<string, List<ReportRow>>();
                // Fixed report layout: a caption, an integer passed through to ReportRow, and the
                // request-form codifiers each row collects. "1.4-2" appears in two rows, so a
                // document with that codifier is counted in both the fourth and the fifth row.
                ReportRow[] reportRows = new ReportRow[]
                {
                     new ReportRow("Від громадян поштою", 9, new string[] {"1.1"}),
                     new ReportRow("Від громадян на особистому прийомі", 10, new string[] {"1.2"}),
                     new ReportRow("Через уповноважену особу", 11, new string[] {"1.3"}),
                     new ReportRow("Через органи влади", 12, new string[] {"1.4-1", "1.4-2", "1.4-3", "1.6"}),
                     new ReportRow("З них від КМУ", 13, new string[] {"1.4-2"}),
                     new ReportRow("Через засоби маосовї інформації", 14, new string[] {"1.5"}),
                     new ReportRow("Від інших органів, установ, організацій", 15, new string[] {"1.4-6"}),
                     new ReportRow("Урядова гаряча лінія", 16, new string[] {"1.4-4"})
                };

                // Fills the reverse index. With the table above, key "1.4-2" ends up with a
                // two-element list, while keys such as "1.1" get a single row.
                foreach (var reportRow in reportRows)
                {
                    // RequestFormCodifiers is read as key/value pairs, and only the key is used
                    // for lookup.
                    foreach (var codifier in reportRow.RequestFormCodifiers)
                    {
                        List<ReportRow> rowList;
                        // Creates the list the first time a codifier is seen. Later rows sharing
                        // that codifier append to the same list, in table order.
                        if (!reportRowsCodifiers.TryGetValue(codifier.Key, out rowList))
                        {
                            rowList = new List<ReportRow>();
                            reportRowsCodifiers[codifier.Key] = rowList;
                        }
                        rowList.Add(reportRow);
                    }
                }

                // The braces limit the department module's scope to this lookup; only the folder
                // ID is kept afterwards.
                DS.OID citizenRequestsFolderId;
                {
                    // Initial value before the module is read; the try below either replaces it or
                    // throws, so it is never used in a query.
                    citizenRequestsFolderId = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
                    // The module interface is disposed when the using block ends, which happens
                    // before the document query starts.
                    using (var departmentMod = (EDMSI.IDepartment)this.Session.ExternalModuleManager
                        .GetExternalModuleInterface("EDMS", typeof(EDMSI.IDepartment).ToString()))
                    {
                        try
                        {
                            // Reading CitizenRequestsFolder throws KeyNotFoundException when the
                            // department has no such folder configured.
                            citizenRequestsFolderId = departmentMod.CitizenRequestsFolder;
                        }
                        catch (KeyNotFoundException ex)
                        {
                            // Rethrows with the department's name in a resource message and keeps
                            // the original exception as the inner one. The build stops here with
                            // nothing counted.
                            throw new ApplicationException(string.Format(Resource.CitizenRequestsFolderNotFoundInDepartment, departmentMod.Name), ex);
                        }
                    }
                }

                var objectDataManager = this.Session.ObjectDataManager;

                // Both restrictions are built from the report bounds; whether each bound is
                // inclusive depends on DocumentRestrictions.
                Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper tableRestrictionStartDate =
                    DocumentRestrictions.GetTableRestrictionStartDate(this.ReportDateStart);
                Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper tableRestrictionEndDate =
                    DocumentRestrictions.GetTableRestrictionEndDate(this.ReportDateEnd);

                // Combines the start and end restrictions with resAND, so a document must satisfy
                // both date conditions to be returned.
                Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper tableRestrictionHelper =
                    new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(
                    DS.resAND.ConstVal, new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.IRestrictionHelper[] 
                    { 
                        tableRestrictionStartDate,
                        tableRestrictionEndDate
                    });

                // First cancellation point, before the folder query is sent.
                if (cancelReportBuild.CancellationRequested)
                {
                    return;
                }
                 
                // Asks only for the Documents children of the citizen-requests folder, filtered by
                // the combined date restriction. The result is used as an ID array and may be
                // null.
                var requestDocumentsIds = objectDataManager.GetChildren(
                    new DS.OID[] { citizenRequestsFolderId },
                    new DS.TPropertyTag[] { ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag },
                    tableRestrictionHelper);

                if (cancelReportBuild.CancellationRequested)
                {
                    return;
                }

                // Capacity falls back to zero when the children query returns null; the null
                // check below then skips loading.
                List<CitizenReqBlocks.RequestDocument> documents = new List<CitizenReqBlocks.RequestDocument>(requestDocumentsIds == null ? 0 : requestDocumentsIds.Length);
                // The period header is written even when the query returns nothing, so an empty
                // report still leaves a log.
                log.Log("Звіт за період: {0} - {1}", this.ReportDateStart, this.ReportDateEnd);

                if (requestDocumentsIds != null)
                {
                    log.Log("Документів: {0}", requestDocumentsIds.Length);
                    // One codifier cache is shared by all LoadDocuments calls in this build, so
                    // codifiers already read for one block are not fetched again for later blocks.
                    CitizenReqBlocks.Codifiers.CodifiersCache codifierCache = new CitizenReqBlocks.Codifiers.CodifiersCache(objectDataManager);

                    // Collects IDs until a full block is ready; it is reused through Clear instead
                    // of being reallocated for each block.
                    List<DS.OID> currentBlock2 = new List<DS.OID>(_BLOCK_COUNT);
                    int progressCounter = 0;
                    for (int i = 0; i < requestDocumentsIds.Length; ++i)
                    {
                        currentBlock2.Add(requestDocumentsIds[i]);
                        // Example: 120 IDs load as blocks of 50 and 50 inside the loop, and the
                        // last 20 load in the remainder step after it.
                        if (currentBlock2.Count == _BLOCK_COUNT)
                        {
                            // Cancellation is polled only before each block load, not for every
                            // ID, so a block already started always finishes.
                            if (cancelReportBuild.CancellationRequested)
                            {
                                return;
                            }

                            var opers = CitizenReqBlocks.RequestDocument.LoadDocuments(objectDataManager,
                                codifierCache,
                                currentBlock2.ToArray());
                            documents.AddRange(opers);

                            // Progress advances by the number of documents actually returned, not
                            // by the block size, and is reported against the total ID count.
                            progressCounter += opers.Length;
                            cancelReportBuild.ReportProgress(progressCounter, requestDocumentsIds.Length);

                            // Clearing after the load starts the next block empty. Without it, the
                            // count would never equal _BLOCK_COUNT again and only the first block
                            // would load in the loop.
                            currentBlock2.Clear();
                        }
                    }

                    // Loads the final partial block. It is skipped when the ID count is an exact
                    // multiple of _BLOCK_COUNT, including zero.
                    if (currentBlock2.Count > 0)
                    {
                        if (cancelReportBuild.CancellationRequested)
                        {
                            return;
                        }

                        var opers = CitizenReqBlocks.RequestDocument.LoadDocuments(objectDataManager,
                            codifierCache,
                            currentBlock2.ToArray());
                        documents.AddRange(opers);

                        progressCounter += opers.Length;
                        cancelReportBuild.ReportProgress(progressCounter, requestDocumentsIds.Length);
                    }
                }

                if (cancelReportBuild.CancellationRequested)
                {
                    return;
                }


                // Capacity assumes every document could be a problem; only IDs of documents with
                // no request-form codifier are added here.
                List<DS.OID> problems = new List<DS.OID>(documents.Count);
                // Text lines for documents whose codifier matches no row; they are collected here
                // and written in one section after all documents are processed.
                List<string> problemLines = new List<string>();
                foreach (var document in documents)
                {
                    if (cancelReportBuild.CancellationRequested)
                    {
                        return;
                    }

                    // A null or empty codifier is recorded by document ID only and never counted
                    // in any row.
                    string requestFormCodifier = document.RequestFormCodifier;
                    if (string.IsNullOrEmpty(requestFormCodifier))
                    {
                        problems.Add(document.ID);
                    }
                    else
                    {
                        // Surrounding whitespace is trimmed before lookup, so " 1.1 " still
                        // matches row "1.1". The lookup itself uses the dictionary's default
                        // case-sensitive string comparison.
                        requestFormCodifier = requestFormCodifier.Trim();
                        string logMessagePartial = string.Format("{0}  {1} - форма звернення: {2}",
                            document.ID.ToStringRepresentation(), document.ToString(), requestFormCodifier);

                        List<ReportRow> rows;
                        // An unknown codifier marks the document as not included in the report. It
                        // goes only into problemLines, not into ProblemDocumentsIDs.
                        if (!reportRowsCodifiers.TryGetValue(requestFormCodifier, out rows))
                        {
                            logMessagePartial = "(НЕ входить у звіт) " + logMessagePartial;
                            problemLines.Add(logMessagePartial);
                        }
                        else
                        {
                            // Two blank lines separate each counted document's log entry from the
                            // previous one.
                            log.Log(string.Empty);
                            log.Log(string.Empty);
                            log.Log(logMessagePartial);

                            // One builder gathers the labels for all rows of this document. For a
                            // "1.4-2" document, the labels appear twice, once for each of its two
                            // rows.
                            StringBuilder stringBuilder = new StringBuilder();

                            // Every check below is applied to each mapped row separately, so a
                            // document counted in two rows raises the same counters in both.
                            foreach (var row in rows)
                            {
                                // The checks are independent ifs, not else-ifs, so one document
                                // can raise several topic counters when it carries codifiers from
                                // more than one list.
                                if (document.IsCodifiersCategoryPersonContainsAny("7.1", "7.3", "7.4", "7.17","7.16", "7.18"))
                                {
                                    ++row.HeroesAndInvalidsWW2;
                                    stringBuilder.Append("Від героїв, інвалідів ВВВ; ");
                                }
                                if(document.IsZmistCodifiersContainsAny("190", "191", "192", "193"))
                                {
                                    ++row.ActivitiesOfAssociationsOfCitizensReligionAndConfessionalRelationsCount;
                                    stringBuilder.Append("Діяльність об'єднань громадян, релігія та конфесійні відносини ;");
                                }
                                if (document.IsZmistCodifiersContainsAny("210", "211", "212", "213", "214", "215", "216", "217"))
                                {
                                    ++row.ActivitiesOfCentralExecutiveOrgansCount;
                                    stringBuilder.Append("Діяльність центральних органів виконавчої влади; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("220", "221", "222", "223", "224",
                                    "225", "226", "227"))
                                {
                                    ++row.ActivitiesOfLocalExecutiveOrgansCount;
                                    stringBuilder.Append("Діяльність місцевих органів виконавчої влади; ");
                                }    
                                if (document.IsZmistCodifiersContainsAny("230", "231", "232"))
                                {
                                    ++row.ActivitiesOfLocalSelfGovernmentOrgansCount;
                                    stringBuilder.Append("Діяльність органів місцевого самоврядування; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("200"))
                                {
                                    ++row.ActivitiesOfTheVRUThePresidentAndCMUCount;
                                    stringBuilder.Append("Діяльність ВРУ, Президента України та КМУ; ");
                                }
                                if(document.IsZmistCodifiersContainsAny("020", "021", "022", "023", "024", "025", "026"))
                                {
                                    ++row.AgrarianPolicyAndLandRelationsCount;
                                    stringBuilder.Append("Аграрна політика і земельні відносини; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("160", "163", "164", "165", "166"))
                                {
                                    ++row.CultureAndCulturalHeritageTourismCount;
                                    stringBuilder.Append("Культура та культурна спадщина, туризм; ");
                                }
                                if(document.IsZmistCodifiersContainsAny("250"))
                                {
                                    ++row.DefensivenessAndSovereigntyInterstateAndInterethnicRelationsCount;
                                    stringBuilder.Append("Обороноздатність та суверенітет. Міждержавні та міжнаціональні відносини; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("120", "121", "122", "123", "124",
                                    "125", "126", "127", "128", "129"))
                                {
                                    ++row.EcologyAndNaturalResourcesCount;
                                    stringBuilder.Append("Екологія та природні ресурси; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("040", "041", "042", "043", "044", "045", "046", "047", "048"))
                                {
                                    ++row.EconomicPricingInvestmentCount;
                                    stringBuilder.Append("Економічна, цінова, інвестиційна, зовнішньоекономічна, регіональна політика та будівництво, підприємництво; ");
                                }
                                if(document.IsZmistCodifiersContainsAny("170", "171", "172", "173", "174", "176"))
                                {
                                    ++row.EducationScientificScientificAndTechnicalInnovativeActivityCount;
                                    stringBuilder.Append("Освіта, наукова, науково-технічна, інноваційна діяльність, інтелектуальна власність; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("130", "131", "132", "133", "134",
                                    "135", "136", "137", "139", "139.1", "139.2", "139.3", "139.4"))
                                {
                                    ++row.EnsureTheObservanceOfTheRuleOfLawAndTheProtectionCount;
                                    stringBuilder.Append("Забезпечення дотримання законності та охорони правопорядку, реалізація прав і свобод громадян; ");
                                }
                                if(document.IsZmistCodifiersContainsAny("140", "141", "142"))
                                {
                                    ++row.FamilyAndGenderPoliciesProtectingTheRightsOfChildrenCount;
                                    stringBuilder.Append("мейна та гендерна політика. Захист прав дітей; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("050", "051", "052", "053", "054",
                                    "055", "056", "057", "058"))
                                {
                                    ++row.FinancialTaxCustomsPolicyCount;
                                    stringBuilder.Append("Фінансова, подактова, митна політика; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("090", "091", "092", "093", "094",
                                    "095", "096", "097", "098", "280", "281", "282", "283", "284", "285"))
                                {
                                    ++row.HealthcareCount;
                                    stringBuilder.Append("Охорона здоров’я; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("110", "111", "112", "113", "114", "115"
                                   ))
                                {
                                    ++row.HousingPolicyCount;
                                    stringBuilder.Append("Житлова політика; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("010", "011", "012", "013", "014",
                                    "015"))
                                {
                                    ++row.IndustrialPolicyCount;
                                    stringBuilder.Append("Промислова політика; ");
                                }
                                if(document.IsZmistCodifiersContainsAny("180", "181", "182", "183", "184", "185"))
                                {
                                    ++row.InformationPolicyMediaActivityCount;
                                    stringBuilder.Append("Інформаційна політика, діяльність засобів масової інформації; ");
                                }


                                if(document.IsZmistCodifiersContainsAny("070", "071", "072", "073", "074", "075", "076"))
                                {
                                    ++row.LaborAndWagesCount;
                                    stringBuilder.Append("Праця і заробітна плата; ");
                                }
                                if(document.IsZmistCodifiersContainsAny("080"))
                                {
                                    ++row.LaborSafetyCount;
                                    stringBuilder.Append("Охорона праці та промислова безпека; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("100", "101", "102", "103", "104",
                                    "105", "106", "107", "108"))
                                {
                                    ++row.MunicipalEconomyCount;
                                    stringBuilder.Append("Комунальне господарство; ");
                                }
                                    

                                if (document.IsZmistCodifiersContainsAny("060", "061", "062", "063", "064", "065", "066", "067", "068"))
                                {
                                    ++row.SocialPolicySocialProtectionCount;
                                    stringBuilder.Append("Соціальна політика, соціальний захист населення; ");
                                }
                                if(document.IsZmistCodifiersContainsAny("260"))
                                {
                                    ++row.StateConstructionAdministrativeTerritorialStructureCount;
                                    stringBuilder.Append("Державне будівництво, адміністративно-територіальний устрій; ");
                                }
                                if(document.IsZmistCodifiersContainsAny("030", "031", "032", "033", "034", "035", "036", "037"))
                                {
                                    ++row.TransportAndCommunicationsCount;
                                    stringBuilder.Append("Транспорт і зв’язок; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("150", "151")) 
                                {
                                    ++row.YouthPhysicalCultureAndSportsCount;
                                    stringBuilder.Append("Молодь, фізична культура і спорт; ");
                                }
                                if (document.IsZmistCodifiersContainsAny("240"))
                                {
                                    ++row.FactoriesAndOthersCount;
                                    stringBuilder.Append("Діяльність підприємств та установ; ");
                                }

                               // Citizen count defaults to one person per document. Example: a
                               // collective request with CitizensCount 5 adds 5, a collective one
                               // with 0 adds 1, and an individual one adds 1 whatever
                               // CitizensCount holds.
                               int docCitizensCount = 1;
                               // CollectiveCount goes up for every collective document, even when
                               // no positive citizen count is given.
                               if (document.RequestCharacteristicID.IsEquals(FCR.CharacteristicType.Collective))
                               {
                                   ++row.CollectiveCount;
                                   stringBuilder.Append("Колективних ");

                                   if(document.CitizensCount > 0)
                                   {
                                       docCitizensCount = document.CitizensCount;
                                       stringBuilder.Append(string.Format("{0} ;", docCitizensCount));
                                   }
                               }
                               row.RequestCitizensCount += docCitizensCount;

                               // Counts a document as repeated only when its delivery description
                               // equals the Re value.
                               if (document.DeliveryDescriptionID.IsEquals(FCR.DeliveryDescription.Re))
                               {
                                   ++row.RepeatCount;
                                   stringBuilder.Append("Повторних; ");
                               }
                               DS.OID requestTypeId = document.RequestTypeID;
                               // A missing request type raises none of the three type counters.
                               // The else-if chain means at most one of them rises per row.
                               if (!document.RequestTypeID.IsEmptyOrUnspecified())
                               {
                                   if (requestTypeId.IsEquals(FCR.RequestType.Complaint))
                                   {
                                       ++row.Skargi;
                                       stringBuilder.Append("Скарга; ");
                                   }
                                   else if (requestTypeId.IsEquals(FCR.RequestType.Statement))
                                   {
                                       ++row.ZayaviKlopotannya;
                                       stringBuilder.Append("Заяви-клопотання; "); 
                                   }
                                   else if (requestTypeId.IsEquals(FCR.RequestType.Suggestion))
                                   {
                                       ++row.Proposals;
                                       stringBuilder.Append("Пропозиції; ");
                                   }
                               }
                               // Every matched document raises Count once per row. The log shows
                               // the row's running total after this increment, not the document's
                               // own number.
                               ++row.Count;
                               stringBuilder.Append(string.Format("Кількість звернень={0}; ", row.Count));

                               // Result codifiers are compared by exact string equality without
                               // trimming. Since each value differs, at most one of the eight
                               // result counters rises, and a result outside "9.1" to "9.8" raises
                               // none.
                               if (document.RequestResultCodifier == "9.1")
                               {
                                   ++row.PositiveSolved;
                                   stringBuilder.Append("Вирішено позитивно; ");
                               }
                               if (document.RequestResultCodifier == "9.2")
                               {
                                   ++row.RequestDenied;
                                   stringBuilder.Append("Відмовлено у задоволенні; ");
                               }
                               if (document.RequestResultCodifier == "9.3")
                               {
                                   ++row.InformingDone;
                                   stringBuilder.Append("Дано роз'яснення; ");
                               }
                               if (document.RequestResultCodifier == "9.4")
                               {
                                   ++row.Returned57Articles;
                                   stringBuilder.Append("повернуто авторові відповідно до статей 5 і 7; ");
                               }
                               if (document.RequestResultCodifier == "9.5")
                               {
                                   ++row.Forwarded7Article;
                                   stringBuilder.Append("пересилається за належністю відповідно до статті 7; ");
                               }
                               if (document.RequestResultCodifier == "9.6")
                               {
                                   ++row.DontNeedResolve;
                                   stringBuilder.Append("не підлягає розгляду; ");
                               }
                               if (document.RequestResultCodifier == "9.7")
                               {
                                   ++row.ResolvedButWithFailedTerm;
                                   stringBuilder.Append("Розглянуто, надано відповідь з порушенням термінів; ");
                               }
                               if (document.RequestResultCodifier == "9.8")
                               {
                                   ++row.ResolveInProgress;
                                   stringBuilder.Append("У стадії розгляду; ");
                               }

                               // Checked separately from the topic lists above, so a document with
                               // "270" among its content codifiers counts in Other as well as in
                               // any topic it also matches.
                               if(document.IsZmistCodifiersContainsAny("270"))
                               {
                                   ++row.Other;
                                   stringBuilder.Append("Колонка Інше; ");
                               }

                           }

                            // Writes all labels collected for this document across its rows as a
                            // single log line.
                            log.Log(stringBuilder.ToString());
                        }
                    }
                }

                // Unmatched-codifier documents are logged in their own section after all counted
                // entries, under a separating header.
                if (problemLines.Count > 0)
                {
                    log.Log(string.Empty);
                    log.Log(string.Empty);
                    log.Log("____________ НЕ увійшли до звіту ________________");
                    foreach (var problem in problemLines)
                    {
                        log.Log(problem);
                    }
                }

                // Rows are finalised only after every document has been counted, so BuildRow sees
                // the complete totals.
                foreach (var reportRow in reportRows)
                {
                    reportRow.BuildRow();
                }

                // Rows is assigned before the problem list is logged; from here on no cancellation
                // check remains.
                this.Rows = reportRows;

                // Problem documents are logged after a divider and a resource message, one ID per
                // line, and exposed through ProblemDocumentsIDs.
                if (problems.Count > 0)
                {
                    log.Log("_______________________________________________");
                    log.Log(Resource.CantDetectTerritorialDistrict);
                    foreach (var problem in problems)
                    {
                        log.Log(problem.ToStringRepresentation());
                    }

                    // A new array is created here, so later changes to the local list do not
                    // affect the property.
                    this.ProblemDocumentsIDs = problems.ToArray();
                    this.HasProblems = true;
                }

                // Reached only when no cancellation check returned early and nothing threw, after
                // Rows and any problem data are in place.
                this.BuildFinished = true;
            }
        }
    }
}
