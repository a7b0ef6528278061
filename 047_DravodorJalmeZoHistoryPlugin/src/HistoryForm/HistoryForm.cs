/*
 * Shows the history of the object held by the form as a read-only grid plus header fields for
 * name, author, acting author and times. On activation it works out once whether the parent's
 * category is, or inherits from, the business-logic document category, then loads the history
 * through HistoryHelper: it reads the table schema from the helper's stream, fills the table from
 * the history file and binds it to the grid. Column widths come from Settings unless all five
 * saved widths are zero, in which case the columns fit their content. Clear writes the current
 * widths back to Settings and resets the cached category flag, so the next activation restores the
 * widths and checks the category again.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ExternalModules.History.Schema;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using ApplicationSettings = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS.ErrorUI;

using HistoryHelper = Dravodor.JalmeZo.History.Plugin.Data.HistoryHelper;

namespace Dravodor.JalmeZo.History.Plugin.HistoryForm
{
    [ToolboxItem(false)]
    [Browsable(false)]
    public partial class HistoryForm : BasePropertiesControl
    {
        public const string UniqueName = "{3696BCD5-E6BC-4f20-BCB0-1981758D6F66}";
        const string _BusinessLogicDocumentCategoryName = "JalmeZo.Business logic.Document";

        bool? _ParentIsDocument;
        string _FormText;
        string _ObjectInformationGroupBoxText;

        #region Constructors

        public HistoryForm()
            : base()
        {
            this.InitializeComponent();

            FontApplier.ApplyFont(this);

            // Text sizes above 10 widen the first split panel. Any size above 12 counts as 12, so
            // a size of 14 adds 8 pixels, 11 adds 5, and a size of 10 or less leaves the designer
            // distance unchanged.
            var size = ApplicationSettings.ProcessorAcceleration.Settings.Default.InterfaceElementsTextSize;
            if (size > 10)
            {
                if (size > 12)
                    size = 12;
                switch (size)
                {
                    case 11:
                        splitContainer1.SplitterDistance = splitContainer1.SplitterDistance + 5;
                        return;
                    case 12:
                        splitContainer1.SplitterDistance = splitContainer1.SplitterDistance + 8;
                        return;
                    default:
                        return;
                }
            }

        }

        #endregion Constructors

        public override System.Drawing.Icon FormIcon
        {
            get
            {
                return Resources.HistoryImage;
            }
        }

        protected override string MessageBoxCaption
        {
            get
            {
                return Resources.History;
            }
        }

        protected override string FormUniqueName
        {
            get { return UniqueName; }
        }

        /// <summary>
        /// Runs at most once per activation cycle: a cached flag or a missing ObjectHolder skips
        /// the work, and Clear resets the flag to null so the next object is checked again.
        /// </summary>
        private void _ValidateStrings()
        {
            if (_ParentIsDocument.HasValue || ObjectHolder == null)
                return;

            // The category test runs on ACLParent, not on the held object, and picks between the
            // document wording and the generic object wording.
            _ParentIsDocument = ObjectHolder.ACLParent.Category.IsOrInheritedFrom(_BusinessLogicDocumentCategoryName);
            if (_ParentIsDocument.Value)
            {
                _FormText = Resources.CurrentDocumentHistory;
                _ObjectInformationGroupBoxText = Resources.DocumentInformation;
            }
            else
            {
                _FormText = Resources.CurrentObjectHistory;
                _ObjectInformationGroupBoxText = Resources.ObjectInformation;
            }
        }

        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            _ValidateStrings();

            // A new object has no stored history, so nothing is loaded and the header fields stay
            // empty.
            if (IsNew)
                return;

            using (var h = new HistoryHelper(ObjectHolder))
            {
                // Returns only when the helper reports an object with history whose history does
                // not exist; every other case goes on to open FilePath.
                if (h.IsObjectWithHistory && !h.IsHistoryExists)
                    return;

                // FileShare.ReadWrite lets the file be opened while another handle still has it
                // open for writing.
                using (var xmlFile = File.Open(h.FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    if (xmlFile == null)
                        return;
                    using (System.IO.Stream stream = h.XmlStream)
                    {
                        try
                        {
                            DataTable table = new DataTable();
                            // The schema has to be read before the data, because it defines the
                            // columns that ReadXml fills and that the setup below looks up by
                            // name.
                            table.ReadXmlSchema(stream);
                            table.ReadXml(xmlFile);
                            _DataGridView.DataSource = table;
                        }
                        catch (Exception ex)
                        {
                            ExceptionForm.ShowException(ex, Resources.HistoryOpeningError);
                            // Returning here skips the column setup, which would otherwise look up
                            // columns that a failed load never created.
                            return;
                        }
                    }
                }
                // True only when all five saved widths are zero, for example before Clear has ever
                // saved them. If any one width is non-zero, all five saved values are applied,
                // zeros included.
                bool noUserSettings = (Settings.Default.TimeColumnWidth == 0 && Settings.Default.UserColumnWidth == 0 && Settings.Default.ActingUserColumnWidth == 0 && Settings.Default.TypeColumnWidth == 0 && Settings.Default.DescriptionColumnWidth == 0);

                DataGridViewColumn column;
                column = _DataGridView.Columns["Time"];
                column.HeaderText = Resources.HeaderTextTime;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                if (!noUserSettings)
                    column.Width = Settings.Default.TimeColumnWidth;

                column = _DataGridView.Columns["User"];
                column.HeaderText = Resources.HeaderTextUser;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                if (!noUserSettings)
                    column.Width = Settings.Default.UserColumnWidth;

                column = _DataGridView.Columns["ActingUser"];
                column.HeaderText = Resources.HeaderTextActingUser;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                if (!noUserSettings)
                    column.Width = Settings.Default.ActingUserColumnWidth;

                column = _DataGridView.Columns["Type"];
                column.HeaderText = Resources.HeaderTextType;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                if (!noUserSettings)
                    column.Width = Math.Max(column.MinimumWidth, Settings.Default.TypeColumnWidth); // its default is 0: .NET's column takes its MinimumWidth for less, Mono's throws

                column = _DataGridView.Columns["Description"];
                column.HeaderText = Resources.HeaderTextDescription;
                column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.TopLeft;
                if (!noUserSettings)
                    column.Width = Settings.Default.DescriptionColumnWidth;
                // Fill makes the description column take whatever width the other columns leave.
                column.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

                // если нет информации о ширине колонок, подгоняем их по содержимому
                if (noUserSettings)
                {
                    _DataGridView.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
                }


                _DisplayNameTextBox.Text = h.HistoryObject.DisplayName;
                _AuthorTextBox.Text = h.GetUserDisplayName(Entry.Attributes.Author.Tag);
                _ActingAuthorTextBox.Text = h.GetUserDisplayName(Entry.Attributes.ActingAuthor.Tag);
                _CreationTimeTextBox.Text = h.GetDateString(Entry.Attributes.DocumentCreationTime.Tag);
                _LastModificationTimeTextBox.Text = h.GetDateString(Entry.Attributes.LastModificationTime.Tag);

                // Compares display names, not users: when author and acting author show the same
                // text, the acting-author panel is collapsed and only the author is shown.
                if (_AuthorTextBox.Text.Equals(_ActingAuthorTextBox.Text))
                    splitContainer1.Panel1Collapsed = true;
                


            }
        }

        protected override void Clear()
        {
            base.Clear();

            // Clearing the flag makes _ValidateStrings check the category again on the next
            // activation.
            _ParentIsDocument = null;

            int columnWidth;

            // A column that is missing, for example because the history failed to load, keeps its
            // previously saved width.
            if (this._TryGetColumnWidth("Time", out columnWidth))
                Settings.Default.TimeColumnWidth = columnWidth;
            if (this._TryGetColumnWidth("User", out columnWidth))
                Settings.Default.UserColumnWidth = columnWidth;
            if (this._TryGetColumnWidth("ActingUser", out columnWidth))
                Settings.Default.ActingUserColumnWidth = columnWidth;
            if (this._TryGetColumnWidth("Type", out columnWidth))
                Settings.Default.TypeColumnWidth = columnWidth;
            if (this._TryGetColumnWidth("Description", out columnWidth))
                Settings.Default.DescriptionColumnWidth = columnWidth;

            // Saving persists the widths so that ActivateRoutine can restore them the next time
            // the form opens.
            Settings.Default.Save();
        }

        /// <summary>
        /// Returns false with a width of 0 when the grid has no column of that name, because the
        /// string indexer gives null for an unknown name.
        /// </summary>
        private bool _TryGetColumnWidth(string columnName, out Int32 width)
        {
            DataGridViewColumn column = _DataGridView.Columns[columnName];
            if (column == null)
            {
                width = 0;
                return false;
            }

            width = column.Width;
            return true;
        }

        public override bool DeleteAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Deletes the held object by its id through the session's ObjectDataManager and reports
        /// Done.
        /// </summary>
        protected override Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus DeleteRoutine()
        {
            ((ISessionHolder)ObjectHolder).Session.ObjectDataManager.DeleteObjects(new DS.OID[]{ObjectHolder.Id});
            return Dravodor.JalmeZo.ObjectModel.DataRepresentation.ActionStatus.Done;
        }

        /// <summary>
        /// Only the column at index 0 is formatted, whatever position the user has dragged it to.
        /// Its text is read as a file-time tick count and shown as a local DateTime. A value that
        /// is not a string or does not parse as Int64 is shown as an empty cell.
        /// </summary>
        private void _DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex != 0)
                return;

            Int64 fileTime;
            if (!Int64.TryParse(e.Value as string, out fileTime))
            {
                e.Value = string.Empty;
                return;
            }

            e.Value = DateTime.FromFileTime(fileTime);
        }

        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
        }

    }
}
