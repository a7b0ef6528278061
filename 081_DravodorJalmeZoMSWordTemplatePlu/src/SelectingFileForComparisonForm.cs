/*
 * Fills a list of Word attachments (.doc or .docx) that can be compared with the currently
 * selected attachment. It first lists the document's own files, then the files attached to each
 * point of each of the document's routes. Each row shows the file name, the creation time and, for
 * route point files, the point's executor. The selected attachment is left out, and any route
 * point file already in the document's list is skipped. OK is enabled only while a row is
 * selected, and FileForComparisonOID returns the OID stored in that row's Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using OID = DS.OID;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using ObjectWithAttachedFile = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.ObjectWithAttachedFile;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema.Document;

namespace Dravodor.JalmeZo.MSWordTemplate.Plugin {
    public partial class SelectingFileForComparisonForm : Form {
        // Сессия
        private ISession _Session;
        private OID _DocumentOID;
        /// <summary>
        /// Attachment excluded from every list, so a file is never offered for comparison with
        /// itself.
        /// </summary>
        private OID _SelectedAttachOID;

        public SelectingFileForComparisonForm(ISession session, OID documentOID, OID selectedAttachOID) {
            InitializeComponent();
            this._Session = session;
            this._DocumentOID = documentOID;
            this._SelectedAttachOID = selectedAttachOID;
        }

        private void SelectingFileForComparisonForm_Load(object sender, EventArgs e) {
            PropertyRestrictionHelper prhFileExtensionBefore2007 = new PropertyRestrictionHelper(Attachment.PR_ATTACH_EXTENSION, ".doc", DS.relopEQ.ConstVal);
            PropertyRestrictionHelper prhFileExtension2007AndAfter = new PropertyRestrictionHelper(Attachment.PR_ATTACH_EXTENSION, ".docx", DS.relopEQ.ConstVal);

            // OR of the two extension tests, so children with either .doc or .docx pass the
            // restriction.
            TableRestrictionHelper trh = new TableRestrictionHelper(DS.resOR.ConstVal, prhFileExtensionBefore2007,
                prhFileExtension2007AndAfter);

            // Direct attached files of the document, filtered by extension on the server side.
            OID[] fileOIDs = _Session.ObjectDataManager.GetChildren(new OID[] { _DocumentOID }, new TPropertyTag[] { ObjectWithAttachedFile.Attributes.AttachedFiles.Tag }, trh);
            List<OID> fileWithoutCurDocOIDs = new List<OID>();
            if ((fileOIDs != null) && (fileOIDs.Length > 0)) {
                for (int i = 0; i < fileOIDs.Length; i++) {
                    // The list built here, without the current attachment, later serves as the
                    // skip list for route point files.
                    if (!fileOIDs[i].IsEquals(_SelectedAttachOID)) {
                        fileWithoutCurDocOIDs.Add(fileOIDs[i]);
                    }
                }
            }
            if ((fileOIDs != null) && (fileOIDs.Length > 0))
                _CreateItems(new List<OID>(), fileWithoutCurDocOIDs.ToArray(), string.Empty);
            OID[] routeOIDs = _Session.ObjectDataManager.GetChildren(_DocumentOID, Document.Attributes.Routes.Tag);
            if ((routeOIDs != null) && (routeOIDs.Length > 0)) {
                for (int i = 0; i < routeOIDs.Length; i++) {
                    OID[] routePointOIDs = _Session.ObjectDataManager.GetChildren(routeOIDs[i], Route.Attributes.RoutePoints.Tag);
                    if ((routePointOIDs != null) && (routePointOIDs.Length > 0)) {
                        for (int j = 0; j < routePointOIDs.Length; j++) {
                            OID[] routePointsFileOIDs = _Session.ObjectDataManager.GetChildren(new OID[] { routePointOIDs[j] }, new TPropertyTag[] { ObjectWithAttachedFile.Attributes.AttachedFiles.Tag }, trh);
                            if ((routePointsFileOIDs != null) && (routePointsFileOIDs.Length > 0)) {
                                string executor = string.Empty;
                                ObjectProperty[] exRoutePointAttrs = _Session.ObjectDataManager.GetProperties(routePointOIDs[j], new TPropertyTag[] { RoutePoint.Attributes.Executor.Tag });
                                // The executor is used only when the first returned property
                                // really is the Executor tag; otherwise the column stays empty.
                                if ((exRoutePointAttrs != null) && (exRoutePointAttrs.Length > 0) && (exRoutePointAttrs[0].PropertyTag.IsEquals(RoutePoint.Attributes.Executor.Tag))) {
                                    executor = _Session.ObjectDataManager.GetObjectDisplayName(exRoutePointAttrs[0].Value.GetoidVal());
                                }
                                // Files already listed as direct document attachments are skipped
                                // here.
                                _CreateItems(fileWithoutCurDocOIDs, routePointsFileOIDs, executor);
                            }
                        }
                    }
                }
            }
            
            // Handlers are attached after the list is filled, and OK starts disabled until the
            // user selects a row.
            _OKButton.Enabled = false;
            _FilesListView.SelectedIndexChanged += new EventHandler(_FilesListView_SelectedIndexChanged);
            _FilesListView.MouseDoubleClick += new MouseEventHandler(_FilesListView_MouseDoubleClick);
            _FilesListView.ColumnWidthChanging += new ColumnWidthChangingEventHandler(_FilesListView_ColumnWidthChanging);
        }

        void _FilesListView_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e) {
            // Cancelling and pinning NewWidth to the current width stops the user from resizing
            // columns.
            e.Cancel = true;
            e.NewWidth = this._FilesListView.Columns[e.ColumnIndex].Width;
        }

        void _FilesListView_MouseDoubleClick(object sender, MouseEventArgs e) {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        void _FilesListView_SelectedIndexChanged(object sender, EventArgs e) {
            ListView.SelectedIndexCollection indexes = this._FilesListView.SelectedIndices;
            this._OKButton.Enabled = indexes.Count > 0;
        }

        public OID FileForComparisonOID {
            get {
                // Requires a selected row; read it after the dialog returns OK.
                return (OID)(this._FilesListView.Items[this._FilesListView.SelectedIndices[0]].Tag);
            }
        }

        /// <summary>
        ///Формирует список файлов для вывода
        ///mainFileOIDs - уже добавленные файлы 
        ///fileOIDs - файлы для вывода
        ///executor - исполнитель
        /// </summary>
        private void _CreateItems(List<OID> mainFileOIDs, OID[] fileOIDs, string executor) {
            ObjectProperty[][] FilesProperties = _Session.ObjectDataManager.GetProperties(fileOIDs, new TPropertyTag[] { Attachment.PR_ATTACH_FILENAME, PropertyTags.ObjectCreationTime });
            // A row is added only if the file is not the current attachment, is not in
            // mainFileOIDs, and both requested properties came back.
            for (int i = 0; i < fileOIDs.Length; i++)
                if ((!fileOIDs[i].IsEquals(_SelectedAttachOID)) && (!mainFileOIDs.Contains(fileOIDs[i])) && (FilesProperties[i] != null) && (FilesProperties[i].Length > 1)) {
                    string fileName = string.Empty;
                    // Falls back to the object's display name when the first property is not the
                    // file name.
                    if (FilesProperties[i][0].PropertyTag.IsEquals(Attachment.PR_ATTACH_FILENAME)) {
                        fileName = FilesProperties[i][0].Value.GetstrVal();
                    }
                    else {
                        fileName = _Session.ObjectDataManager.GetObjectDisplayName(fileOIDs[i]);
                    }
                    string creationDate = string.Empty;
                    if (FilesProperties[i][1].PropertyTag.IsEquals(PropertyTags.ObjectCreationTime)) {
                        // The value is treated as a FILETIME tick count, converted to local time
                        // and formatted with the current culture.
                        DateTime objCreationDate = DateTime.FromFileTime(FilesProperties[i][1].Value.GettVal()).ToLocalTime();
                        creationDate = objCreationDate.ToString();
                    }
                    ListViewItem item = new ListViewItem(new string[] { fileName, creationDate, executor });
                    // The row's Tag holds the file OID, which FileForComparisonOID later returns.
                    item.Tag = fileOIDs[i];
                    this._FilesListView.Items.Add(item);
                }
        }
    }
}
