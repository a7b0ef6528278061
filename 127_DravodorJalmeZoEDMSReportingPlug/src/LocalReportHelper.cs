/*
 * Supplies a report object shown in an in-place form to the reporting side: it finds the RDLC
 * template among the report object's attached files and opens it for reading. It also holds the
 * source object, container, session and mode values that callers set. Setting SourceDataObject
 * also sets Session from that object, or clears it when set to null. Saving to a file always
 * throws. Subclasses can override the helpers that read attribute values as strings or dates, and
 * these return an empty string when the attribute is missing.
 */
using System;
using System.IO;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ApplicationServer.Converters;



namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin
{
	internal class LocalReportHelper : Dravodor.JalmeZo.ObjectModel.Data.Reporting.IReport, Dravodor.JalmeZo.ObjectModel.Data.Reporting.IPersistReport
	{
        #region private members
        /// <summary>
        /// Form whose ReportObject supplies the template name and attached files; it is read on
        /// every OpenRDLCStream call.
        /// </summary>
        private IReportingInplaceForm m_ReportingInplaceForm = null;


        /// <summary>
        /// Backing field for SourceDataObject. It is protected so subclasses can read it without
        /// going through the setter's session update.
        /// </summary>
        protected IObjectHolder _SourceDataObjectHolder = null;

        #endregion

        #region IReport Members
        public LocalReportHelper(IReportingInplaceForm reportingInplaceForm)
        {
            m_ReportingInplaceForm = reportingInplaceForm;
        }

        /// <summary>
        /// Opens the attachment whose long file name matches the ReportTemplate attribute,
        /// comparing lower-cased names so "Report.RDLC" matches "report.rdlc". Throws
        /// ApplicationException if the attribute is unset or if no attachment matches.
        /// </summary>
        public Stream OpenRDLCStream()
        {
            IObjectPropertyHolder reportTemplate = m_ReportingInplaceForm.ReportObject[Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ControlableReport.Attributes.ReportTemplate.Tag];
            if (reportTemplate.Exists && !string.IsNullOrEmpty(reportTemplate.StringValue))
            {
                using (IObjectContainer attachedFiles = m_ReportingInplaceForm.ReportObject[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Attributes.AttachedFiles.Tag].OpenChildrenObjectsContainer())
                {
                    // Fetches only the long file name for each attachment, because that is all the
                    // match needs; the binary data is read afterwards, from the matched holder
                    // only.
                    attachedFiles.ReSetFetchedAttributes(new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME });
                    IObjectHolder[] objectHolders = attachedFiles.QueryObjects(0, false);

                    for (int i = 0; i < objectHolders.Length; ++i)
                    {
                        // Attachments without a long file name are skipped, and if several share
                        // the name, the first one in query order wins.
                        if (objectHolders[i][Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME].Exists
                            && reportTemplate.StringValue.ToLower().Equals(objectHolders[i][Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_LONG_FILENAME].StringValue.ToLower()))
                        {
                            IObjectPropertyHolder fileData = objectHolders[i][Dravodor.JalmeZo.ApplicationServer.Messaging.Schema.Attachment.PR_ATTACH_DATA_BIN];
                            // The returned stream goes to the caller, who must dispose of it.
                            return fileData.OpenStream(ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read, true);
                        }
                    }
                    // The loop found no matching attachment, so the message names the missing
                    // template file.
                    var ex = new ApplicationException(string.Format(Resource.MsgFileNotFound, reportTemplate.StringValue));
                    // Extended info is stored in Exception.Data under "extended info" and carries
                    // the report object id and attribute tag separately from the message.
                    ex.Data["extended info"] =
                    string.Format(Resource.ExtInfoFileNotFound, OID.ToString(m_ReportingInplaceForm.ReportObject.Id), PropertyTag.ToString(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ControlableReport.Attributes.ReportTemplate.Tag)) + "\t";

                    throw ex;
                }
            }

            // Reached when the ReportTemplate attribute is missing or empty.
            var ex1 = new ApplicationException(Resource.MsgTemplateNameNotSet);
            ex1.Data["extended info"] =
                    string.Format(Resource.ExtInfoTemplateNameNotSet, OID.ToString(m_ReportingInplaceForm.ReportObject.Id), PropertyTag.ToString(Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Reporting.ControlableReport.Attributes.ReportTemplate.Tag)) + "\t";
            throw ex1;
        }

        public IJalmeZoSession Session
		{
            get;
            set;
		}

        public virtual ReportModeEnum ReportMode
		{
            get;
            set;
		}

        public virtual IObjectHolder SourceDataObject
        {
            get
            {
                return _SourceDataObjectHolder;
            }
            set
            {
                // Session follows the last assigned source object; if Session is set directly
                // afterwards, the next assignment here overrides it.
                _SourceDataObjectHolder = value;
                if (value != null)
                {
                    this.Session = SourceDataObject.Session;
                }
                else
                {
                    this.Session = null;
                }
            }
        }

        public virtual IObjectContainer SourceDataObjectContainer
		{
            get;
            set;
		}

        public virtual IAttributeDescriptionHolder SourceContainerAttribute
		{
            get;
            set;
		}

        public virtual string[] SourceReportFiles
		{
            get;
            set;
		}

        /// <summary>
        /// Always throws NotSupportedException; this helper does not save reports to files.
        /// </summary>
        public virtual string SaveToFile(string path, string fileType, IProgressInfo progressInfo)
		{
			throw new NotSupportedException();
		}

        public DS.TPropertyTag ContainerTag
        {
            get;
            set;
        }

        public DS.TableRestriction ContentsRestriction
        {
            get;
            set;
        }

        public DS.OID FileReportOID
        {
            get;
            set;
        }
        #endregion

        #region Virtual methods

        /// <summary>
        /// Returns an empty string when the attribute holder is null or the attribute does not
        /// exist.
        /// </summary>
        protected virtual string _GetStringValue(DS.TPropertyTag attributeTag, IObjectHolder objectHolder)
        {
            if (objectHolder[attributeTag] != null && objectHolder[attributeTag].Exists)
                return objectHolder[attributeTag].StringValue;

            return string.Empty;
        }

        /// <summary>
        /// Formats as two-digit day, two-digit month and four-digit year separated by literal dots;
        /// returns an empty string when the attribute is absent.
        /// </summary>
        protected virtual string _GetDateValue(DS.TPropertyTag attributeTag, IObjectHolder objectHolder)
        {
            string sData = string.Empty;
            if (objectHolder[attributeTag] != null && objectHolder[attributeTag].Exists)
                sData = objectHolder[attributeTag].DateValue.ToString("dd.MM.yyyy");

            return sData;
        }
        #endregion
	}
}
