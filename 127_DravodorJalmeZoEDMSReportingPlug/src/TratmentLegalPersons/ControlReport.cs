/*
 * Model for a control report: a header, the list of row data and the column captions. Each caption
 * property calls LocalizationManager.ApplyLocalizationSettingsToCurrentThread before it reads its
 * resource string, so the lookup runs under those settings on whatever thread reads the caption.
 * The captions are read-only and are looked up again on each access.
 */
using System.Collections.Generic;
using Dravodor.FUIS.Localization;

namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.TratmentLegalPersons
{
    public class ControlReport
    {
        /// <summary>
        /// The constructor creates this list empty, so ControlInformations is never null unless a
        /// caller assigns null.
        /// </summary>
        private List<ControlInformation> _ControlInformations = null;

        #region public methods

        public ControlReport()
        {
            _ControlInformations = new List<ControlInformation>();
        }

        #endregion Ptopertys for report

        #region Public properties
        /// <summary>
        /// Заголовок отчета
        /// </summary>
        public string ReportHeader { get; set; }

        /// <summary>
        /// Список данных
        /// </summary>
        public List<ControlInformation> ControlInformations
        {
            get { return _ControlInformations; }
            // Replaces the whole list; the report then holds the caller's list itself, so later
            // changes to it show up here.
            set { _ControlInformations = value; }
        }

        #endregion Public properties

        #region constants for report localization

        /// <summary>
        /// Заголовок колонки для вывода номера
        /// </summary>
        public string Number
        {
            get
            {
                // Runs on every read and before the resource lookup, so the caption reflects the
                // localization settings at that moment.
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
                return Resource.Header_Number;
            }
        }

        /// <summary>
        /// Заголовок колонки для вывода даты поступления
        /// </summary>
        public string DateIncoming
        {
            get
            {
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
                return Resource.Header_DateIncoming;
            }
        }

        /// <summary>
        /// Заголовок колонки для вывода содержания
        /// </summary>
        public string Content
        {
            get
            {
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
                return Resource.Header_Content;
            }
        }

        /// <summary>
        /// Заголовок колонки для вывода корреспондента
        /// </summary>
        public string Korrespondent
        {
            get
            {
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
                return Resource.Header_Korrespondent;
            }
        }

        /// <summary>
        /// Заголовок колонки для вывода исполнителя
        /// </summary>
        public string Executor
        {
            get
            {
                // A GroupingReport row has no value for this column, because ControlInformation
                // drops ExecutorInfo for that report type.
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
                return Resource.Header_Executor;
            }
        }

        /// <summary>
        /// Заголовок колонки для вывода даты исполнения
        /// </summary>
        public string DateExecution
        {
            get
            {
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
                return Resource.Header_DateExecution;
            }
        }

        /// <summary>
        /// Заголовок колонки для вывода резолюции
        /// </summary>
        public string Resolution
        {
            get
            {
                LocalizationManager.ApplyLocalizationSettingsToCurrentThread();
                return Resource.Header_Resolution;
            }
        }

        #endregion constants for report localization
    }
}
