/*
 * Fills a read-only grid with per-user work statistics when the form is activated. ActivateRoutine
 * reads the object's binary statistics property, deserializes it into entries and writes one row
 * per entry. Two helpers turn stored user OID strings into display names and stored file-time
 * numbers into date text. A missing property or an empty entry list leaves the grid untouched.
 */
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Statistic
{
    using System.Windows.Forms;
    using System;
    using System.Drawing;
    using Dravodor.JalmeZo.BusinessLogic;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ApplicationServer.Formatters;
    using Dravodor.JalmeZo.ObjectModel.Data;

    public partial class StatisticsContainerInplaceFrom : Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BasePropertiesControl
    {
        /// <summary>
        /// The form identifier is the type's full name, so it changes if the class or namespace is
        /// renamed.
        /// </summary>
        public static string UniqueName = typeof(StatisticsContainerInplaceFrom).FullName;

        public StatisticsContainerInplaceFrom()
        {
            this.InitializeComponent();
        }
        
        /// <summary>
        /// Gets an icon for the form.
        /// </summary>
        /// <returns>Icon of the form.</returns>
        public override Icon FormIcon
        {
            get { return Resource.Resource.StatisticsImage; }
        }
        
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            IObjectPropertyHolder op = ObjectHolder[Dravodor.JalmeZo.BusinessLogic.WorkStatistics.Schema.Document.Attributes.StatisticsBody.Tag];
            if (op == null || !op.Exists)
            {
                return;
            }

            // A null result, a null array or zero entries also leaves the grid empty.
            Dravodor.JalmeZo.BusinessLogic.WorkStatistics.WorkStatisticsEntries sevents = Dravodor.JalmeZo.BusinessLogic.WorkStatistics.WorkStatisticsEntries.Deserialize(op.BinaryValue);
            if (sevents == null || sevents.Entries == null || sevents.Entries.Length == 0)
            {
                return;
            }

            for (int i = 0; i < sevents.Entries.Length; i++)
            {
                // Rows.Add returns the new row's index, which the named-column indexers below use
                // to fill that row.
                int index = _DataGridView.Rows.Add();
                string strReviewTime = string.Empty;
                try
                {
                    // ReviewTime is stored as ticks, so 600000000 becomes 00:01:00; the text stays
                    // empty if the conversion throws.
                    TimeSpan ts = new TimeSpan(sevents.Entries[i].ReviewTime);
                    strReviewTime = ts.ToString();
                }
                catch
                {
                }

                // An unparsable OID or a deleted user shows as an empty cell.
                _DataGridView["User", index].Value = this._GetUserNameByStringOID(sevents.Entries[i].UserOID);
                _DataGridView["ActingUser", index].Value = this._GetUserNameByStringOID(sevents.Entries[i].ActingUserOID);
                _DataGridView["ReviewTime", index].Value = strReviewTime;
                _DataGridView["ReviewCount", index].Value = sevents.Entries[i].ReviewCount;
                _DataGridView["AmountChanges", index].Value =
                    InformationSizeFormatter.ToString(sevents.Entries[i].AmountOfChanges);
                _DataGridView["LastReviewTime", index].Value =
                    this._GetDateTimeByLong(sevents.Entries[i].LastReviewTime);
                _DataGridView["FirstReviewTime", index].Value =
                    this._GetDateTimeByLong(sevents.Entries[i].FirstReviewTime);
            }
            // Widths are fitted to the displayed cells only after all rows exist.
            this._DataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.DisplayedCells);
        }

        /// <summary>
        /// The display name is requested only when the object exists; a parse failure, a lookup
        /// failure or a missing object yields an empty string.
        /// </summary>
        private string _GetUserNameByStringOID(string id)
        {
            string sOUserName = string.Empty;
            DS.OID oID = OID.Unspecified;
            try
            {
                oID = OID.FromString(id);
                if (this.ObjectHolder.Session.ObjectDataManager.GetExistance(oID))
                {
                    sOUserName = this.ObjectHolder.Session.GetObjectDisplayName(oID);
                }
            }
            catch
            {
            }
            return sOUserName;
        }

        /// <summary>
        /// Converts a Windows file time in 100-nanosecond units to local date text; values
        /// FromFileTime rejects, such as negatives, give the text of DateTime.MinValue instead.
        /// </summary>
        private string _GetDateTimeByLong(long date)
        {
            string sODateTime;

            DateTime dtODateTime = DateTime.MinValue;
            sODateTime = dtODateTime.ToString();

            try
            {
                sODateTime = DateTime.FromFileTime(date).ToString();
            }
            catch { }

            return sODateTime;
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }
    }
}
