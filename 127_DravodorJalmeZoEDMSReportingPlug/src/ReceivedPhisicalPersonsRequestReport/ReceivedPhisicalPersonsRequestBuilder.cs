/*
 * Builds a two-period comparison of citizen requests by calling a DocumentQueries count method
 * twice per row, once with 1 and once with 2, and turning each pair into a ReportData with both
 * counts, the second as a percentage of the first, and their difference. Rows are tagged with a
 * GroupID string, and after each group's rows a ReportSettings entry with the same GroupID carries
 * that group's heading text. Before each count query Build reports progress through
 * IReportProgress, and _ShowProgress throws ApplicationException once Cancel has been called,
 * which aborts the build. The two result lists and Finished are assigned only after the last row,
 * so a cancelled or failed build leaves them untouched.
 */
using System;
using System.Collections.Generic;

using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel;
using Dravodor.JalmeZo.ApplicationServer;

using Queries = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CitizenRequests;
using PhysicalPersonSchema = Dravodor.JalmeZo.ExternalModules.PhysicalPerson.Schema;
using Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.FieldSetting;

using Resource = Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport.Resource;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.ReceivedPhisicalPersonsRequestReport
{
    /// <summary>
    /// Отчет "Сводный анализ обращений физических лиц, поступивших из иных источников".
    /// </summary>
    class ReceivedPhisicalPersonsRequestBuilder
    {
        /// <summary>
        /// Останавливает построение отчета.
        /// </summary>
        public void Cancel()
        {
            // Only raises the flag. The running Build sees it at its next _ShowProgress call, so a
            // count query already under way still completes. Nothing clears the flag, so every
            // later Build on the same instance stops at its first progress step.
            _Stop = true;
        }

        /// <summary>
        /// Получает признак, что отчет отменен.
        /// </summary>
        public bool Cancelled
        {
            // Reads the volatile flag, so a Cancel made on another thread is seen here without a
            // lock. _ShowProgress checks this right after each progress message.
            get { return _Stop; }
        }

        /// <summary>
        /// Получает и задает значение,указываюше на состояние завершения отчета.
        /// </summary>
        public bool Finished { get; private set; }

        /// <summary>
        /// Готовые данные.
        /// </summary>
        public List<ReportData> ResultReportDatas { get; private set; }

        /// <summary>
        /// Параметры отчета.
        /// </summary>
        public List<ReportSettings> ResultReportSettings { get; private set; } 


        /// <summary>
        /// Сущность, взаимодействующая с графическим интерфейсом клиента.
        /// </summary>
        IReportProgress _ReportProgressHost;

        /// <summary>
        /// Признак остановки отчета.
        /// </summary>
        volatile bool _Stop;

        /// <summary>
        /// Объект-запросов к БД.
        /// </summary>
        DocumentQueries _DocQueries;

        Dravodor.JalmeZo.ApplicationServer.ISession _Session;

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        /// <param name="session">Сессия подключения к базе данных <see cref="ISession"/></param>
        /// <param name="documentQueries">Объект-запросов к БД.</param>
        /// <param name="reportProgressHost"><see cref="IReportProgress"/>.</param>
        public ReceivedPhisicalPersonsRequestBuilder(Dravodor.JalmeZo.ApplicationServer.ISession session, DocumentQueries documentQueries, IReportProgress reportProgressHost)
        {
            // Each dependency is checked with a throw expression, so a null argument fails here
            // with the parameter's name instead of later inside Build.
            _Session = session ?? throw new ArgumentNullException("session");
            // Supplies Year1 and Year2 and every count Build reads. Build calls it 164 times in
            // total, two calls per counted row.
            _DocQueries = documentQueries ?? throw new ArgumentNullException("documentQueries");
            // Receives one progress message per count query for the whole length of Build.
            _ReportProgressHost = reportProgressHost ?? throw new ArgumentNullException("reportProgressHost");
        }

        /// <summary>
        /// Этап вывода промежуточной информации клиенту.
        /// </summary>
        /// <param name="msg">Сообщение.</param>
        /// <param name="year">Год.</param>
        /// <param name="index">Текущий шаг.</param>
        /// <param name="count">Конечный шаг.</param>
        private void _ShowProgress(string msg, int year, int index, int count)
        {
            // Resource.FromCount is a format string filled with the current step and the total.
            // With index 5 and count 164 it receives 5 and 164.
            string fromCount = string.Format(Resource.FromCount, index, count);
            // The message is the filled step text, two spaces, the item label, one space, and the
            // year passed by the caller.
            _ReportProgressHost.ReportProgress(string.Format("{0}  {1} {2}", fromCount, msg, year));
            // The check comes after the report, so the message for the step being abandoned is
            // still shown before cancellation takes effect.
            if (Cancelled)
            {
                // Throwing leaves Build from inside the current row, so neither result list is
                // published and Finished keeps its value. The text comes from the plugin-level
                // Resource class, not from this report's aliased Resource.
                throw new System.ApplicationException(Dravodor.JalmeZo.EDMS.Reporting.Plugin.Resource.CancelReportBuildTitle);
            }
        }

        /// <summary>
        /// Формирует данные для отчета.
        /// </summary>
        public  void Build()
        {
            // Both years are read once. The count methods are called with 1 and 2, not with these
            // values, so the years serve only the Year row and the progress text.
            int year1 = _DocQueries.Year1;
            int year2 = _DocQueries.Year2;

            // Progress counter starting at 1. Each _ShowProgress call passes the current value and
            // then post-increments it, so the first message shows step 1 and the counter ends at
            // 165.
            int step = 1;
            // Fixed total that has to equal the number of _ShowProgress calls in Build. There are
            // 82 counted rows with one call per period, which gives 164, so adding or removing a
            // counted row means changing this number.
            int stepCount = 164;

            // Rows are collected in local lists and handed to the public properties only at the
            // very end, so a reader never sees a half-filled list.
            var resultReportDatas = new List<ReportData>();
            var resultReportSettings = new List<ReportSettings>();
            // One variable is reused for every row. Each row assigns a fresh ReportData before
            // filling it, so no two rows share an instance.
            ReportData reportData;

            #region Год
            // Index 0 of the data list. This row holds the two year values themselves and leaves
            // Percent and Delta unset.
            reportData = new ReportData();
            // The "Year" group has no ReportSettings entry. Only the ten counted groups get a
            // heading, and the "All" row at the end has none either.
            reportData.GroupID = "Year";
            reportData.DisplayName = "Year";
            reportData.FirstYearValue = year1;
            reportData.SecondYearValue = year2;
            resultReportDatas.Add(reportData);

            #endregion

            #region ПО ФОРМЕ
            //1
            double _percent; 
            // _percent and _delta are shared by every row below. Each row assigns both before
            // reading them, so no value carries over from the previous row.
            double _delta;

            _ShowProgress(Resource.ReceivedMail, year1, step++, stepCount);
            // First-period count, called with argument 1. This is progress step 1 of 164, and the
            // second-period call below is step 2.
            var receivedMail1 = _DocQueries.GetDocumentCountReceivedMail(1);
            _ShowProgress(Resource.ReceivedMail, year2, step++, stepCount);
            var receivedMail2 = _DocQueries.GetDocumentCountReceivedMail(2);

            // A zero first-period count would make the division below meaningless, so the ratio is
            // computed only when that count is nonzero.
            if (receivedMail1 != 0)
            {
                // Second period as a percentage of the first, rounded to one decimal with
                // Math.Round's default to-even midpoint rule. For example, 40 then 50 gives 50 /
                // 40 * 100 = 125.0.
                _percent = Math.Round((((double)receivedMail2 / receivedMail1) * 100), 1);
            }
            else
            {
                // Reached only when receivedMail1 is 0, so this always stores 0 and Percent shows
                // "0.0" whatever the second count is. For example, 0 then 5 gives "0.0" here and a
                // delta of "5.0".
                _percent = (double)receivedMail1;
            }
            // Signed change from the first period to the second. For example, 40 then 50 gives 10,
            // and 12 then 9 gives -3.
            _delta = receivedMail2 - receivedMail1;

            // Index 1 of the data list and the first of the six ByForm rows.
            reportData = new ReportData();
            reportData.GroupID = "ByForm";
            reportData.DisplayName = Resource.ReceivedMail;
            // The year fields hold the raw counts as numbers, while Percent and Delta below are
            // stored as preformatted strings.
            reportData.FirstYearValue = receivedMail1;
            reportData.SecondYearValue = receivedMail2;
            // ToString("0.0") always prints one decimal place using the current culture's
            // separator, so 125 becomes "125.0" and 66.7 stays "66.7".
            reportData.Percent = _percent.ToString("0.0");
            // The delta is a whole number but is formatted the same way, so -3 is stored as
            // "-3.0".
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //2
            _ShowProgress(Resource.OnThePersonalReception, year1, step++, stepCount);
            // Steps 3 and 4 of 164: both periods counted by
            // GetDocumentCountOnThePersonalReception, with 1 and 2 as the only argument.
            var onThePersonalReception1 = _DocQueries.GetDocumentCountOnThePersonalReception(1);
            _ShowProgress(Resource.OnThePersonalReception, year2, step++, stepCount);
            var onThePersonalReception2 = _DocQueries.GetDocumentCountOnThePersonalReception(2);

            if (onThePersonalReception1 != 0)
            {
                // For example, 3 then 2 gives 2 / 3 * 100 = 66.666..., which rounds to 66.7.
                _percent = Math.Round((((double)onThePersonalReception2 / onThePersonalReception1) * 100), 1);
            }
            else
            {
                _percent = (double)onThePersonalReception1;
            }
            _delta = onThePersonalReception2 - onThePersonalReception1;

            // Index 2 of the data list, second ByForm row.
            reportData = new ReportData();
            reportData.GroupID = "ByForm";
            reportData.DisplayName = Resource.OnThePersonalReception;
            reportData.FirstYearValue = onThePersonalReception1;
            reportData.SecondYearValue = onThePersonalReception2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //3
            _ShowProgress(Resource.ThroughOfTheAuthorizedPerson, year1, step++, stepCount);
            // Steps 5 and 6 of 164, counted by GetDocumentCountThroughOfTheAuthorizedPerson.
            var throughOfTheAuthorizedPerson1 = _DocQueries.GetDocumentCountThroughOfTheAuthorizedPerson(1);
            _ShowProgress(Resource.ThroughOfTheAuthorizedPerson, year2, step++, stepCount);
            var throughOfTheAuthorizedPerson2 = _DocQueries.GetDocumentCountThroughOfTheAuthorizedPerson(2);

            if (throughOfTheAuthorizedPerson1 != 0)
            {
                // For example, 6 then 11 gives 183.333..., which rounds to 183.3, and the delta
                // below is 5.
                _percent = Math.Round((((double)throughOfTheAuthorizedPerson2 / throughOfTheAuthorizedPerson1) * 100), 1);
            }
            else
            {
                _percent = (double)throughOfTheAuthorizedPerson1;
            }
            _delta = throughOfTheAuthorizedPerson2 - throughOfTheAuthorizedPerson1;

            // Index 3 of the data list, third ByForm row.
            reportData = new ReportData();
            reportData.GroupID = "ByForm";
            reportData.DisplayName = Resource.ThroughOfTheAuthorizedPerson;
            reportData.FirstYearValue = throughOfTheAuthorizedPerson1;
            reportData.SecondYearValue = throughOfTheAuthorizedPerson2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //4
            _ShowProgress(Resource.ThroughAuthoritiesWithPower, year1, step++, stepCount);
            // Steps 7 and 8 of 164, counted by GetDocumentCountThroughAuthoritiesWithPower.
            var throughAuthoritiesWithPower1 = _DocQueries.GetDocumentCountThroughAuthoritiesWithPower(1);
            _ShowProgress(Resource.ThroughAuthoritiesWithPower, year2, step++, stepCount);
            var throughAuthoritiesWithPower2 = _DocQueries.GetDocumentCountThroughAuthoritiesWithPower(2);

            if (throughAuthoritiesWithPower1 != 0)
            {
                // Equal counts give exactly 100.0. For example, 7 then 7 gives 100.0 with a delta
                // of "0.0".
                _percent = Math.Round((((double)throughAuthoritiesWithPower2 / throughAuthoritiesWithPower1) * 100), 1);
            }
            else
            {
                _percent = (double)throughAuthoritiesWithPower1;
            }
            _delta = throughAuthoritiesWithPower2 - throughAuthoritiesWithPower1;

            // Index 4 of the data list, fourth ByForm row.
            reportData = new ReportData();
            reportData.GroupID = "ByForm";
            reportData.DisplayName = Resource.ThroughAuthoritiesWithPower;
            reportData.FirstYearValue = throughAuthoritiesWithPower1;
            reportData.SecondYearValue = throughAuthoritiesWithPower2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //5
            _ShowProgress(Resource.ThroughTheMedia, year1, step++, stepCount);
            // Steps 9 and 10 of 164, counted by GetDocumentCountThroughTheMedia.
            var throughTheMedia1 = _DocQueries.GetDocumentCountThroughTheMedia(1);
            _ShowProgress(Resource.ThroughTheMedia, year2, step++, stepCount);
            var throughTheMedia2 = _DocQueries.GetDocumentCountThroughTheMedia(2);

            if (throughTheMedia1 != 0)
            {
                // For example, 9 then 4 gives 44.444..., which rounds to 44.4, and the delta is
                // "-5.0".
                _percent = Math.Round((((double)throughTheMedia2 / throughTheMedia1) * 100), 1);
            }
            else
            {
                _percent = (double)throughTheMedia1;
            }
            _delta = throughTheMedia2 - throughTheMedia1;

            // Index 5 of the data list, fifth ByForm row. From this row on the counts are cast to
            // int explicitly when stored.
            reportData = new ReportData();
            reportData.GroupID = "ByForm";
            reportData.DisplayName = Resource.ThroughTheMedia;
            reportData.FirstYearValue = (int)throughTheMedia1;
            reportData.SecondYearValue = (int)throughTheMedia2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //6
            _ShowProgress(Resource.FromOtherAgenciesInstitutionsOrganizations, year1, step++, stepCount);
            // Steps 11 and 12 of 164, the last pair in the ByForm group, counted by
            // GetDocumentCountFromOtherAgenciesInstitutionsOrganizations.
            var fromOtherAgenciesInstitutionsOrganizations1 = _DocQueries.GetDocumentCountFromOtherAgenciesInstitutionsOrganizations(1);
            _ShowProgress(Resource.FromOtherAgenciesInstitutionsOrganizations, year2, step++, stepCount);
            var fromOtherAgenciesInstitutionsOrganizations2 = _DocQueries.GetDocumentCountFromOtherAgenciesInstitutionsOrganizations(2);

            if (fromOtherAgenciesInstitutionsOrganizations1 != 0)
            {
                // For example, 15 then 16 gives 106.666..., which rounds to 106.7.
                _percent = Math.Round((((double)fromOtherAgenciesInstitutionsOrganizations2 / fromOtherAgenciesInstitutionsOrganizations1) * 100), 1);
            }
            else
            {
                _percent = (double)fromOtherAgenciesInstitutionsOrganizations1;
            }
            _delta = fromOtherAgenciesInstitutionsOrganizations2 - fromOtherAgenciesInstitutionsOrganizations1;

            // Index 6 of the data list and the last of the six ByForm rows.
            reportData = new ReportData();
            reportData.GroupID = "ByForm";
            reportData.DisplayName = Resource.FromOtherAgenciesInstitutionsOrganizations;
            reportData.FirstYearValue = (int)fromOtherAgenciesInstitutionsOrganizations1;
            reportData.SecondYearValue = (int)fromOtherAgenciesInstitutionsOrganizations2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //Header
            var reportSimpleSettings = new ReportSettings();
            // Settings entry 0: the heading for the ByForm group, appended after that group's
            // rows.
            reportSimpleSettings.GroupID = "ByForm";
            reportSimpleSettings.DisplayName = Resource.OnFormReceiptText;
            resultReportSettings.Add(reportSimpleSettings);
            #endregion

            #region ПО ПРИЗНАКУ ОБРАЩЕНИЯ
            //1
            _ShowProgress(Resource.Primary, year1, step++, stepCount);
            // Steps 13 and 14 of 164. The Primary DeliveryDescription count is held in doublet1
            // and doublet2, while the Doublet value further down uses doublet12 and doublet22.
            var doublet1 = _DocQueries.GetDocumentCountByDeliveryType(Queries.DeliveryDescription.Primary, 1);
            _ShowProgress(Resource.Primary, year2, step++, stepCount);
            var doublet2 = _DocQueries.GetDocumentCountByDeliveryType(Queries.DeliveryDescription.Primary, 2);

            if (doublet1 != 0)
            {
                // For example, 200 then 123 gives 61.5, and the delta is "-77.0".
                _percent = Math.Round((((double)doublet2 / doublet1) * 100), 1);
            }
            else
            {
                _percent = (double)doublet1;
            }
            _delta = doublet2 - doublet1;

            // Index 7 of the data list and the first of the five BySign rows, all counted through
            // GetDocumentCountByDeliveryType with a DeliveryDescription value.
            reportData = new ReportData();
            reportData.GroupID = "BySign";
            reportData.DisplayName = Resource.Primary;
            reportData.FirstYearValue = (int)doublet1;
            reportData.SecondYearValue = (int)doublet2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //2
            _ShowProgress(Resource.Re, year1, step++, stepCount);
            // Steps 15 and 16 of 164, DeliveryDescription.Re for both periods.
            var re1 = _DocQueries.GetDocumentCountByDeliveryType(Queries.DeliveryDescription.Re, 1);
            _ShowProgress(Resource.Re, year2, step++, stepCount);
            var re2 = _DocQueries.GetDocumentCountByDeliveryType(Queries.DeliveryDescription.Re, 2);

            if (re1 != 0)
            {
                // For example, 1 then 3 gives 300.0. Growth has no upper bound here, so values
                // above 100 are normal.
                _percent = Math.Round((((double)re2 / re1) * 100), 1);
            }
            else
            {
                _percent = (double)re1;
            }
            _delta = re2 - re1;

            // Index 8 of the data list, second BySign row.
            reportData = new ReportData();
            reportData.GroupID = "BySign";
            reportData.DisplayName = Resource.Re;
            reportData.FirstYearValue = (int)re1;
            reportData.SecondYearValue = (int)re2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //3
            _ShowProgress(Resource.Doublet, year1, step++, stepCount);
            // Steps 17 and 18 of 164, DeliveryDescription.Doublet, stored in doublet12 and
            // doublet22.
            var doublet12 = _DocQueries.GetDocumentCountByDeliveryType(Queries.DeliveryDescription.Doublet,1);
            _ShowProgress(Resource.Doublet, year2, step++, stepCount);
            var doublet22 = _DocQueries.GetDocumentCountByDeliveryType(Queries.DeliveryDescription.Doublet, 2);

            if (doublet12 != 0)
            {
                // For example, 11 then 10 gives 90.909..., which rounds to 90.9.
                _percent = Math.Round((((double)doublet22 / doublet12) * 100), 1);
            }
            else
            {
                _percent = (double)doublet12;
            }
            _delta = doublet22 - doublet12;

            // Index 9 of the data list, third BySign row.
            reportData = new ReportData();
            reportData.GroupID = "BySign";
            reportData.DisplayName = Resource.Doublet;
            reportData.FirstYearValue = (int)doublet12;
            reportData.SecondYearValue = (int)doublet22;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //4
            _ShowProgress(Resource.Repeated, year1, step++, stepCount);
            // Steps 19 and 20 of 164, DeliveryDescription.Repeated.
            var repeated1 = _DocQueries.GetDocumentCountByDeliveryType(Queries.DeliveryDescription.Repeated, 1);
            _ShowProgress(Resource.Repeated, year2, step++, stepCount);
            var repeated2 = _DocQueries.GetDocumentCountByDeliveryType(Queries.DeliveryDescription.Repeated, 2);

            if (repeated1 != 0)
            {
                // For example, 7 then 1 gives 14.285..., which rounds to 14.3, and the delta is
                // "-6.0".
                _percent = Math.Round((((double)repeated2 / repeated1) * 100), 1);
            }
            else
            {
                _percent = (double)repeated1;
            }
            _delta = repeated2 - repeated1;

            // Index 10 of the data list, fourth BySign row.
            reportData = new ReportData();
            reportData.GroupID = "BySign";
            reportData.DisplayName = Resource.Repeated;
            reportData.FirstYearValue = (int)repeated1;
            reportData.SecondYearValue = (int)repeated2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //5
            _ShowProgress(Resource.Bulk, year1, step++, stepCount);
            // Steps 21 and 22 of 164, DeliveryDescription.Bulk, the last pair of the BySign group.
            var bulk1 = _DocQueries.GetDocumentCountByDeliveryType(Queries.DeliveryDescription.Bulk,1);
            _ShowProgress(Resource.Bulk, year2, step++, stepCount);
            var bulk2 = _DocQueries.GetDocumentCountByDeliveryType(Queries.DeliveryDescription.Bulk, 2);

            if (bulk1 != 0)
            {
                // For example, 13 then 17 gives 130.769..., which rounds to 130.8.
                _percent = Math.Round((((double)bulk2 / bulk1) * 100), 1);
            }
            else
            {
                _percent = (double)bulk1;
            }
            _delta = bulk2 - bulk1;

            // Index 11 of the data list and the last BySign row.
            reportData = new ReportData();
            reportData.GroupID = "BySign";
            reportData.DisplayName = Resource.Bulk;
            reportData.FirstYearValue = (int)bulk1;
            reportData.SecondYearValue = (int)bulk2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //Header
            reportSimpleSettings = new ReportSettings();
            // Settings entry 1: the heading for the five BySign rows.
            reportSimpleSettings.GroupID = "BySign";
            reportSimpleSettings.DisplayName = Resource.OnSignReceiptText;
            resultReportSettings.Add(reportSimpleSettings);
            #endregion

            #region ПО ВИДУ ОБРАЩЕНИЯ
            //1
            _ShowProgress(Resource.OfferComment, year1, step++, stepCount);
            // Steps 23 and 24 of 164. The row shown with the OfferComment label is counted with
            // RequestType.Suggestion, so the label and the enum value have different names.
            var offerComment1 = _DocQueries.GetDocumentCountByRequestType(Queries.RequestType.Suggestion, 1);
            _ShowProgress(Resource.OfferComment, year2, step++, stepCount);
            var offerComment2 = _DocQueries.GetDocumentCountByRequestType(Queries.RequestType.Suggestion, 2);

            if (offerComment1 != 0)
            {
                // For example, 30 then 45 gives 150.0 and a delta of "15.0".
                _percent = Math.Round((((double)offerComment2 / offerComment1) * 100), 1);
            }
            else
            {
                _percent = (double)offerComment1;
            }
            _delta = offerComment2 - offerComment1;

            // Index 12 of the data list and the first of the three ByView rows, all counted
            // through GetDocumentCountByRequestType.
            reportData = new ReportData();
            reportData.GroupID = "ByView";
            reportData.DisplayName = Resource.OfferComment;
            reportData.FirstYearValue = (int)offerComment1;
            reportData.SecondYearValue = (int)offerComment2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //2
            _ShowProgress(Resource.RequestMotion, year1, step++, stepCount);
            // Steps 25 and 26 of 164. The RequestMotion label is paired with
            // RequestType.Statement.
            var requestMotion1 = _DocQueries.GetDocumentCountByRequestType(Queries.RequestType.Statement, 1);
            _ShowProgress(Resource.RequestMotion, year2, step++, stepCount);
            var requestMotion2 = _DocQueries.GetDocumentCountByRequestType(Queries.RequestType.Statement, 2);

            if (requestMotion1 != 0)
            {
                // For example, 4 then 1 gives 25.0, and the delta is "-3.0".
                _percent = Math.Round((((double)requestMotion2 / requestMotion1) * 100), 1);
            }
            else
            {
                _percent = (double)requestMotion1;
            }
            _delta = requestMotion2 - requestMotion1;

            // Index 13 of the data list, second ByView row.
            reportData = new ReportData();
            reportData.GroupID = "ByView";
            reportData.DisplayName = Resource.RequestMotion;
            reportData.FirstYearValue = (int)requestMotion1;
            reportData.SecondYearValue = (int)requestMotion2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //3
            _ShowProgress(Resource.Complaint, year1, step++, stepCount);
            // Steps 27 and 28 of 164, RequestType.Complaint for both periods.
            var complaint1 = _DocQueries.GetDocumentCountByRequestType(Queries.RequestType.Complaint, 1);
            _ShowProgress(Resource.Complaint, year2, step++, stepCount);
            var complaint2 = _DocQueries.GetDocumentCountByRequestType(Queries.RequestType.Complaint, 2);

            if (complaint1 != 0)
            {
                // For example, 25 then 24 gives 96.0.
                _percent = Math.Round((((double)complaint2 / complaint1) * 100), 1);
            }
            else
            {
                _percent = (double)complaint1;
            }
            _delta = complaint2 - complaint1;

            // Index 14 of the data list and the last ByView row.
            reportData = new ReportData();
            reportData.GroupID = "ByView";
            reportData.DisplayName = Resource.Complaint;
            reportData.FirstYearValue = (int)complaint1;
            reportData.SecondYearValue = (int)complaint2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //Header
            reportSimpleSettings = new ReportSettings();
            // Settings entry 2: the heading for the three ByView rows.
            reportSimpleSettings.GroupID = "ByView";
            reportSimpleSettings.DisplayName = Resource.OnTypeText;
            resultReportSettings.Add(reportSimpleSettings);
            #endregion

            #region ЗА ПОЛОМ
            //1
            _ShowProgress(Resource.Male, year1, step++, stepCount);
            // Steps 29 and 30 of 164. Gender uses a separate parameterless-by-kind method for each
            // value, GetDocumentCountByMale here, instead of an enum argument.
            var male1 = _DocQueries.GetDocumentCountByMale(1);
            _ShowProgress(Resource.Male, year2, step++, stepCount);
            var male2 = _DocQueries.GetDocumentCountByMale(2);

            if (male1 != 0)
            {
                // For example, 17 then 5 gives 29.411..., which rounds to 29.4.
                _percent = Math.Round((((double)male2 / male1) * 100), 1);
            }
            else
            {
                _percent = (double)male1;
            }
            _delta = male2 - male1;

            // Index 15 of the data list and the first of the two ByGender rows.
            reportData = new ReportData();
            reportData.GroupID = "ByGender";
            reportData.DisplayName = Resource.Male;
            reportData.FirstYearValue = (int)male1;
            reportData.SecondYearValue = (int)male2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //2
            _ShowProgress(Resource.Female, year1, step++, stepCount);
            // Steps 31 and 32 of 164, counted by GetDocumentCountByFemale.
            var female1 = _DocQueries.GetDocumentCountByFemale(1);
            _ShowProgress(Resource.Female, year2, step++, stepCount);
            var female2 = _DocQueries.GetDocumentCountByFemale(2);

            if (female1 != 0)
            {
                // For example, 60 then 61 gives 101.666..., which rounds to 101.7.
                _percent = Math.Round((((double)female2 / female1) * 100), 1);
            }
            else
            {
                _percent = (double)female1;
            }
            _delta = female2 - female1;

            // Index 16 of the data list, the second and last ByGender row. Unlike the category and
            // status groups, this group has no remainder row for the rest of the total.
            reportData = new ReportData();
            reportData.GroupID = "ByGender";
            reportData.DisplayName = Resource.Female;
            reportData.FirstYearValue = (int)female1;
            reportData.SecondYearValue = (int)female2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //Header
            reportSimpleSettings = new ReportSettings();
            // Settings entry 3: the heading for the ByGender group.
            reportSimpleSettings.GroupID = "ByGender";
            reportSimpleSettings.DisplayName = Resource.OnGenderText;
            resultReportSettings.Add(reportSimpleSettings);
            #endregion

            #region ПО ТЕМАТИЦЕ
            //1
            _ShowProgress(Resource.Individual, year1, step++, stepCount);
            // Steps 33 and 34 of 164, CharacteristicType.Individual passed to
            // GetDocumentCountByCharacteristicType.
            var individual1 = _DocQueries.GetDocumentCountByCharacteristicType(Queries.CharacteristicType.Individual, 1);
            _ShowProgress(Resource.Individual, year2, step++, stepCount);
            var individual2 = _DocQueries.GetDocumentCountByCharacteristicType(Queries.CharacteristicType.Individual, 2);

            if (individual1 != 0)
            {
                // For example, 19 then 38 gives exactly 200.0.
                _percent = Math.Round((((double)individual2 / individual1) * 100), 1);
            }
            else
            {
                _percent = (double)individual1;
            }
            _delta = individual2 - individual1;

            // Index 17 of the data list and the first of the three BySubject rows.
            reportData = new ReportData();
            reportData.GroupID = "BySubject";
            reportData.DisplayName = Resource.Individual;
            reportData.FirstYearValue = (int)individual1;
            reportData.SecondYearValue = (int)individual2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //2
            _ShowProgress(Resource.Collective, year1, step++, stepCount);
            // Steps 35 and 36 of 164, CharacteristicType.Collective.
            var collective1 = _DocQueries.GetDocumentCountByCharacteristicType(Queries.CharacteristicType.Collective, 1);
            _ShowProgress(Resource.Collective, year2, step++, stepCount);
            var collective2 = _DocQueries.GetDocumentCountByCharacteristicType(Queries.CharacteristicType.Collective, 2);

            if (collective1 != 0)
            {
                // For example, 5 then 12 gives 240.0 and a delta of "7.0".
                _percent = Math.Round((((double)collective2 / collective1) * 100), 1);
            }
            else
            {
                _percent = (double)collective1;
            }
            _delta = collective2 - collective1;

            // Index 18 of the data list, second BySubject row.
            reportData = new ReportData();
            reportData.GroupID = "BySubject";
            reportData.DisplayName = Resource.Collective;
            reportData.FirstYearValue = (int)collective1;
            reportData.SecondYearValue = (int)collective2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //3
            _ShowProgress(Resource.Anonymous, year1, step++, stepCount);
            // Steps 37 and 38 of 164. The Anonymous label is paired with the enum member spelled
            // Anonimus.
            var anonymous1 = _DocQueries.GetDocumentCountByCharacteristicType(Queries.CharacteristicType.Anonimus, 1);
            _ShowProgress(Resource.Anonymous, year2, step++, stepCount);
            var anonymous2 = _DocQueries.GetDocumentCountByCharacteristicType(Queries.CharacteristicType.Anonimus, 2);

            if (anonymous1 != 0)
            {
                // For example, 8 then 13 gives 162.5.
                _percent = Math.Round((((double)anonymous2 / anonymous1) * 100), 1);
            }
            else
            {
                _percent = (double)anonymous1;
            }
            _delta = anonymous2 - anonymous1;

            // Index 19 of the data list and the last BySubject row.
            reportData = new ReportData();
            reportData.GroupID = "BySubject";
            reportData.DisplayName = Resource.Anonymous;
            reportData.FirstYearValue = (int)anonymous1;
            reportData.SecondYearValue = (int)anonymous2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //Header
            reportSimpleSettings = new ReportSettings();
            // Settings entry 4: the heading for the BySubject group.
            reportSimpleSettings.GroupID = "BySubject";
            reportSimpleSettings.DisplayName = Resource.BySubjectText;
            resultReportSettings.Add(reportSimpleSettings);
            #endregion

            #region ПО ТИПУ ДОСТАВКИ
            //1
            _ShowProgress(Resource.Telegram, year1, step++, stepCount);
            // Steps 39 and 40 of 164, DeliveryAspect.Telegram passed to
            // GetDocumentCountByDeliveryAspect.
            var telegram1 = _DocQueries.GetDocumentCountByDeliveryAspect(Queries.DeliveryAspect.Telegram, 1);
            _ShowProgress(Resource.Telegram, year2, step++, stepCount);
            var telegram2 = _DocQueries.GetDocumentCountByDeliveryAspect(Queries.DeliveryAspect.Telegram, 2);

            if (telegram1 != 0)
            {
                // For example, 50 then 49 gives 98.0.
                _percent = Math.Round((((double)telegram2 / telegram1) * 100), 1);
            }
            else
            {
                _percent = (double)telegram1;
            }
            _delta = telegram2 - telegram1;

            // Index 20 of the data list and the first of the three ByType rows.
            reportData = new ReportData();
            reportData.GroupID = "ByType";
            reportData.DisplayName = Resource.Telegram;
            reportData.FirstYearValue = (int)telegram1;
            reportData.SecondYearValue = (int)telegram2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //2
            _ShowProgress(Resource.Letter, year1, step++, stepCount);
            // Steps 41 and 42 of 164, DeliveryAspect.Letter.
            var letter1 = _DocQueries.GetDocumentCountByDeliveryAspect(Queries.DeliveryAspect.Letter, 1);
            _ShowProgress(Resource.Letter, year2, step++, stepCount);
            var letter2 = _DocQueries.GetDocumentCountByDeliveryAspect(Queries.DeliveryAspect.Letter, 2);

            if (letter1 != 0)
            {
                // For example, 24 then 18 gives 75.0, and the delta is "-6.0".
                _percent = Math.Round((((double)letter2 / letter1) * 100), 1);
            }
            else
            {
                _percent = (double)letter1;
            }
            _delta = letter2 - letter1;

            // Index 21 of the data list, second ByType row.
            reportData = new ReportData();
            reportData.GroupID = "ByType";
            reportData.DisplayName = Resource.Letter;
            reportData.FirstYearValue = (int)letter1;
            reportData.SecondYearValue = (int)letter2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //3
            _ShowProgress(Resource.Oral, year1, step++, stepCount);
            // Steps 43 and 44 of 164, DeliveryAspect.Oral, the last ByType pair.
            var oral1 = _DocQueries.GetDocumentCountByDeliveryAspect(Queries.DeliveryAspect.Oral, 1);
            _ShowProgress(Resource.Oral, year2, step++, stepCount);
            var oral2 = _DocQueries.GetDocumentCountByDeliveryAspect(Queries.DeliveryAspect.Oral, 2);

            if (oral1 != 0)
            {
                // For example, 9 then 10 gives 111.111..., which rounds to 111.1.
                _percent = Math.Round((((double)oral2 / oral1) * 100), 1);
            }
            else
            {
                _percent = (double)oral1;
            }
            _delta = oral2 - oral1;

            // Index 22 of the data list and the last ByType row.
            reportData = new ReportData();
            reportData.GroupID = "ByType";
            reportData.DisplayName = Resource.Oral;
            reportData.FirstYearValue = (int)oral1;
            reportData.SecondYearValue = (int)oral2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //Header
            reportSimpleSettings = new ReportSettings();
            // Settings entry 5: the heading for the ByType group.
            reportSimpleSettings.GroupID = "ByType";
            reportSimpleSettings.DisplayName = Resource.ByTypeText;
            resultReportSettings.Add(reportSimpleSettings);
            #endregion

            #region ПО КАТЕГОРИЯМ ЛЬГОТНИКОВ
            //1
            _ShowProgress(Resource.WarVeterans, year1, step++, stepCount);
            // Steps 45 and 46 of 164. Category counts pass an object identifier from the
            // PhysicalPerson schema instead of an enum. This count and the next eighteen are kept
            // in variables because they are subtracted from the total in the OtherCategories
            // remainder.
            var warVeterans1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.WarVeteransOID, 1);
            _ShowProgress(Resource.WarVeterans, year2, step++, stepCount);
            var warVeterans2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.WarVeteransOID, 2);

            if (warVeterans1 != 0)
            {
                // For example, 20 then 26 gives 130.0.
                _percent = Math.Round((((double)warVeterans2 / warVeterans1) * 100), 1);
            }
            else
            {
                _percent = (double)warVeterans1;
            }
            // With 20 then 26 the delta is 6, stored as "6.0".
            _delta = warVeterans2 - warVeterans1;

            // Index 23 of the data list and the first of the twenty ByCategory rows.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.WarVeterans;
            reportData.FirstYearValue = (int)warVeterans1;
            reportData.SecondYearValue = (int)warVeterans2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //2
            _ShowProgress(Resource.ChildrenOfWar, year1, step++, stepCount);
            // Steps 47 and 48 of 164, ChildrenOfWarOID. The values are also part of both Subtotal
            // sums.
            var childrenOfWar1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.ChildrenOfWarOID, 1);
            _ShowProgress(Resource.ChildrenOfWar, year2, step++, stepCount);
            var childrenOfWar2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.ChildrenOfWarOID, 2);

            if (childrenOfWar1 != 0)
            {
                // For example, 6 then 3 gives 50.0.
                _percent = Math.Round((((double)childrenOfWar2 / childrenOfWar1) * 100), 1);
            }
            else
            {
                _percent = (double)childrenOfWar1;
            }
            _delta = childrenOfWar2 - childrenOfWar1;

            // Index 24 of the data list, second ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.ChildrenOfWar;
            reportData.FirstYearValue = (int)childrenOfWar1;
            reportData.SecondYearValue = (int)childrenOfWar2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //3
            _ShowProgress(Resource.HandicappedTheGreatPatrioticWar, year1, step++, stepCount);
            // Steps 49 and 50 of 164, HandicappedTheGreatPatrioticWarOID.
            var handicappedTheGreatPatrioticWar1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.HandicappedTheGreatPatrioticWarOID, 1);
            _ShowProgress(Resource.HandicappedTheGreatPatrioticWar, year2, step++, stepCount);
            var handicappedTheGreatPatrioticWar2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.HandicappedTheGreatPatrioticWarOID, 2);

            if (handicappedTheGreatPatrioticWar1 != 0)
            {
                // For example, 16 then 28 gives 175.0.
                _percent = Math.Round((((double)handicappedTheGreatPatrioticWar2 / handicappedTheGreatPatrioticWar1) * 100), 1);
            }
            else
            {
                _percent = (double)handicappedTheGreatPatrioticWar1;
            }
            _delta = handicappedTheGreatPatrioticWar2 - handicappedTheGreatPatrioticWar1;

            // Index 25 of the data list, third ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.HandicappedTheGreatPatrioticWar;
            reportData.FirstYearValue = (int)handicappedTheGreatPatrioticWar1;
            reportData.SecondYearValue = (int)handicappedTheGreatPatrioticWar2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //4
            _ShowProgress(Resource.DisabledVeterans, year1, step++, stepCount);
            // Steps 51 and 52 of 164, DisabledVeteransOID.
            var disabledVeterans1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.DisabledVeteransOID, 1);
            _ShowProgress(Resource.DisabledVeterans, year2, step++, stepCount);
            var disabledVeterans2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.DisabledVeteransOID, 2);

            if (disabledVeterans1 != 0)
            {
                // For example, 45 then 36 gives 80.0 and a delta of "-9.0".
                _percent = Math.Round((((double)disabledVeterans2 / disabledVeterans1) * 100), 1);
            }
            else
            {
                _percent = (double)disabledVeterans1;
            }
            _delta = disabledVeterans2 - disabledVeterans1;

            // Index 26 of the data list, fourth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.DisabledVeterans;
            reportData.FirstYearValue = (int)disabledVeterans1;
            reportData.SecondYearValue = (int)disabledVeterans2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //5
            _ShowProgress(Resource.Combatants, year1, step++, stepCount);
            // Steps 53 and 54 of 164, CombatantsOID.
            var combatants1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.CombatantsOID, 1);
            _ShowProgress(Resource.Combatants, year2, step++, stepCount);
            var combatants2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.CombatantsOID, 2);

            if (combatants1 != 0)
            {
                // For example, 3 then 10 gives 333.333..., which rounds to 333.3.
                _percent = Math.Round((((double)combatants2 / combatants1) * 100), 1);
            }
            else
            {
                _percent = (double)combatants1;
            }
            _delta = combatants2 - combatants1;

            // Index 27 of the data list, fifth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.Combatants;
            reportData.FirstYearValue = (int)combatants1;
            reportData.SecondYearValue = (int)combatants2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //6
            _ShowProgress(Resource.VeteranLabour, year1, step++, stepCount);
            // Steps 55 and 56 of 164, VeteranLabourOID.
            var veteranLabour1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.VeteranLabourOID, 1);
            _ShowProgress(Resource.VeteranLabour, year2, step++, stepCount);
            var veteranLabour2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.VeteranLabourOID, 2);

            if (veteranLabour1 != 0)
            {
                // For example, 120 then 132 gives 110.0.
                _percent = Math.Round((((double)veteranLabour2 / veteranLabour1) * 100), 1);
            }
            else
            {
                _percent = (double)veteranLabour1;
            }
            _delta = veteranLabour2 - veteranLabour1;

            // Index 28 of the data list, sixth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.VeteranLabour;
            reportData.FirstYearValue = (int)veteranLabour1;
            reportData.SecondYearValue = (int)veteranLabour2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //7
            _ShowProgress(Resource.DisabilityGroupI, year1, step++, stepCount);
            // Steps 57 and 58 of 164, DisabilityGroupIOID. The three disability groups occupy six
            // consecutive steps.
            var disabilityGroupI1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.DisabilityGroupIOID, 1);
            _ShowProgress(Resource.DisabilityGroupI, year2, step++, stepCount);
            var disabilityGroupI2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.DisabilityGroupIOID, 2);

            if (disabilityGroupI1 != 0)
            {
                // For example, 14 then 15 gives 107.142..., which rounds to 107.1.
                _percent = Math.Round((((double)disabilityGroupI2 / disabilityGroupI1) * 100), 1);
            }
            else
            {
                _percent = (double)disabilityGroupI1;
            }
            _delta = disabilityGroupI2 - disabilityGroupI1;

            // Index 29 of the data list, seventh ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.DisabilityGroupI;
            reportData.FirstYearValue = (int)disabilityGroupI1;
            reportData.SecondYearValue = (int)disabilityGroupI2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //8
            _ShowProgress(Resource.DisabilityGroupII, year1, step++, stepCount);
            // Steps 59 and 60 of 164, DisabilityGroupIIOID.
            var disabilityGroupII1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.DisabilityGroupIIOID, 1);
            _ShowProgress(Resource.DisabilityGroupII, year2, step++, stepCount);
            var disabilityGroupII2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.DisabilityGroupIIOID, 2);

            if (disabilityGroupII1 != 0)
            {
                // For example, 22 then 27 gives 122.727..., which rounds to 122.7.
                _percent = Math.Round((((double)disabilityGroupII2 / disabilityGroupII1) * 100), 1);
            }
            else
            {
                _percent = (double)disabilityGroupII1;
            }
            _delta = disabilityGroupII2 - disabilityGroupII1;

            // Index 30 of the data list, eighth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.DisabilityGroupII;
            reportData.FirstYearValue = (int)disabilityGroupII1;
            reportData.SecondYearValue = (int)disabilityGroupII2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //9
            _ShowProgress(Resource.DisabilityGroupIII, year1, step++, stepCount);
            // Steps 61 and 62 of 164, DisabilityGroupIIIOID.
            var disabilityGroupIII1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.DisabilityGroupIIIOID, 1);
            _ShowProgress(Resource.DisabilityGroupIII, year2, step++, stepCount);
            var disabilityGroupIII2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.DisabilityGroupIIIOID, 2);

            if (disabilityGroupIII1 != 0)
            {
                // For example, 35 then 42 gives 120.0.
                _percent = Math.Round((((double)disabilityGroupIII2 / disabilityGroupIII1) * 100), 1);
            }
            else
            {
                _percent = (double)disabilityGroupIII1;
            }
            _delta = disabilityGroupIII2 - disabilityGroupIII1;

            // Index 31 of the data list, ninth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.DisabilityGroupIII;
            reportData.FirstYearValue = (int)disabilityGroupIII1;
            reportData.SecondYearValue = (int)disabilityGroupIII2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //10
            _ShowProgress(Resource.DisabledChildren, year1, step++, stepCount);
            // Steps 63 and 64 of 164, DisabledChildrenOID.
            var disabledChildren1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.DisabledChildrenOID, 1);
            _ShowProgress(Resource.DisabledChildren, year2, step++, stepCount);
            var disabledChildren2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.DisabledChildrenOID, 2);

            if (disabledChildren1 != 0)
            {
                // For example, 2 then 5 gives 250.0.
                _percent = Math.Round((((double)disabledChildren2 / disabledChildren1) * 100), 1);
            }
            else
            {
                _percent = (double)disabledChildren1;
            }
            _delta = disabledChildren2 - disabledChildren1;

            // Index 32 of the data list, tenth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.DisabledChildren;
            reportData.FirstYearValue = (int)disabledChildren1;
            reportData.SecondYearValue = (int)disabledChildren2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //11
            _ShowProgress(Resource.SingleMothers, year1, step++, stepCount);
            // Steps 65 and 66 of 164, SingleMothersOID.
            var singleMothers1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.SingleMothersOID, 1);
            _ShowProgress(Resource.SingleMothers, year2, step++, stepCount);
            var singleMothers2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.SingleMothersOID, 2);

            if (singleMothers1 != 0)
            {
                // For example, 18 then 13 gives 72.222..., which rounds to 72.2.
                _percent = Math.Round((((double)singleMothers2 / singleMothers1) * 100), 1);
            }
            else
            {
                _percent = (double)singleMothers1;
            }
            _delta = singleMothers2 - singleMothers1;

            // Index 33 of the data list, eleventh ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.SingleMothers;
            reportData.FirstYearValue = (int)singleMothers1;
            reportData.SecondYearValue = (int)singleMothers2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //12
            _ShowProgress(Resource.MothersHeroines, year1, step++, stepCount);
            // Steps 67 and 68 of 164, MothersHeroinesOID.
            var mothersHeroines1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.MothersHeroinesOID, 1);
            _ShowProgress(Resource.MothersHeroines, year2, step++, stepCount);
            var mothersHeroines2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.MothersHeroinesOID, 2);

            if (mothersHeroines1 != 0)
            {
                // Skipped when the first count is 0. For example, 0 then 2 takes the else branch,
                // so Percent is "0.0" while the delta is "2.0".
                _percent = Math.Round((((double)mothersHeroines2 / mothersHeroines1) * 100), 1);
            }
            else
            {
                _percent = (double)mothersHeroines1;
            }
            _delta = mothersHeroines2 - mothersHeroines1;

            // Index 34 of the data list, twelfth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.MothersHeroines;
            reportData.FirstYearValue = (int)mothersHeroines1;
            reportData.SecondYearValue = (int)mothersHeroines2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //13
            _ShowProgress(Resource.Families, year1, step++, stepCount);
            // Steps 69 and 70 of 164, FamiliesOID.
            var families1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.FamiliesOID, 1);
            _ShowProgress(Resource.Families, year2, step++, stepCount);
            var families2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.FamiliesOID, 2);

            if (families1 != 0)
            {
                // For example, 27 then 36 gives 133.333..., which rounds to 133.3.
                _percent = Math.Round((((double)families2 / families1) * 100), 1);
            }
            else
            {
                _percent = (double)families1;
            }
            _delta = families2 - families1;

            // Index 35 of the data list, thirteenth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.Families;
            reportData.FirstYearValue = (int)families1;
            reportData.SecondYearValue = (int)families2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //14
            _ShowProgress(Resource.PersonsAffectedByTheChernobylDisaster, year1, step++, stepCount);
            // Steps 71 and 72 of 164, PersonsAffectedByTheChernobylDisasterOID.
            var personsAffectedByTheChernobylDisaster1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.PersonsAffectedByTheChernobylDisasterOID, 1);
            _ShowProgress(Resource.PersonsAffectedByTheChernobylDisaster, year2, step++, stepCount);
            var personsAffectedByTheChernobylDisaster2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.PersonsAffectedByTheChernobylDisasterOID, 2);

            if (personsAffectedByTheChernobylDisaster1 != 0)
            {
                // For example, 44 then 39 gives 88.636..., which rounds to 88.6.
                _percent = Math.Round((((double)personsAffectedByTheChernobylDisaster2 / personsAffectedByTheChernobylDisaster1) * 100), 1);
            }
            else
            {
                _percent = (double)personsAffectedByTheChernobylDisaster1;
            }
            _delta = personsAffectedByTheChernobylDisaster2 - personsAffectedByTheChernobylDisaster1;

            // Index 36 of the data list, fourteenth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.PersonsAffectedByTheChernobylDisaster;
            reportData.FirstYearValue = (int)personsAffectedByTheChernobylDisaster1;
            reportData.SecondYearValue = (int)personsAffectedByTheChernobylDisaster2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //15
            _ShowProgress(Resource.LiquidatorsOftheChernobylAccident, year1, step++, stepCount);
            // Steps 73 and 74 of 164, LiquidatorsOftheChernobylAccidentOID.
            var liquidatorsOftheChernobylAccident1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.LiquidatorsOftheChernobylAccidentOID, 1);
            _ShowProgress(Resource.LiquidatorsOftheChernobylAccident, year2, step++, stepCount);
            var liquidatorsOftheChernobylAccident2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.LiquidatorsOftheChernobylAccidentOID, 2);

            if (liquidatorsOftheChernobylAccident1 != 0)
            {
                // For example, 10 then 17 gives 170.0.
                _percent = Math.Round((((double)liquidatorsOftheChernobylAccident2 / liquidatorsOftheChernobylAccident1) * 100), 1);
            }
            else
            {
                _percent = (double)liquidatorsOftheChernobylAccident1;
            }
            _delta = liquidatorsOftheChernobylAccident2 - liquidatorsOftheChernobylAccident1;

            // Index 37 of the data list, fifteenth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.LiquidatorsOftheChernobylAccident;
            reportData.FirstYearValue = (int)liquidatorsOftheChernobylAccident1;
            reportData.SecondYearValue = (int)liquidatorsOftheChernobylAccident2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //16
            _ShowProgress(Resource.HeroesOfUkraine, year1, step++, stepCount);
            // Steps 75 and 76 of 164, HeroesOfUkraineOID.
            var heroesOfUkraine1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.HeroesOfUkraineOID, 1);
            _ShowProgress(Resource.HeroesOfUkraine, year2, step++, stepCount);
            var heroesOfUkraine2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.HeroesOfUkraineOID, 2);

            if (heroesOfUkraine1 != 0)
            {
                // For example, 1 then 1 gives 100.0 and a delta of "0.0".
                _percent = Math.Round((((double)heroesOfUkraine2 / heroesOfUkraine1) * 100), 1);
            }
            else
            {
                _percent = (double)heroesOfUkraine1;
            }
            _delta = heroesOfUkraine2 - heroesOfUkraine1;

            // Index 38 of the data list, sixteenth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.HeroesOfUkraine;
            reportData.FirstYearValue = (int)heroesOfUkraine1;
            reportData.SecondYearValue = (int)heroesOfUkraine2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //17
            _ShowProgress(Resource.HeroesOfTheSovietUnion, year1, step++, stepCount);
            // Steps 77 and 78 of 164, HeroesOfTheSovietUnionOID.
            var heroesOfTheSovietUnion1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.HeroesOfTheSovietUnionOID, 1);
            _ShowProgress(Resource.HeroesOfTheSovietUnion, year2, step++, stepCount);
            var heroesOfTheSovietUnion2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.HeroesOfTheSovietUnionOID, 2);

            if (heroesOfTheSovietUnion1 != 0)
            {
                // A nonzero first count with a zero second count takes this branch. For example, 4
                // then 0 gives 0.0 and a delta of "-4.0".
                _percent = Math.Round((((double)heroesOfTheSovietUnion2 / heroesOfTheSovietUnion1) * 100), 1);
            }
            else
            {
                _percent = (double)heroesOfTheSovietUnion1;
            }
            _delta = heroesOfTheSovietUnion2 - heroesOfTheSovietUnion1;

            // Index 39 of the data list, seventeenth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.HeroesOfTheSovietUnion;
            reportData.FirstYearValue = (int)heroesOfTheSovietUnion1;
            reportData.SecondYearValue = (int)heroesOfTheSovietUnion2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //18
            _ShowProgress(Resource.HeroesOfSocialistLabor, year1, step++, stepCount);
            // Steps 79 and 80 of 164, HeroesOfSocialistLaborOID.
            var heroesOfSocialistLabor1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.HeroesOfSocialistLaborOID, 1);
            _ShowProgress(Resource.HeroesOfSocialistLabor, year2, step++, stepCount);
            var heroesOfSocialistLabor2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.HeroesOfSocialistLaborOID, 2);

            if (heroesOfSocialistLabor1 != 0)
            {
                // For example, 2 then 1 gives 50.0.
                _percent = Math.Round((((double)heroesOfSocialistLabor2 / heroesOfSocialistLabor1) * 100), 1);
            }
            else
            {
                _percent = (double)heroesOfSocialistLabor1;
            }
            _delta = heroesOfSocialistLabor2 - heroesOfSocialistLabor1;

            // Index 40 of the data list, eighteenth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.HeroesOfSocialistLabor;
            reportData.FirstYearValue = (int)heroesOfSocialistLabor1;
            reportData.SecondYearValue = (int)heroesOfSocialistLabor2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //19
            _ShowProgress(Resource.Children, year1, step++, stepCount);
            // Steps 81 and 82 of 164, ChildrenOID, the last of the nineteen category counts
            // subtracted in the remainder.
            var children1 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.ChildrenOID, 1);
            _ShowProgress(Resource.Children, year2, step++, stepCount);
            var children2 = _DocQueries.GetDocumentCountByAutorCategory(PhysicalPersonSchema.CategoryPhysicalPerson.Objects.ChildrenOID, 2);

            if (children1 != 0)
            {
                // For example, 70 then 63 gives 90.0, and the delta is "-7.0".
                _percent = Math.Round((((double)children2 / children1) * 100), 1);
            }
            else
            {
                _percent = (double)children1;
            }
            _delta = children2 - children1;

            // Index 41 of the data list, nineteenth ByCategory row.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.Children;
            reportData.FirstYearValue = (int)children1;
            reportData.SecondYearValue = (int)children2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //20
            _ShowProgress(Resource.OtherCategories, year1, step++, stepCount);
            // Step 83 of 164: total count for period 1. It is also used by the social-status
            // Others remainder and the final All row, so this call has to stay ahead of both.
            var allPhisicalPersons1 = _DocQueries.GetAllPhisicalPersons(1);

            // Step 84 of 164. It is still labelled OtherCategories because the total only feeds
            // that remainder row here.
            _ShowProgress(Resource.OtherCategories, year2, step++, stepCount);
            var allPhisicalPersons2 = _DocQueries.GetAllPhisicalPersons(2);

            // Remainder for period 1: the total minus the nineteen category counts above. For
            // example, a total of 100 and category counts summing to 70 gives 30. If the category
            // counts add up to more than the total, the result is negative and is used as is.
            var Subtotal1 = allPhisicalPersons1 - (warVeterans1 + childrenOfWar1 + handicappedTheGreatPatrioticWar1 + disabledVeterans1 + combatants1 + veteranLabour1 + disabilityGroupI1 + disabilityGroupII1 + disabilityGroupIII1 + disabledChildren1 + singleMothers1 + mothersHeroines1 + families1 + personsAffectedByTheChernobylDisaster1 + liquidatorsOftheChernobylAccident1 + heroesOfUkraine1 + heroesOfTheSovietUnion1 + heroesOfSocialistLabor1 + children1);
            // Same remainder for period 2. A category row added above needs its variable in both
            // sums, or it will also be counted as OtherCategories.
            var Subtotal2 = allPhisicalPersons2 - (warVeterans2 + childrenOfWar2 + handicappedTheGreatPatrioticWar2 + disabledVeterans2 + combatants2 + veteranLabour2 + disabilityGroupI2 + disabilityGroupII2 + disabilityGroupIII2 + disabledChildren2 + singleMothers2 + mothersHeroines2 + families2 + personsAffectedByTheChernobylDisaster2 + liquidatorsOftheChernobylAccident2 + heroesOfUkraine2 + heroesOfTheSovietUnion2 + heroesOfSocialistLabor2 + children2);

            // Zero means the listed categories account for the whole total, and Percent is then
            // "0.0". Two negative remainders still divide: -2 then -4 gives 200.0.
            if (Subtotal1 != 0)
            {
                // For example, a remainder of 30 then 36 gives 120.0 and a delta of "6.0".
                _percent = Math.Round((((double)Subtotal2 / Subtotal1) * 100), 1);
            }
            else
            {
                _percent = (double)Subtotal1;
            }
            _delta = Subtotal2 - Subtotal1;

            // Index 42 of the data list, the twentieth and last ByCategory row, and the only one
            // in this group computed without its own category query.
            reportData = new ReportData();
            reportData.GroupID = "ByCategory";
            reportData.DisplayName = Resource.OtherCategories;
            reportData.FirstYearValue = (int)Subtotal1;
            reportData.SecondYearValue = (int)Subtotal2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //Header
            reportSimpleSettings = new ReportSettings();
            // Settings entry 6: the heading for the ByCategory group.
            reportSimpleSettings.GroupID = "ByCategory";
            reportSimpleSettings.DisplayName = Resource.ByCategoryText;
            resultReportSettings.Add(reportSimpleSettings);
            #endregion   

            #region ПО СОЦИАЛЬНОМУ СТАТУСУ
            //1
            _ShowProgress(Resource.Seniors, year1, step++, stepCount);
            // Steps 85 and 86 of 164. Status counts pass an object identifier from the
            // PhysicalPerson Status schema, and all eleven status counts are kept for the Others
            // remainder at the end of this group.
            var seniors1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.SeniorsOID, 1);
            _ShowProgress(Resource.Seniors, year2, step++, stepCount);
            var seniors2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.SeniorsOID, 2);

            if (seniors1 != 0)
            {
                // For example, 64 then 72 gives 112.5.
                _percent = Math.Round((((double)seniors2 / seniors1) * 100), 1);
            }
            else
            {
                _percent = (double)seniors1;
            }
            _delta = seniors2 - seniors1;

            // Index 43 of the data list and the first of the twelve BySocialState rows.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.Seniors;
            reportData.FirstYearValue = (int)seniors1;
            reportData.SecondYearValue = (int)seniors2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //2
            _ShowProgress(Resource.Employees, year1, step++, stepCount);
            // Steps 87 and 88 of 164, EmployeesOID.
            var employees1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.EmployeesOID, 1);
            _ShowProgress(Resource.Employees, year2, step++, stepCount);
            var employees2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.EmployeesOID, 2);

            if (employees1 != 0)
            {
                // For example, 31 then 30 gives 96.774..., which rounds to 96.8.
                _percent = Math.Round((((double)employees2 / employees1) * 100), 1);
            }
            else
            {
                _percent = (double)employees1;
            }
            _delta = employees2 - employees1;

            // Index 44 of the data list, second BySocialState row.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.Employees;
            reportData.FirstYearValue = (int)employees1;
            reportData.SecondYearValue = (int)employees2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //3
            _ShowProgress(Resource.Peasants, year1, step++, stepCount);
            // Steps 89 and 90 of 164, PeasantsOID.
            var peasants1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.PeasantsOID, 1);
            _ShowProgress(Resource.Peasants, year2, step++, stepCount);
            var peasants2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.PeasantsOID, 2);

            if (peasants1 != 0)
            {
                // For example, 12 then 14 gives 116.666..., which rounds to 116.7.
                _percent = Math.Round((((double)peasants2 / peasants1) * 100), 1);
            }
            else
            {
                _percent = (double)peasants1;
            }
            _delta = peasants2 - peasants1;

            // Index 45 of the data list, third BySocialState row.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.Peasants;
            reportData.FirstYearValue = (int)peasants1;
            reportData.SecondYearValue = (int)peasants2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //4
            _ShowProgress(Resource.EmployeesOfPublicSector, year1, step++, stepCount);
            // Steps 91 and 92 of 164, EmployeesOfPublicSectorOID.
            var employeesOfPublicSector1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.EmployeesOfPublicSectorOID, 1);
            _ShowProgress(Resource.EmployeesOfPublicSector, year2, step++, stepCount);
            var employeesOfPublicSector2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.EmployeesOfPublicSectorOID, 2);

            if (employeesOfPublicSector1 != 0)
            {
                // For example, 5 then 4 gives 80.0 and a delta of "-1.0".
                _percent = Math.Round((((double)employeesOfPublicSector2 / employeesOfPublicSector1) * 100), 1);
            }
            else
            {
                _percent = (double)employeesOfPublicSector1;
            }
            _delta = employeesOfPublicSector2 - employeesOfPublicSector1;

            // Index 46 of the data list, fourth BySocialState row.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.EmployeesOfPublicSector;
            reportData.FirstYearValue = (int)employeesOfPublicSector1;
            reportData.SecondYearValue = (int)employeesOfPublicSector2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //5
            _ShowProgress(Resource.StateEmployees, year1, step++, stepCount);
            // Steps 93 and 94 of 164, StateEmployeesOID.
            var stateEmployees1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.StateEmployeesOID, 1);
            _ShowProgress(Resource.StateEmployees, year2, step++, stepCount);
            var stateEmployees2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.StateEmployeesOID, 2);

            if (stateEmployees1 != 0)
            {
                // For example, 26 then 30 gives 115.384..., which rounds to 115.4.
                _percent = Math.Round((((double)stateEmployees2 / stateEmployees1) * 100), 1);
            }
            else
            {
                _percent = (double)stateEmployees1;
            }
            _delta = stateEmployees2 - stateEmployees1;

            // Index 47 of the data list, fifth BySocialState row.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.StateEmployees;
            reportData.FirstYearValue = (int)stateEmployees1;
            reportData.SecondYearValue = (int)stateEmployees2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //6
            _ShowProgress(Resource.Militaries, year1, step++, stepCount);
            // Steps 95 and 96 of 164, MilitariesOID.
            var militaries1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.MilitariesOID, 1);
            _ShowProgress(Resource.Militaries, year2, step++, stepCount);
            var militaries2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.MilitariesOID, 2);

            if (militaries1 != 0)
            {
                // For example, 3 then 5 gives 166.666..., which rounds to 166.7.
                _percent = Math.Round((((double)militaries2 / militaries1) * 100), 1);
            }
            else
            {
                _percent = (double)militaries1;
            }
            _delta = militaries2 - militaries1;

            // Index 48 of the data list, sixth BySocialState row.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.Militaries;
            reportData.FirstYearValue = (int)militaries1;
            reportData.SecondYearValue = (int)militaries2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //7
            _ShowProgress(Resource.Entrepreneurs, year1, step++, stepCount);
            // Steps 97 and 98 of 164, EntrepreneursOID.
            var entrepreneurs1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.EntrepreneursOID, 1);
            _ShowProgress(Resource.Entrepreneurs, year2, step++, stepCount);
            var entrepreneurs2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.EntrepreneursOID, 2);

            if (entrepreneurs1 != 0)
            {
                // For example, 40 then 22 gives 55.0, and the delta is "-18.0".
                _percent = Math.Round((((double)entrepreneurs2 / entrepreneurs1) * 100), 1);
            }
            else
            {
                _percent = (double)entrepreneurs1;
            }
            _delta = entrepreneurs2 - entrepreneurs1;

            // Index 49 of the data list, seventh BySocialState row.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.Entrepreneurs;
            reportData.FirstYearValue = (int)entrepreneurs1;
            reportData.SecondYearValue = (int)entrepreneurs2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //8
            _ShowProgress(Resource.Unemployeds, year1, step++, stepCount);
            // Steps 99 and 100 of 164, UnemployedsOID.
            var unemployeds1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.UnemployedsOID, 1);
            _ShowProgress(Resource.Unemployeds, year2, step++, stepCount);
            var unemployeds2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.UnemployedsOID, 2);

            if (unemployeds1 != 0)
            {
                // For example, 0 then 0 takes the else branch, so both Percent and Delta are
                // "0.0".
                _percent = Math.Round((((double)unemployeds2 / unemployeds1) * 100), 1);
            }
            else
            {
                _percent = (double)unemployeds1;
            }
            _delta = unemployeds2 - unemployeds1;

            // Index 50 of the data list, eighth BySocialState row.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.Unemployeds;
            reportData.FirstYearValue = (int)unemployeds1;
            reportData.SecondYearValue = (int)unemployeds2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //9
            _ShowProgress(Resource.PupilsStudents, year1, step++, stepCount);
            // Steps 101 and 102 of 164, PupilsStudentsOID.
            var pupilsStudents1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.PupilsStudentsOID, 1);
            _ShowProgress(Resource.PupilsStudents, year2, step++, stepCount);
            var pupilsStudents2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.PupilsStudentsOID, 2);

            if (pupilsStudents1 != 0)
            {
                // For example, 75 then 90 gives 120.0.
                _percent = Math.Round((((double)pupilsStudents2 / pupilsStudents1) * 100), 1);
            }
            else
            {
                _percent = (double)pupilsStudents1;
            }
            _delta = pupilsStudents2 - pupilsStudents1;

            // Index 51 of the data list, ninth BySocialState row.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.PupilsStudents;
            reportData.FirstYearValue = (int)pupilsStudents1;
            reportData.SecondYearValue = (int)pupilsStudents2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //10
            _ShowProgress(Resource.ServingInReligiousOrganizations, year1, step++, stepCount);
            // Steps 103 and 104 of 164, ServingInReligiousOrganizationsOID.
            var servingInReligiousOrganizations1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.ServingInReligiousOrganizationsOID, 1);
            _ShowProgress(Resource.ServingInReligiousOrganizations, year2, step++, stepCount);
            var servingInReligiousOrganizations2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.ServingInReligiousOrganizationsOID, 2);

            if (servingInReligiousOrganizations1 != 0)
            {
                // For example, 6 then 2 gives 33.333..., which rounds to 33.3.
                _percent = Math.Round((((double)servingInReligiousOrganizations2 / servingInReligiousOrganizations1) * 100), 1);
            }
            else
            {
                _percent = (double)servingInReligiousOrganizations1;
            }
            _delta = servingInReligiousOrganizations2 - servingInReligiousOrganizations1;

            // Index 52 of the data list, tenth BySocialState row.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.ServingInReligiousOrganizations;
            reportData.FirstYearValue = (int)servingInReligiousOrganizations1;
            reportData.SecondYearValue = (int)servingInReligiousOrganizations2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //11
            _ShowProgress(Resource.PersonalitiesWhoLackTheWill, year1, step++, stepCount);
            // Steps 105 and 106 of 164, PersonalitiesWhoLackTheWillOID, the last status query.
            var personalitiesWhoLackTheWill1 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.PersonalitiesWhoLackTheWillOID, 1);
            _ShowProgress(Resource.PersonalitiesWhoLackTheWill, year2, step++, stepCount);
            var personalitiesWhoLackTheWill2 = _DocQueries.GetDocumentCountByAutorStatus(PhysicalPersonSchema.Status.Objects.PersonalitiesWhoLackTheWillOID, 2);

            if (personalitiesWhoLackTheWill1 != 0)
            {
                // For example, 9 then 8 gives 88.888..., which rounds to 88.9.
                _percent = Math.Round((((double)personalitiesWhoLackTheWill2 / personalitiesWhoLackTheWill1) * 100), 1);
            }
            else
            {
                _percent = (double)personalitiesWhoLackTheWill1;
            }
            _delta = personalitiesWhoLackTheWill2 - personalitiesWhoLackTheWill1;

            // Index 53 of the data list, eleventh BySocialState row.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.PersonalitiesWhoLackTheWill;
            reportData.FirstYearValue = (int)personalitiesWhoLackTheWill1;
            reportData.SecondYearValue = (int)personalitiesWhoLackTheWill2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //12
            var other1 = allPhisicalPersons1 - (seniors1 + employees1 + peasants1 + employeesOfPublicSector1 + stateEmployees1 + militaries1 + entrepreneurs1 + unemployeds1 + pupilsStudents1 + servingInReligiousOrganizations1 + personalitiesWhoLackTheWill1);
            // Period-2 remainder: the total minus the eleven status counts, matching other1 just
            // above. This row runs no query and no _ShowProgress, which is why stepCount has no
            // step for it, and a status row added above needs its variable in both sums.
            var other2 = allPhisicalPersons2 - (seniors2 + employees2 + peasants2 + employeesOfPublicSector2 + stateEmployees2 + militaries2 + entrepreneurs2 + unemployeds2 + pupilsStudents2 + servingInReligiousOrganizations2 + personalitiesWhoLackTheWill2);

            // Zero means the eleven statuses cover the whole total. A sum above the total gives a
            // negative value that is used as is.
            if (other1 != 0)
            {
                // For example, a total of 100 with statuses summing to 85 gives 15, and a total of
                // 120 with 96 gives 24, so the result is 24 / 15 * 100 = 160.0.
                _percent = Math.Round((((double)other2 / other1) * 100), 1);
            }
            else
            {
                _percent = (double)other1;
            }
            _delta = other2 - other1;

            // Index 54 of the data list and the last BySocialState row. It uses the Others label,
            // not the OtherCategories label of the category remainder.
            reportData = new ReportData();
            reportData.GroupID = "BySocialState";
            reportData.DisplayName = Resource.Others;
            reportData.FirstYearValue = (int)other1;
            reportData.SecondYearValue = (int)other2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //Header
            reportSimpleSettings = new ReportSettings();
            // Settings entry 7: the heading for the BySocialState group.
            reportSimpleSettings.GroupID = "BySocialState";
            reportSimpleSettings.DisplayName = Resource.BySocialStateText;
            resultReportSettings.Add(reportSimpleSettings);
            #endregion

            #region ПО РЕЗУЛЬТАТУ
            //1
            _ShowProgress(Resource.Positively, year1, step++, stepCount);
            // Steps 107 and 108 of 164. Result counts pass a CitizenRequestResult identifier to
            // GetDocumentCountByRequestResult.
            var positively1 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.PositivelyOID, 1);
            _ShowProgress(Resource.Positively, year2, step++, stepCount);
            var positively2 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.PositivelyOID, 2);

            if (positively1 != 0)
            {
                // For example, 80 then 68 gives 85.0.
                _percent = Math.Round((((double)positively2 / positively1) * 100), 1);
            }
            else
            {
                _percent = (double)positively1;
            }
            _delta = positively2 - positively1;

            // Index 55 of the data list and the first of the six ByResult rows.
            reportData = new ReportData();
            reportData.GroupID = "ByResult";
            reportData.DisplayName = Resource.Positively;
            reportData.FirstYearValue = (int)positively1;
            reportData.SecondYearValue = (int)positively2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //2
            _ShowProgress(Resource.Rejected, year1, step++, stepCount);
            // Steps 109 and 110 of 164, RejectedOID.
            var rejected1 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.RejectedOID, 1);
            _ShowProgress(Resource.Rejected, year2, step++, stepCount);
            var rejected2 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.RejectedOID, 2);

            if (rejected1 != 0)
            {
                // For example, 7 then 9 gives 128.571..., which rounds to 128.6.
                _percent = Math.Round((((double)rejected2 / rejected1) * 100), 1);
            }
            else
            {
                _percent = (double)rejected1;
            }
            _delta = rejected2 - rejected1;

            // Index 56 of the data list, second ByResult row.
            reportData = new ReportData();
            reportData.GroupID = "ByResult";
            reportData.DisplayName = Resource.Rejected;
            reportData.FirstYearValue = (int)rejected1;
            reportData.SecondYearValue = (int)rejected2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //3
            _ShowProgress(Resource.Clarified, year1, step++, stepCount);
            // Steps 111 and 112 of 164, ClarifiedOID.
            var clarified1 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.ClarifiedOID, 1);
            _ShowProgress(Resource.Clarified, year2, step++, stepCount);
            var clarified2 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.ClarifiedOID, 2);

            if (clarified1 != 0)
            {
                // For example, 48 then 50 gives 104.166..., which rounds to 104.2.
                _percent = Math.Round((((double)clarified2 / clarified1) * 100), 1);
            }
            else
            {
                _percent = (double)clarified1;
            }
            _delta = clarified2 - clarified1;

            // Index 57 of the data list, third ByResult row.
            reportData = new ReportData();
            reportData.GroupID = "ByResult";
            reportData.DisplayName = Resource.Clarified;
            reportData.FirstYearValue = (int)clarified1;
            reportData.SecondYearValue = (int)clarified2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //4
            _ShowProgress(Resource.TreatmentReturnedToTheAuthor, year1, step++, stepCount);
            // Steps 113 and 114 of 164, TreatmentReturnedToTheAuthorOID.
            var treatmentReturnedToTheAuthor1 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.TreatmentReturnedToTheAuthorOID, 1);
            _ShowProgress(Resource.TreatmentReturnedToTheAuthor, year2, step++, stepCount);
            var treatmentReturnedToTheAuthor2 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.TreatmentReturnedToTheAuthorOID, 2);

            if (treatmentReturnedToTheAuthor1 != 0)
            {
                // For example, 2 then 0 gives 0.0 in this branch, and the delta is "-2.0".
                _percent = Math.Round((((double)treatmentReturnedToTheAuthor2 / treatmentReturnedToTheAuthor1) * 100), 1);
            }
            else
            {
                _percent = (double)treatmentReturnedToTheAuthor1;
            }
            _delta = treatmentReturnedToTheAuthor2 - treatmentReturnedToTheAuthor1;

            // Index 58 of the data list, fourth ByResult row.
            reportData = new ReportData();
            reportData.GroupID = "ByResult";
            reportData.DisplayName = Resource.TreatmentReturnedToTheAuthor;
            reportData.FirstYearValue = (int)treatmentReturnedToTheAuthor1;
            reportData.SecondYearValue = (int)treatmentReturnedToTheAuthor2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //5
            _ShowProgress(Resource.AppealSenttoTheProper, year1, step++, stepCount);
            // Steps 115 and 116 of 164, AppealSenttoTheProperOID.
            var appealSenttoTheProper1 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.AppealSenttoTheProperOID, 1);
            _ShowProgress(Resource.AppealSenttoTheProper, year2, step++, stepCount);
            var appealSenttoTheProper2 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.AppealSenttoTheProperOID, 2);

            if (appealSenttoTheProper1 != 0)
            {
                // For example, 13 then 20 gives 153.846..., which rounds to 153.8.
                _percent = Math.Round((((double)appealSenttoTheProper2 / appealSenttoTheProper1) * 100), 1);
            }
            else
            {
                _percent = (double)appealSenttoTheProper1;
            }
            _delta = appealSenttoTheProper2 - appealSenttoTheProper1;

            // Index 59 of the data list, fifth ByResult row.
            reportData = new ReportData();
            reportData.GroupID = "ByResult";
            reportData.DisplayName = Resource.AppealSenttoTheProper;
            reportData.FirstYearValue = (int)appealSenttoTheProper1;
            reportData.SecondYearValue = (int)appealSenttoTheProper2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //6
            _ShowProgress(Resource.TreatmentIsNotSubjectToReviewInAccordanceWithArticles, year1, step++, stepCount);
            // Steps 117 and 118 of 164, TreatmentIsNotSubjectToReviewInAccordanceWithArticlesOID,
            // the last ByResult pair.
            var treatmentIsNotSubjectToReviewInAccordanceWithArticles1 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.TreatmentIsNotSubjectToReviewInAccordanceWithArticlesOID, 1);
            _ShowProgress(Resource.TreatmentIsNotSubjectToReviewInAccordanceWithArticles, year2, step++, stepCount);
            var treatmentIsNotSubjectToReviewInAccordanceWithArticles2 = _DocQueries.GetDocumentCountByRequestResult(Queries.CitizenRequestResult.TreatmentIsNotSubjectToReviewInAccordanceWithArticlesOID, 2);

            if (treatmentIsNotSubjectToReviewInAccordanceWithArticles1 != 0)
            {
                // For example, 1 then 4 gives 400.0.
                _percent = Math.Round((((double)treatmentIsNotSubjectToReviewInAccordanceWithArticles2 / treatmentIsNotSubjectToReviewInAccordanceWithArticles1) * 100), 1);
            }
            else
            {
                _percent = (double)treatmentIsNotSubjectToReviewInAccordanceWithArticles1;
            }
            _delta = treatmentIsNotSubjectToReviewInAccordanceWithArticles2 - treatmentIsNotSubjectToReviewInAccordanceWithArticles1;

            // Index 60 of the data list and the last ByResult row.
            reportData = new ReportData();
            reportData.GroupID = "ByResult";
            reportData.DisplayName = Resource.TreatmentIsNotSubjectToReviewInAccordanceWithArticles;
            reportData.FirstYearValue = (int)treatmentIsNotSubjectToReviewInAccordanceWithArticles1;
            reportData.SecondYearValue = (int)treatmentIsNotSubjectToReviewInAccordanceWithArticles2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //Header
            reportSimpleSettings = new ReportSettings();
            // Settings entry 8: the heading for the ByResult group. This group has no remainder
            // row, so requests with results other than the six listed are not shown in it.
            reportSimpleSettings.GroupID = "ByResult";
            reportSimpleSettings.DisplayName = Resource.OnResultText;
            resultReportSettings.Add(reportSimpleSettings);
            #endregion

            #region KWESTIONARIUSZ
            //1
            _ShowProgress(Resource.IndustrialPolicy, year1, step++, stepCount);
            // Steps 119 and 120 of 164. GetDocumentCountByCodificator takes a code string, then
            // the period index, then a CodifierContent value, so the period sits in the middle,
            // unlike the other count methods.
            var industrialPolicy1 = _DocQueries.GetDocumentCountByCodificator("7", 1, Queries.CodifierContent.IndustrialPolicy);
            _ShowProgress(Resource.IndustrialPolicy, year2, step++, stepCount);
            var industrialPolicy2 = _DocQueries.GetDocumentCountByCodificator("7", 2, Queries.CodifierContent.IndustrialPolicy);

            if (industrialPolicy1 != 0)
            {
                // For example, 90 then 63 gives 70.0, and the delta is "-27.0".
                _percent = Math.Round((((double)industrialPolicy2 / industrialPolicy1) * 100), 1);
            }
            else
            {
                _percent = (double)industrialPolicy1;
            }
            _delta = industrialPolicy2 - industrialPolicy1;

            // Index 61 of the data list and the first of the twenty-three ByCodifier rows.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.IndustrialPolicy;
            reportData.FirstYearValue = (int)industrialPolicy1;
            reportData.SecondYearValue = (int)industrialPolicy2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //2
            _ShowProgress(Resource.AgriculturalPolicyAndLandRelations, year1, step++, stepCount);
            // Steps 121 and 122 of 164, CodifierContent.AgriculturalPolicyAndLandRelations with
            // its own code literal, used for both periods.
            var agriculturalPolicyAndLandRelations1 = _DocQueries.GetDocumentCountByCodificator("35", 1, Queries.CodifierContent.AgriculturalPolicyAndLandRelations);
            _ShowProgress(Resource.AgriculturalPolicyAndLandRelations, year2, step++, stepCount);
            var agriculturalPolicyAndLandRelations2 = _DocQueries.GetDocumentCountByCodificator("35", 2, Queries.CodifierContent.AgriculturalPolicyAndLandRelations);

            if (agriculturalPolicyAndLandRelations1 != 0)
            {
                // For example, 36 then 30 gives 83.333..., which rounds to 83.3.
                _percent = Math.Round((((double)agriculturalPolicyAndLandRelations2 / agriculturalPolicyAndLandRelations1) * 100), 1);
            }
            else
            {
                _percent = (double)agriculturalPolicyAndLandRelations1;
            }
            _delta = agriculturalPolicyAndLandRelations2 - agriculturalPolicyAndLandRelations1;

            // Index 62 of the data list, second ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.AgriculturalPolicyAndLandRelations;
            reportData.FirstYearValue = (int)agriculturalPolicyAndLandRelations1;
            reportData.SecondYearValue = (int)agriculturalPolicyAndLandRelations2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //3
            _ShowProgress(Resource.TransportAndCommunications, year1, step++, stepCount);
            // Steps 123 and 124 of 164, CodifierContent.TransportAndCommunications.
            var transportAndCommunications1 = _DocQueries.GetDocumentCountByCodificator("9", 1, Queries.CodifierContent.TransportAndCommunications);
            _ShowProgress(Resource.TransportAndCommunications, year2, step++, stepCount);
            var transportAndCommunications2 = _DocQueries.GetDocumentCountByCodificator("9", 2, Queries.CodifierContent.TransportAndCommunications);

            if (transportAndCommunications1 != 0)
            {
                // For example, 11 then 16 gives 145.454..., which rounds to 145.5.
                _percent = Math.Round((((double)transportAndCommunications2 / transportAndCommunications1) * 100), 1);
            }
            else
            {
                _percent = (double)transportAndCommunications1;
            }
            _delta = transportAndCommunications2 - transportAndCommunications1;

            // Index 63 of the data list, third ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.TransportAndCommunications;
            reportData.FirstYearValue = (int)transportAndCommunications1;
            reportData.SecondYearValue = (int)transportAndCommunications2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //4
            _ShowProgress(Resource.EconomicPricingInvestment, year1, step++, stepCount);
            // Steps 125 and 126 of 164. The code argument here is an empty literal, forwarded
            // unchanged together with CodifierContent.EconomicPricingInvestment. Both periods pass
            // the same pair.
            var economicPricingInvestment1 = _DocQueries.GetDocumentCountByCodificator("", 1, Queries.CodifierContent.EconomicPricingInvestment);
            _ShowProgress(Resource.EconomicPricingInvestment, year2, step++, stepCount);
            var economicPricingInvestment2 = _DocQueries.GetDocumentCountByCodificator("", 2, Queries.CodifierContent.EconomicPricingInvestment);

            if (economicPricingInvestment1 != 0)
            {
                // For example, 28 then 31 gives 110.714..., which rounds to 110.7.
                _percent = Math.Round((((double)economicPricingInvestment2 / economicPricingInvestment1) * 100), 1);
            }
            else
            {
                _percent = (double)economicPricingInvestment1;
            }
            _delta = economicPricingInvestment2 - economicPricingInvestment1;

            // Index 64 of the data list, fourth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.EconomicPricingInvestment;
            reportData.FirstYearValue = (int)economicPricingInvestment1;
            reportData.SecondYearValue = (int)economicPricingInvestment2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //5
            _ShowProgress(Resource.FinancialTaxAndCustomsPolicy, year1, step++, stepCount);
            // Steps 127 and 128 of 164, CodifierContent.FinancialTaxAndCustomsPolicy, again with
            // an empty code literal.
            var financialTaxAndCustomsPolicy1 = _DocQueries.GetDocumentCountByCodificator("", 1, Queries.CodifierContent.FinancialTaxAndCustomsPolicy);
            _ShowProgress(Resource.FinancialTaxAndCustomsPolicy, year2, step++, stepCount);
            var financialTaxAndCustomsPolicy2 = _DocQueries.GetDocumentCountByCodificator("", 2, Queries.CodifierContent.FinancialTaxAndCustomsPolicy);

            if (financialTaxAndCustomsPolicy1 != 0)
            {
                // For example, 52 then 47 gives 90.384..., which rounds to 90.4.
                _percent = Math.Round((((double)financialTaxAndCustomsPolicy2 / financialTaxAndCustomsPolicy1) * 100), 1);
            }
            else
            {
                _percent = (double)financialTaxAndCustomsPolicy1;
            }
            _delta = financialTaxAndCustomsPolicy2 - financialTaxAndCustomsPolicy1;

            // Index 65 of the data list, fifth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.FinancialTaxAndCustomsPolicy;
            reportData.FirstYearValue = (int)financialTaxAndCustomsPolicy1;
            reportData.SecondYearValue = (int)financialTaxAndCustomsPolicy2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);        
            //6
            _ShowProgress(Resource.SocialProtection, year1, step++, stepCount);
            // Steps 129 and 130 of 164, CodifierContent.SocialProtection.
            var socialProtection1 = _DocQueries.GetDocumentCountByCodificator("20", 1, Queries.CodifierContent.SocialProtection);
            _ShowProgress(Resource.SocialProtection, year2, step++, stepCount);
            var socialProtection2 = _DocQueries.GetDocumentCountByCodificator("20", 2, Queries.CodifierContent.SocialProtection);

            if (socialProtection1 != 0)
            {
                // For example, 150 then 171 gives 114.0 and a delta of "21.0".
                _percent = Math.Round((((double)socialProtection2 / socialProtection1) * 100), 1);
            }
            else
            {
                _percent = (double)socialProtection1;
            }
            _delta = socialProtection2 - socialProtection1;

            // Index 66 of the data list, sixth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.SocialProtection;
            reportData.FirstYearValue = (int)socialProtection1;
            reportData.SecondYearValue = (int)socialProtection2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);       
            //7
            _ShowProgress(Resource.JobAndSalary, year1, step++, stepCount);
            // Steps 131 and 132 of 164, CodifierContent.JobAndSalary.
            var jobAndSalary1 = _DocQueries.GetDocumentCountByCodificator("19", 1, Queries.CodifierContent.JobAndSalary);
            _ShowProgress(Resource.JobAndSalary, year2, step++, stepCount);
            var jobAndSalary2 = _DocQueries.GetDocumentCountByCodificator("19", 2, Queries.CodifierContent.JobAndSalary);

            if (jobAndSalary1 != 0)
            {
                // For example, 23 then 30 gives 130.434..., which rounds to 130.4.
                _percent = Math.Round((((double)jobAndSalary2 / jobAndSalary1) * 100), 1);
            }
            else
            {
                _percent = (double)jobAndSalary1;
            }
            _delta = jobAndSalary2 - jobAndSalary1;

            // Index 67 of the data list, seventh ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.JobAndSalary;
            reportData.FirstYearValue = (int)jobAndSalary1;
            reportData.SecondYearValue = (int)jobAndSalary2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);       
            //8
            _ShowProgress(Resource.HealthProtection, year1, step++, stepCount);
            // Steps 133 and 134 of 164, CodifierContent.HealthProtection.
            var healthProtection1 = _DocQueries.GetDocumentCountByCodificator("18", 1, Queries.CodifierContent.HealthProtection);
            _ShowProgress(Resource.HealthProtection, year2, step++, stepCount);
            var healthProtection2 = _DocQueries.GetDocumentCountByCodificator("18", 2, Queries.CodifierContent.HealthProtection);

            if (healthProtection1 != 0)
            {
                // For example, 64 then 56 gives 87.5.
                _percent = Math.Round((((double)healthProtection2 / healthProtection1) * 100), 1);
            }
            else
            {
                _percent = (double)healthProtection1;
            }
            _delta = healthProtection2 - healthProtection1;

            // Index 68 of the data list, eighth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.HealthProtection;
            reportData.FirstYearValue = (int)healthProtection1;
            reportData.SecondYearValue = (int)healthProtection2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);       
            //9
            _ShowProgress(Resource.Utilities, year1, step++, stepCount);
            // Steps 135 and 136 of 164. The Utilities label is paired with
            // CodifierContent.PublicUtilities.
            var utilities1 = _DocQueries.GetDocumentCountByCodificator("13", 1, Queries.CodifierContent.PublicUtilities);
            _ShowProgress(Resource.Utilities, year2, step++, stepCount);
            var utilities2 = _DocQueries.GetDocumentCountByCodificator("13", 2, Queries.CodifierContent.PublicUtilities);

            if (utilities1 != 0)
            {
                // For example, 200 then 231 gives 115.5.
                _percent = Math.Round((((double)utilities2 / utilities1) * 100), 1);
            }
            else
            {
                _percent = (double)utilities1;
            }
            _delta = utilities2 - utilities1;

            // Index 69 of the data list, ninth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.Utilities;
            reportData.FirstYearValue = (int)utilities1;
            reportData.SecondYearValue = (int)utilities2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //10
            _ShowProgress(Resource.HousingPolicy, year1, step++, stepCount);
            // Steps 137 and 138 of 164, CodifierContent.HousingPolicy.
            var housingPolicy1 = _DocQueries.GetDocumentCountByCodificator("12", 1, Queries.CodifierContent.HousingPolicy);
            _ShowProgress(Resource.HousingPolicy, year2, step++, stepCount);
            var housingPolicy2 = _DocQueries.GetDocumentCountByCodificator("12", 2, Queries.CodifierContent.HousingPolicy);

            if (housingPolicy1 != 0)
            {
                // For example, 10 then 3 gives 30.0, and the delta is "-7.0".
                _percent = Math.Round((((double)housingPolicy2 / housingPolicy1) * 100), 1);
            }
            else
            {
                _percent = (double)housingPolicy1;
            }
            _delta = housingPolicy2 - housingPolicy1;

            // Index 70 of the data list, tenth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.HousingPolicy;
            reportData.FirstYearValue = (int)housingPolicy1;
            reportData.SecondYearValue = (int)housingPolicy2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //11
            _ShowProgress(Resource.EnvironmentAndNaturalResources, year1, step++, stepCount);
            // Steps 139 and 140 of 164, CodifierContent.EnvironmentAndNaturalResources.
            var environmentAndNaturalResources1 = _DocQueries.GetDocumentCountByCodificator("11", 1, Queries.CodifierContent.EnvironmentAndNaturalResources);
            _ShowProgress(Resource.EnvironmentAndNaturalResources, year2, step++, stepCount);
            var environmentAndNaturalResources2 = _DocQueries.GetDocumentCountByCodificator("11", 2, Queries.CodifierContent.EnvironmentAndNaturalResources);

            if (environmentAndNaturalResources1 != 0)
            {
                // For example, 12 then 1 gives 8.333..., which rounds to 8.3.
                _percent = Math.Round((((double)environmentAndNaturalResources2 / environmentAndNaturalResources1) * 100), 1);
            }
            else
            {
                _percent = (double)environmentAndNaturalResources1;
            }
            _delta = environmentAndNaturalResources2 - environmentAndNaturalResources1;

            // Index 71 of the data list, eleventh ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.EnvironmentAndNaturalResources;
            reportData.FirstYearValue = (int)environmentAndNaturalResources1;
            reportData.SecondYearValue = (int)environmentAndNaturalResources2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //12
            _ShowProgress(Resource.LawEnforcementAndPolicing, year1, step++, stepCount);
            // Steps 141 and 142 of 164, CodifierContent.LawEnforcementAndPolicing.
            var lawEnforcementAndPolicing1 = _DocQueries.GetDocumentCountByCodificator("21", 1, Queries.CodifierContent.LawEnforcementAndPolicing);
            _ShowProgress(Resource.LawEnforcementAndPolicing, year2, step++, stepCount);
            var lawEnforcementAndPolicing2 = _DocQueries.GetDocumentCountByCodificator("21", 2, Queries.CodifierContent.LawEnforcementAndPolicing);

            if (lawEnforcementAndPolicing1 != 0)
            {
                // For example, 5 then 7 gives 140.0.
                _percent = Math.Round((((double)lawEnforcementAndPolicing2 / lawEnforcementAndPolicing1) * 100), 1);
            }
            else
            {
                _percent = (double)lawEnforcementAndPolicing1;
            }
            _delta = lawEnforcementAndPolicing2 - lawEnforcementAndPolicing1;

            // Index 72 of the data list, twelfth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.LawEnforcementAndPolicing;
            reportData.FirstYearValue = (int)lawEnforcementAndPolicing1;
            reportData.SecondYearValue = (int)lawEnforcementAndPolicing2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //13
            _ShowProgress(Resource.FamiliesChildrenYouth, year1, step++, stepCount);
            // Steps 143 and 144 of 164, CodifierContent.FamiliesChildrenYouth with an empty code
            // literal.
            var familiesChildrenYouth1 = _DocQueries.GetDocumentCountByCodificator("", 1, Queries.CodifierContent.FamiliesChildrenYouth);
            _ShowProgress(Resource.FamiliesChildrenYouth, year2, step++, stepCount);
            var familiesChildrenYouth2 = _DocQueries.GetDocumentCountByCodificator("", 2, Queries.CodifierContent.FamiliesChildrenYouth);

            if (familiesChildrenYouth1 != 0)
            {
                // For example, 18 then 25 gives 138.888..., which rounds to 138.9.
                _percent = Math.Round((((double)familiesChildrenYouth2 / familiesChildrenYouth1) * 100), 1);
            }
            else
            {
                _percent = (double)familiesChildrenYouth1;
            }
            _delta = familiesChildrenYouth2 - familiesChildrenYouth1;

            // Index 73 of the data list, thirteenth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.FamiliesChildrenYouth;
            reportData.FirstYearValue = (int)familiesChildrenYouth1;
            reportData.SecondYearValue = (int)familiesChildrenYouth2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //14
            _ShowProgress(Resource.CultureAndHeritageTourism, year1, step++, stepCount);
            // Steps 145 and 146 of 164, CodifierContent.CultureAndHeritageTourism.
            var cultureAndHeritageTourism1 = _DocQueries.GetDocumentCountByCodificator("17", 1, Queries.CodifierContent.CultureAndHeritageTourism);
            _ShowProgress(Resource.CultureAndHeritageTourism, year2, step++, stepCount);
            var cultureAndHeritageTourism2 = _DocQueries.GetDocumentCountByCodificator("17", 2, Queries.CodifierContent.CultureAndHeritageTourism);

            if (cultureAndHeritageTourism1 != 0)
            {
                // For example, 6 then 13 gives 216.666..., which rounds to 216.7.
                _percent = Math.Round((((double)cultureAndHeritageTourism2 / cultureAndHeritageTourism1) * 100), 1);
            }
            else
            {
                _percent = (double)cultureAndHeritageTourism1;
            }
            _delta = cultureAndHeritageTourism2 - cultureAndHeritageTourism1;

            // Index 74 of the data list, fourteenth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.CultureAndHeritageTourism;
            reportData.FirstYearValue = (int)cultureAndHeritageTourism1;
            reportData.SecondYearValue = (int)cultureAndHeritageTourism2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //15
            _ShowProgress(Resource.EducationScience, year1, step++, stepCount);
            // Steps 147 and 148 of 164, CodifierContent.EducationScience.
            var educationScience1 = _DocQueries.GetDocumentCountByCodificator("16", 1, Queries.CodifierContent.EducationScience);
            _ShowProgress(Resource.EducationScience, year2, step++, stepCount);
            var educationScience2 = _DocQueries.GetDocumentCountByCodificator("16", 2, Queries.CodifierContent.EducationScience);

            if (educationScience1 != 0)
            {
                // For example, 41 then 40 gives 97.560..., which rounds to 97.6.
                _percent = Math.Round((((double)educationScience2 / educationScience1) * 100), 1);
            }
            else
            {
                _percent = (double)educationScience1;
            }
            _delta = educationScience2 - educationScience1;

            // Index 75 of the data list, fifteenth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.EducationScience;
            reportData.FirstYearValue = (int)educationScience1;
            reportData.SecondYearValue = (int)educationScience2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //16
            _ShowProgress(Resource.InformationPolicyMedia, year1, step++, stepCount);
            // Steps 149 and 150 of 164, CodifierContent.InformationPolicyMedia with an empty code
            // literal.
            var informationPolicyMedia1 = _DocQueries.GetDocumentCountByCodificator("", 1, Queries.CodifierContent.InformationPolicyMedia);
            _ShowProgress(Resource.InformationPolicyMedia, year2, step++, stepCount);
            var informationPolicyMedia2 = _DocQueries.GetDocumentCountByCodificator("", 2, Queries.CodifierContent.InformationPolicyMedia);

            if (informationPolicyMedia1 != 0)
            {
                // Skipped for a zero first count. For example, 0 then 7 gives Percent "0.0" and
                // Delta "7.0".
                _percent = Math.Round((((double)informationPolicyMedia2 / informationPolicyMedia1) * 100), 1);
            }
            else
            {
                _percent = (double)informationPolicyMedia1;
            }
            _delta = informationPolicyMedia2 - informationPolicyMedia1;

            // Index 76 of the data list, sixteenth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.InformationPolicyMedia;
            reportData.FirstYearValue = (int)informationPolicyMedia1;
            reportData.SecondYearValue = (int)informationPolicyMedia2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //17
            _ShowProgress(Resource.ActivitiesOfCivicAssociationsReligionAndInterfaithRelations, year1, step++, stepCount);
            // Steps 151 and 152 of 164. The Resource label and the CodifierContent member have
            // different names, so searching for one name finds only half of this row.
            var activitiesOfCivicAssociationsReligionAndInterfaithRelations1 = _DocQueries.GetDocumentCountByCodificator("26", 1, Queries.CodifierContent.ActivityCivicAssociationsReligiousAndInterdenominationalRelations);
            _ShowProgress(Resource.ActivitiesOfCivicAssociationsReligionAndInterfaithRelations, year2, step++, stepCount);
            var activitiesOfCivicAssociationsReligionAndInterfaithRelations2 = _DocQueries.GetDocumentCountByCodificator("26", 2, Queries.CodifierContent.ActivityCivicAssociationsReligiousAndInterdenominationalRelations);

            if (activitiesOfCivicAssociationsReligionAndInterfaithRelations1 != 0)
            {
                // For example, 3 then 7 gives 233.333..., which rounds to 233.3.
                _percent = Math.Round((((double)activitiesOfCivicAssociationsReligionAndInterfaithRelations2 / activitiesOfCivicAssociationsReligionAndInterfaithRelations1) * 100), 1);
            }
            else
            {
                _percent = (double)activitiesOfCivicAssociationsReligionAndInterfaithRelations1;
            }
            _delta = activitiesOfCivicAssociationsReligionAndInterfaithRelations2 - activitiesOfCivicAssociationsReligionAndInterfaithRelations1;

            // Index 77 of the data list, seventeenth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.ActivitiesOfCivicAssociationsReligionAndInterfaithRelations;
            reportData.FirstYearValue = (int)activitiesOfCivicAssociationsReligionAndInterfaithRelations1;
            reportData.SecondYearValue = (int)activitiesOfCivicAssociationsReligionAndInterfaithRelations2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //18
            _ShowProgress(Resource.ActivityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine, year1, step++, stepCount);
            // Steps 153 and 154 of 164. Here the label and the CodifierContent member share the
            // same name.
            var activityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine1 = _DocQueries.GetDocumentCountByCodificator("29", 1, Queries.CodifierContent.ActivityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine);
            _ShowProgress(Resource.ActivityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine, year2, step++, stepCount);
            var activityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine2 = _DocQueries.GetDocumentCountByCodificator("29", 2, Queries.CodifierContent.ActivityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine);

            if (activityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine1 != 0)
            {
                // For example, 100 then 87 gives 87.0, and the delta is "-13.0".
                _percent = Math.Round((((double)activityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine2 / activityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine1) * 100), 1);
            }
            else
            {
                _percent = (double)activityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine1;
            }
            _delta = activityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine2 - activityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine1;

            // Index 78 of the data list, eighteenth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.ActivityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine;
            reportData.FirstYearValue = (int)activityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine1;
            reportData.SecondYearValue = (int)activityOfVerkhovnaRadaUkrainePresidentAndCabinetMinistersUkraine2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //19
            _ShowProgress(Resource.ActivitiesOfCentralBodiesOfExecutivePower, year1, step++, stepCount);
            // Steps 155 and 156 of 164, CodifierContent.ActivityOfCentralBodiesOfExecutivePower
            // with an empty code literal.
            var activitiesOfCentralBodiesOfExecutivePower1 = _DocQueries.GetDocumentCountByCodificator("", 1, Queries.CodifierContent.ActivityOfCentralBodiesOfExecutivePower);
            _ShowProgress(Resource.ActivitiesOfCentralBodiesOfExecutivePower, year2, step++, stepCount);
            var activitiesOfCentralBodiesOfExecutivePower2 = _DocQueries.GetDocumentCountByCodificator("", 2, Queries.CodifierContent.ActivityOfCentralBodiesOfExecutivePower);

            if (activitiesOfCentralBodiesOfExecutivePower1 != 0)
            {
                // For example, 14 then 16 gives 114.285..., which rounds to 114.3.
                _percent = Math.Round((((double)activitiesOfCentralBodiesOfExecutivePower2 / activitiesOfCentralBodiesOfExecutivePower1) * 100), 1);
            }
            else
            {
                _percent = (double)activitiesOfCentralBodiesOfExecutivePower1;
            }
            _delta = activitiesOfCentralBodiesOfExecutivePower2 - activitiesOfCentralBodiesOfExecutivePower1;

            // Index 79 of the data list, nineteenth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.ActivitiesOfCentralBodiesOfExecutivePower;
            reportData.FirstYearValue = (int)activitiesOfCentralBodiesOfExecutivePower1;
            reportData.SecondYearValue = (int)activitiesOfCentralBodiesOfExecutivePower2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //20
            _ShowProgress(Resource.ActivitiesOfLocalExecutiveBodies, year1, step++, stepCount);
            // Steps 157 and 158 of 164. This row counts
            // CodifierContent.ActivityLocalAuthoritiesAndLocalAuthorities, while the next row,
            // labelled TheActivitiesOfLocalAuthorities, counts ActivityOfLocalAuthorities, so the
            // two are easy to swap when editing.
            var activitiesOfLocalExecutiveBodies1 = _DocQueries.GetDocumentCountByCodificator("23", 1, Queries.CodifierContent.ActivityLocalAuthoritiesAndLocalAuthorities);
            _ShowProgress(Resource.ActivitiesOfLocalExecutiveBodies, year2, step++, stepCount);
            var activitiesOfLocalExecutiveBodies2 = _DocQueries.GetDocumentCountByCodificator("23", 2, Queries.CodifierContent.ActivityLocalAuthoritiesAndLocalAuthorities);

            if (activitiesOfLocalExecutiveBodies1 != 0)
            {
                // For example, 19 then 20 gives 105.263..., which rounds to 105.3.
                _percent = Math.Round((((double)activitiesOfLocalExecutiveBodies2 / activitiesOfLocalExecutiveBodies1) * 100), 1);
            }
            else
            {
                _percent = (double)activitiesOfLocalExecutiveBodies1;
            }
            _delta = activitiesOfLocalExecutiveBodies2 - activitiesOfLocalExecutiveBodies1;

            // Index 80 of the data list, twentieth ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.ActivitiesOfLocalExecutiveBodies;
            reportData.FirstYearValue = (int)activitiesOfLocalExecutiveBodies1;
            reportData.SecondYearValue = (int)activitiesOfLocalExecutiveBodies2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //21
            _ShowProgress(Resource.TheActivitiesOfLocalAuthorities, year1, step++, stepCount);
            // Steps 159 and 160 of 164, CodifierContent.ActivityOfLocalAuthorities with an empty
            // code literal.
            var activitiesOfLocalAuthorities1 = _DocQueries.GetDocumentCountByCodificator("", 1, Queries.CodifierContent.ActivityOfLocalAuthorities);
            _ShowProgress(Resource.TheActivitiesOfLocalAuthorities, year2, step++, stepCount);
            var activitiesOfLocalAuthorities2 = _DocQueries.GetDocumentCountByCodificator("", 2, Queries.CodifierContent.ActivityOfLocalAuthorities);

            if (activitiesOfLocalAuthorities1 != 0)
            {
                // For example, 8 then 11 gives 137.5.
                _percent = Math.Round((((double)activitiesOfLocalAuthorities2 / activitiesOfLocalAuthorities1) * 100), 1);
            }
            else
            {
                _percent = (double)activitiesOfLocalAuthorities1;
            }
            _delta = activitiesOfLocalAuthorities2 - activitiesOfLocalAuthorities1;

            // Index 81 of the data list, twenty-first ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.TheActivitiesOfLocalAuthorities;
            reportData.FirstYearValue = (int)activitiesOfLocalAuthorities1;
            reportData.SecondYearValue = (int)activitiesOfLocalAuthorities2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //22
            _ShowProgress(Resource.DefenseSovereigntyInterstateAndInternationalRelations, year1, step++, stepCount);
            // Steps 161 and 162 of 164,
            // CodifierContent.DefensiveSovereigntyIntergovernmentalAndInternationalRelations,
            // shown under the DefenseSovereigntyInterstateAndInternationalRelations label.
            var defenseSovereigntyInterstateAndInternationalRelations1 = _DocQueries.GetDocumentCountByCodificator("", 1, Queries.CodifierContent.DefensiveSovereigntyIntergovernmentalAndInternationalRelations);
            _ShowProgress(Resource.DefenseSovereigntyInterstateAndInternationalRelations, year2, step++, stepCount);
            var defenseSovereigntyInterstateAndInternationalRelations2 = _DocQueries.GetDocumentCountByCodificator("", 2, Queries.CodifierContent.DefensiveSovereigntyIntergovernmentalAndInternationalRelations);

            if (defenseSovereigntyInterstateAndInternationalRelations1 != 0)
            {
                // For example, 47 then 50 gives 106.382..., which rounds to 106.4.
                _percent = Math.Round((((double)defenseSovereigntyInterstateAndInternationalRelations2 / defenseSovereigntyInterstateAndInternationalRelations1) * 100), 1);
            }
            else
            {
                _percent = (double)defenseSovereigntyInterstateAndInternationalRelations1;
            }
            _delta = defenseSovereigntyInterstateAndInternationalRelations2 - defenseSovereigntyInterstateAndInternationalRelations1;

            // Index 82 of the data list, twenty-second ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.DefenseSovereigntyInterstateAndInternationalRelations;
            reportData.FirstYearValue = (int)defenseSovereigntyInterstateAndInternationalRelations1;
            reportData.SecondYearValue = (int)defenseSovereigntyInterstateAndInternationalRelations2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);
            //23
            _ShowProgress(Resource.NationBuildingTheAdministrativeTerritorial, year1, step++, stepCount);
            // Steps 163 and 164, the last progress calls. A Cancel that arrives after the second
            // of them is never checked, so Build runs to the end and sets Finished.
            var nationBuildingTheAdministrativeTerritorial1 = _DocQueries.GetDocumentCountByCodificator("", 1, Queries.CodifierContent.NationBuildingTheAdministrativeTerritorial);
            _ShowProgress(Resource.NationBuildingTheAdministrativeTerritorial, year2, step++, stepCount);
            var nationBuildingTheAdministrativeTerritorial2 = _DocQueries.GetDocumentCountByCodificator("", 2, Queries.CodifierContent.NationBuildingTheAdministrativeTerritorial);

            if (nationBuildingTheAdministrativeTerritorial1 != 0)
            {
                // For example, 33 then 40 gives 121.212..., which rounds to 121.2.
                _percent = Math.Round((((double)nationBuildingTheAdministrativeTerritorial2 / nationBuildingTheAdministrativeTerritorial1) * 100), 1);
            }
            else
            {
                _percent = (double)nationBuildingTheAdministrativeTerritorial1;
            }
            _delta = nationBuildingTheAdministrativeTerritorial2 - nationBuildingTheAdministrativeTerritorial1;

            // Index 83 of the data list and the last ByCodifier row.
            reportData = new ReportData();
            reportData.GroupID = "ByCodifier";
            reportData.DisplayName = Resource.NationBuildingTheAdministrativeTerritorial;
            reportData.FirstYearValue = (int)nationBuildingTheAdministrativeTerritorial1;
            reportData.SecondYearValue = (int)nationBuildingTheAdministrativeTerritorial2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            // По всем обращениям
            if (allPhisicalPersons1 != 0)
            {
                // The total row reuses the two totals fetched at steps 83 and 84, so it adds no
                // query and no progress step. For example, 250 then 275 gives 110.0 and a delta of
                // "25.0".
                _percent = Math.Round((((double)allPhisicalPersons2 / allPhisicalPersons1) * 100), 1);
            }
            else
            {
                _percent = (double)allPhisicalPersons1;
            }
            _delta = allPhisicalPersons2 - allPhisicalPersons1;

            // Index 84, the last of the 85 data rows. It sits inside the codifier section but
            // carries its own "All" group id and has no heading entry.
            reportData = new ReportData();
            reportData.GroupID = "All";
            reportData.DisplayName = Resource.TotalReceivedAppealsText;
            reportData.FirstYearValue = (int)allPhisicalPersons1;
            reportData.SecondYearValue = (int)allPhisicalPersons2;
            reportData.Percent = _percent.ToString("0.0");
            reportData.Delta = _delta.ToString("0.0");
            resultReportDatas.Add(reportData);

            //Header
            reportSimpleSettings = new ReportSettings();
            // Settings entry 9, the tenth and last heading. It is appended after the All row,
            // which does not change the order of the data list.
            reportSimpleSettings.GroupID = "ByCodifier";
            reportSimpleSettings.DisplayName = Resource.MailQuestionText;
            resultReportSettings.Add(reportSimpleSettings);
            #endregion

            //Конец формирования отчета, начало заполнения данных
            ResultReportDatas = resultReportDatas;
            // Both lists are published together only after every row is built. A cancelled or
            // failed run throws before this point and leaves the previous values in place, which
            // are null if Build never finished before.
            ResultReportSettings = resultReportSettings;
            // Set only after both lists are assigned. Build never sets it back to false, so after
            // one finished run it stays true even while a later run is in progress.
            Finished = true;
        }
    }
}
