namespace Dravodor.JalmeZo.EDMS.Reporting.PhisicalPersonsRequest
{
    using System.Collections.Generic;

    /// <summary>
    /// Класс контрольного отчета
    /// </summary>
    public class ControlReport
    {
        #region Members
        private List<ControlInformation> _ControlInformations;
        #endregion

        #region Constructor
        /// <summary>
        /// The list starts empty rather than null, so a report with no requests can be bound and
        /// iterated without a null check.
        /// </summary>
        public ControlReport()
        {
            _ControlInformations = new List<ControlInformation>();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Список контрольной информации
        /// </summary>
        public List<ControlInformation> ControlInformations
        {
            get { return _ControlInformations; }
            // The setter stores the caller's list as is; a null assigned here will reach whatever
            // binds to this property.
            set { _ControlInformations = value; }
        }

        /// <summary>
        /// Заголовок номера документа
        /// </summary>
        public string HeaderNumber
        {
            get
            {
                // Header captions are read from resources on every access, so they follow the
                // culture in effect when the report is rendered.
                return Resource.Header_Number;
            }
        }

        /// <summary>
        /// Заголовок для даты входящего документа
        /// </summary>
        public string HeaderDateIncoming
        {
            get
            {
                return Resource.Header_DateIncoming;
            }
        }

        /// <summary>
        /// Заголовок для содержания обращения
        /// </summary>
        public string HeaderContent
        {
            get
            {
                return Resource.Header_Content;
            }
        }

        /// <summary>
        /// Заголовок исполнителя
        /// </summary>
        public string HeaderExecutor
        {
            get
            {
                return Resource.Header_Executor;
            }
        }

        /// <summary>
        /// Заголовок стуации исполнения
        /// </summary>
        public string HeaderConsiderationResult
        {
            get
            {
                return Resource.Header_ConsiderationResult;
            }
        }

        /// <summary>
        /// Коллонка адреса
        /// </summary>
        public string HeaderAddress
        {
            get
            {
                return Resource.Header_Address;
            }
        }

        /// <summary>
        /// Коллонка ФИО
        /// </summary>
        public string HeaderFullName
        {
            get
            {
                return Resource.Header_FullName;
            }
        }

        /// <summary>
        /// Заголовок для даты исполнения
        /// </summary>
        public string HeaderDateExecution
        {
            // Unlike the other headers, this caption and the notes caption below are fixed strings
            // and do not follow the resource culture.
            get
            {
                return "Control";
            }
        }

        /// <summary>
        /// Заголовок для примечаний
        /// </summary>
        public string HeaderNotes
        {
            get
            {
                return "Notes";
            }
        }


        /// <summary>
        /// Тип обращения
        /// </summary>
        public string ReportTypeText
        {
            get
            {
                return _ReportTypeText;
            }
            set
            {
                _ReportTypeText = value;
            }
        }

        #endregion

        /// <summary>
        /// Defaults to an empty string, so the report type text is never null unless a caller
        /// assigns null.
        /// </summary>
        private string _ReportTypeText = string.Empty;


    }
}
