/*
 * Supplies a report's template and holds its data source settings. OpenRDLCStream reads the
 * template file name from the report object of the in-place form given to the constructor. It then
 * returns a read stream over the attached file whose long name matches that name. Setting
 * SourceDataObject also sets Session from that object, and the protected helpers turn attribute
 * values into strings, giving an empty string when a value is absent.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting
{
    using System;
    using System.IO;
    using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Schema.Environment;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Reporting;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces;
    using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
    using Dravodor.JalmeZo.ApplicationServer.Interfaces.Reporting.Builder;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
    using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ControlableReport.Attributes;
    using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;

    /// <summary>
    /// Вспомогательный класс для отчета
    /// </summary>
    internal class LocalReportHelper : IReport, IPersistReport
    {
        /// <summary>
        /// The form whose ReportObject supplies both the template name and the attached files; it
        /// is set once in the constructor.
        /// </summary>
        private IReportingInplaceForm _ReportingInplaceForm;

        public LocalReportHelper(IReportingInplaceForm reportingInplaceForm)
        {
            _ReportingInplaceForm = reportingInplaceForm;
        }

        /// <summary>
        /// Получить поток rdlc
        /// </summary>
        /// <returns></returns>
        public Stream OpenRDLCStream()
        {
            // The name must exist and be non-empty; otherwise the else branch throws with
            // Resource.MsgTemplateNameNotSet.
            IObjectPropertyHolder remplateNameHolder = _ReportingInplaceForm.ReportObject[ReportTemplate.Tag];
            if (remplateNameHolder.Exists && !string.IsNullOrEmpty(remplateNameHolder.StringValue))
            {
                // The using block disposes the attached-files container both when a stream is
                // returned and when the exception below is thrown.
                using (IObjectContainer fileRepository = _ReportingInplaceForm.ReportObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Attributes.AttachedFiles.Tag].OpenChildrenObjectsContainer())
                {
                    ((IFetchedAttributes)fileRepository).ReSetFetchedAttributes(new DS.TPropertyTag[] { Attachment.PR_ATTACH_LONG_FILENAME });
                    // Fetched attributes are limited to the long file name just before this query;
                    // the loop compares that name with the template name.
                    IObjectHolder[] attachedFiles = fileRepository.QueryObjects(0, false);
                    for (int i = 0; i < attachedFiles.Length; i++)
                    {
                        // Both names are lowercased before comparing, so "Report.RDLC" matches
                        // "report.rdlc". The first matching attachment wins, and its binary data
                        // is opened for reading.
                        if (attachedFiles[i][Attachment.PR_ATTACH_LONG_FILENAME].Exists && 
                            remplateNameHolder.StringValue.ToLower().Equals(attachedFiles[i][Attachment.PR_ATTACH_LONG_FILENAME].StringValue.ToLower()))
                            return attachedFiles[i][Attachment.PR_ATTACH_DATA_BIN].OpenStream(BinaryStreamAccessMode.Read, true);
                    }
                    // Reached when no attachment matches; the extended info entry records the
                    // report object id and the template attribute tag, followed by a tab.
                    ApplicationException ex = new ApplicationException(string.Format(Resource.MsgFileNotFound, remplateNameHolder.StringValue));
                    ex.Data["extended info"] = string.Format(Resource.ExtInfoFileNotFound, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(_ReportingInplaceForm.ReportObject.Id), Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(ReportTemplate.Tag)) + "\t";
                    throw ex;
                }
                
            }
            else
            {
                // Uses the same extended info layout as the not-found case, but with the
                // template-name-not-set texts.
                ApplicationException ex = new ApplicationException(Resource.MsgTemplateNameNotSet);
                ex.Data["extended info"] = string.Format(Resource.ExtInfoTemplateNameNotSet, Dravodor.JalmeZo.ApplicationServer.Converters.OID.ToString(_ReportingInplaceForm.ReportObject.Id), Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.ToString(ReportTemplate.Tag)) + "\t";
                throw ex;
            }
        }


        public IJalmeZoSession Session { get; set; }

        /// <summary>
        /// Режим отчета
        /// </summary>
        public virtual ReportModeEnum ReportMode
        {
            get;
            set;
        }

        /// <summary>
        /// Основной источник данных
        /// </summary>
        public virtual IObjectHolder SourceDataObject
        {
            get { return _SourceDataObjectHolder; }
            // A non-null value must implement ISessionHolder, or the cast throws
            // InvalidCastException; assigning null clears Session.
            set
            {
                _SourceDataObjectHolder = value;
                if (value != null)
                {
                    this.Session = ((ISessionHolder)SourceDataObject).Session;
                }
                else
                {
                    this.Session = null;
                }
            }
        }

        /// <summary>
        /// Контейнер основного источника данных
        /// </summary>
        public virtual IObjectContainer SourceDataObjectContainer
        {
            get;
            set;
        }

        /// <summary>
        /// Атрибут основного источника данных
        /// </summary>
        public virtual IAttributeDescriptionHolder SourceContainerAttribute
        {
            get;
            set;
        }

        /// <summary>
        /// Файлы макетов
        /// </summary>
        public virtual string[] SourceReportFiles
        {
            get;
            set;
        }

        /// <summary>
        /// Backing field of SourceDataObject; assigning it directly skips the Session update done
        /// by the property setter.
        /// </summary>
        protected IObjectHolder _SourceDataObjectHolder;

        /// <summary>
        /// Сохранить в файл
        /// </summary>
        /// <param name="path"></param>
        /// <param name="fileType"></param>
        /// <param name="progressInfo"></param>
        /// <returns></returns>
        public virtual string SaveToFile(string path, String fileType, IProgressInfo2 progressInfo)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Checks the attribute holder for null and for Exists before reading StringValue, and
        /// returns an empty string when either check fails.
        /// </summary>
        protected virtual string _GetStringValue(DS.TPropertyTag attributeTag, IObjectHolder objectHolder)
        {
            if (objectHolder[attributeTag] != null && objectHolder[attributeTag].Exists)
            {
                return objectHolder[attributeTag].StringValue;
            }
            return string.Empty;
        }

        protected virtual string _GetDateValue(DS.TPropertyTag attributeTag, IObjectHolder objectHolder)
        {
            string dateValue = string.Empty;

            if ((objectHolder[attributeTag] != null) && (objectHolder[attributeTag].Exists))
            {
                // Writes the day and month as two digits and the year as four, separated by dots;
                // a missing attribute leaves the empty string.
                dateValue = objectHolder[attributeTag].DateValue.ToString("dd.MM.yyyy");
            }
            return dateValue;
        }

    }
}
