/*
 * Defines the XML-serializable settings for a citizen-appeals report, where groups hold sub-items
 * that each stand for one codifier entry, and renders them as HTML table rows. A caller runs
 * Calculate on a sub-item with a session, a date range and a folder. It builds shared restrictions
 * for creation date and codifier, then runs one child-document query per request form and stores
 * the four counts. GetHTMLRow then emits the name, the four form counts and a total as cells of
 * one row. Only Name, ID and Items come from XML; every count is runtime-only and starts at zero.
 */
namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.CitizensAppealsByCodifier.ReportSettings
{
    #region Using Directives
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
    using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
    using EDMSSchema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
    using ODMSchema = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
    #endregion

    /// <summary>
    /// Группа пунктов
    /// </summary>
    public class ReportGroup
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string ID { get; set; }

        /// <summary>
        /// Sub-items serialized as child elements of the group; each one computes its own counts
        /// through Calculate.
        /// </summary>
        public ReportSubItem[] Items { get; set; }

        /// <summary>
        /// Not set anywhere in this class, so the group row shows whatever value the caller
        /// assigned, or zero by default.
        /// </summary>
        [XmlIgnore]
        public int Total { get; set; }

        [XmlIgnore]
        public int ByEmail { get; set; }

        [XmlIgnore]
        public int PersonalReception { get; set; }

        [XmlIgnore]
        public int ViaExecutivePersion { get; set; }

        [XmlIgnore]
        public int AuthoritiesWithPower { get; set; }

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
        {
            if (!string.IsNullOrWhiteSpace(this.Name))
            {
                return this.Name;
            }

            if (!string.IsNullOrWhiteSpace(this.ID))
            {
                return this.ID;
            }

            return base.ToString();
        }

        /// <summary>
        /// Builds the group row in the same column order as a sub-item row (name, email, personal
        /// reception, via executive person, authorities, total), with the name in bold; values go
        /// through string.Format unchanged.
        /// </summary>
        internal string GetHTMLRow()
        {
            string sb = string.Empty + "<tr>" + Environment.NewLine;

            sb += string.Format("<td><strong>{0}</strong></td>", this.Name) + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", this.ByEmail) + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", this.PersonalReception) + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", this.ViaExecutivePersion) + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", this.AuthoritiesWithPower) + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", this.Total) + Environment.NewLine;

            sb += "</tr>" + Environment.NewLine;
            return sb;
        }
    }

    /// <summary>
    /// Запись конфигурации отчета
    /// </summary>
    public class ReportSubItem
    {
        #region Properties

        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string ID { get; set; }

        [XmlIgnore]
        public int ByEmail { get; set; }

        [XmlIgnore]
        public int PersonalReception { get; set; }

        [XmlIgnore]
        public int ViaExecutivePersion { get; set; }

        [XmlIgnore]
        public int AuthoritiesWithPower { get; set; }

        #endregion

        /// <summary>
        /// Emits one table row; the last cell is computed here, not stored.
        /// </summary>
        internal string GetHTMLRow()
        {
            string sb = string.Empty;
            // For example, counts 3, 1, 0 and 2 give a total of 6 in the final cell.
            int total = this.ByEmail + this.PersonalReception + this.ViaExecutivePersion + this.AuthoritiesWithPower;
            sb += "<tr>" + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", this.Name) + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", this.ByEmail) + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", this.PersonalReception) + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", this.ViaExecutivePersion) + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", this.AuthoritiesWithPower) + Environment.NewLine;
            sb += string.Format("<td>{0}</td>", total) + Environment.NewLine;
            sb += "</tr>" + Environment.NewLine;
            return sb;
        }

        /// <summary>
        /// Fills the four form counters for this codifier. ID must parse as an OID, and the same
        /// date and codifier restrictions are reused for every form, so the four counts differ only
        /// by request form.
        /// </summary>
        public void Calculate(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session, DateTime fromDate, DateTime toDate, DS.OID folderID)
        {
            // ID holds the codifier's OID in string form; the restriction below matches documents
            // against this value.
            DS.OID admitSystemID = OID.FromString(ID);

            #region Create table restriction

            IRestrictionHelper tableRestrictionStartDate = this._GetTableRestrictionStartDate(fromDate);
            IRestrictionHelper tableRestrictionEndDate = this._GetTableRestrictionEndDate(toDate);
            IRestrictionHelper incomingCasesRestriction = this._GetCodifierRestrict(admitSystemID);
            IRestrictionHelper[] restrictions = new[]
            {
                tableRestrictionStartDate,
                tableRestrictionEndDate,
                incomingCasesRestriction
            };

            #endregion

            #region Count documents by form

            // Each call runs a separate query against the folder; these four assignments are the
            // only place in this class that sets the counters.
            this.ByEmail = this._GetDocumentsByDateCodifierAndForm(session, folderID, EDMSSchema.CitizenRequests.RequestForm.ByEmail, restrictions);
            this.PersonalReception = this._GetDocumentsByDateCodifierAndForm(session, folderID, EDMSSchema.CitizenRequests.RequestForm.PersonalReception, restrictions);
            this.ViaExecutivePersion = this._GetDocumentsByDateCodifierAndForm(session, folderID, EDMSSchema.CitizenRequests.RequestForm.ViaExecutivePerson, restrictions);
            this.AuthoritiesWithPower = this._GetDocumentsByDateCodifierAndForm(session, folderID, EDMSSchema.CitizenRequests.RequestForm.AuthoritiesWithPower, restrictions);

            #endregion
        }

        /// <summary>
        /// Nests the match in four layers: an equality test on ObjectOID, wrapped as a property
        /// table restriction, applied as a sub-restriction to the CitizenRequestCodifiers property,
        /// and then wrapped as a sub-restriction table entry.
        /// </summary>
        private IRestrictionHelper _GetCodifierRestrict(DS.OID codifierID)
        {
            PropertyRestrictionHelper contentReferenceRestriction = new PropertyRestrictionHelper(ODMSchema.PropertyTags.ObjectOID, codifierID, (int)DS.relopEQ.ConstVal);
            TableRestrictionHelper subRestriction = new TableRestrictionHelper((int)DS.resProperty.ConstVal, new IRestrictionHelper[] { contentReferenceRestriction });
            SubRestrictionHelper tableRestriction = new SubRestrictionHelper(EDMSSchema.PropertyTags.CitizensRequests_Request.CitizenRequestCodifiers, (DS.TableRestriction)subRestriction);
            TableRestrictionHelper tableRestrictionHelper = new TableRestrictionHelper((int)DS.resSubRestriction.ConstVal, new IRestrictionHelper[] { tableRestriction });
            return tableRestrictionHelper;
        }

        /// <summary>
        /// Uses only the date part of fromDate; for example, 14:30 on the 5th becomes 00:00:00 on
        /// the 5th, so that whole day is included.
        /// </summary>
        private IRestrictionHelper _GetTableRestrictionStartDate(DateTime fromDate)
        {
            System.DateTime dateCreationFrom = new DateTime(fromDate.Year, fromDate.Month, fromDate.Day, 0, 0, 0);
            return new PropertyRestrictionHelper(EDMSSchema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION, dateCreationFrom, (int)DS.relopGE.ConstVal);
        }

        private IRestrictionHelper _GetTableRestrictionEndDate(DateTime toDate)
        {
            // Moves toDate to 23:59:59 of its day; with toDate equal to fromDate, the range covers
            // that single calendar day.
            System.DateTime dateCreationTo = new DateTime(toDate.Year, toDate.Month, toDate.Day, 23, 59, 59);
            return new PropertyRestrictionHelper(EDMSSchema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION, dateCreationTo, (int)DS.relopLE.ConstVal);
        }

        /// <summary>
        /// Compares the request-form property of the document for equality with the given form OID.
        /// </summary>
        private IRestrictionHelper _GetAppealFormRestrict(DS.OID appealFormID)
        {
            return new PropertyRestrictionHelper(EDMSSchema.PropertyTags.CitizensRequests_Request.CitizenRequestForm, appealFormID, (int)DS.relopEQ.ConstVal);
        }

        /// <summary>
        /// Combines all given helpers with AND into one table restriction; a null or empty argument
        /// yields an AND with no operands.
        /// </summary>
        private DS.TableRestriction _CreateTableRestriction(params IRestrictionHelper[] restrictionHelper)
        {
            List<IRestrictionHelper> helpers = new List<IRestrictionHelper>();
            if (restrictionHelper != null && restrictionHelper.Length > 0)
            {
                helpers.AddRange(restrictionHelper);
            }

            return new TableRestrictionHelper((int)DS.resAND.ConstVal, helpers.ToArray()).GetTableRestriction();
        }

        /// <summary>
        /// Counts documents in the folder that match all shared restrictions plus the given form.
        /// </summary>
        private int _GetDocumentsByDateCodifierAndForm(Dravodor.JalmeZo.ObjectModel.Data.IJalmeZoSession session, DS.OID folderID, DS.OID appealFormID, IRestrictionHelper[] restrs)
        {
            // Copies the shared restrictions into a new list, so adding the form restriction below
            // leaves the caller's array, which is reused for the other forms, unchanged.
            List<IRestrictionHelper> allRestrictions = new List<IRestrictionHelper>();
            if (restrs != null && restrs.Length > 0)
            {
                allRestrictions.AddRange(restrs);
            }

            IRestrictionHelper appealFormRestrict = this._GetAppealFormRestrict(appealFormID);
            allRestrictions.Add(appealFormRestrict);
            DS.TableRestriction tableRestriction = this._CreateTableRestriction(allRestrictions.ToArray());
            // Queries the folder's Documents attribute for children that satisfy the combined
            // restriction.
            DS.OID[] docChildren = session.ObjectDataManager.GetChildren(new DS.OID[] { folderID },
                new DS.TPropertyTag[] { Folder.Attributes.Documents.Tag }, tableRestriction, true, true);

            // A null or empty result counts as zero rather than failing.
            if (docChildren != null && docChildren.Length > 0)
            {
                return docChildren.Length;
            }

            return 0;
        }

        /// <summary>
        /// <para>Определяет строковое представление объекта.</para>
        /// </summary>
        /// <returns>
        /// <para>Строковое представление объекта.</para>
        /// </returns>
        public override string ToString()
        {
            // Unlike the group, a whitespace-only Name is returned here as is, because only null
            // or empty strings are skipped.
            if (!string.IsNullOrEmpty(this.Name))
            {
                return this.Name;
            }

            if (!string.IsNullOrEmpty(this.ID))
            {
                return this.ID;
            }

            return base.ToString();
        }
    }
}
