/*
 * A properties page for the trigger in ObjectHolder that shows one row for each folder in its
 * EventsSource attribute. Each row shows the folder's owner as From and its other actors as To. On
 * activation it adds two columns and reads the rows from the server. Add and delete come from the
 * context menu or from ActionPerform by action name. Add opens AddFromToForm, grants recipients
 * Read on the sender's Inbox and attaches that Inbox to EventsSource; delete undoes both for each
 * selected row. Column clicks re-sort through a shared ListViewColumnSorter, and the delete action
 * follows the selection.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailCopyTrigger;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using System.Text;
using SortOrder = DS.SortOrder;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailCopyTrigger
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public partial class MailCopyTriggerForm : BasePropertiesControl
    {

        /// <summary>
        /// The two action names must match the ones MailCopyTriggerFormActions registers, since
        /// ActionPerform dispatches on these strings.
        /// </summary>
        public static readonly string UniqueName = typeof(MailCopyTriggerForm).ToString();
        public static string ActionAddEventsSourceName = "AddEventsSource";
        public static string ActionDeleteEventsSourceName = "DeleteEventsSource";
        /// <summary>
        /// Shared by the list view, which calls Compare, and by the column-click handler, which
        /// changes its column and order.
        /// </summary>
        ListViewColumnSorter _LvwColumnSorter;

        public MailCopyTriggerForm()
        {
            InitializeComponent();
            _LvwColumnSorter = new ListViewColumnSorter();
            // The sorter starts with Order None, whose Compare returns 0, so rows keep insertion
            // order until the first column click.
            _FromToListView.ListViewItemSorter = _LvwColumnSorter;

            _FromToListView.ContextMenuStrip = _ContextMenuStrip;
            _ContextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(_ContextMenuStrip_Opening);
        }

        /// <summary>
        /// Items[1] is the Delete entry because InitializeActionsButtons adds Add first and Delete
        /// second. Delete is greyed out when nothing is selected.
        /// </summary>
        void _ContextMenuStrip_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (_FromToListView.SelectedItems.Count == 0)
            {
                _ContextMenuStrip.Items[1].Enabled = false;
                return;
            }
            _ContextMenuStrip.Items[1].Enabled = true;
        }
        
        protected override void ActivateRoutine()
        {
            base.ActivateRoutine();

            // Columns are added before the rows are filled, so each row's second subitem lands in
            // the To column.
            _InizializeListView();
            _FillListView();
        }

        private void _InizializeListView()
        {
            _FromToListView.View = System.Windows.Forms.View.Details;
            
            _FromToListView.Columns.Add(Resources.From).Width = 150;
            // To takes the remaining width: a 400-pixel list gives From 150 and To 250.
            _FromToListView.Columns.Add(Resources.To).Width = _FromToListView.Width - _FromToListView.Columns[0].Width;
            _FromToListView.Items.Clear();
        }

        /// <summary>
        /// Each EventsSource OID becomes a row only if its ObjectOwnerOID is readable. Actors other
        /// than the owner become To. With owner O and actors [O, A, B], To is [A, B] and the text
        /// is "A;B".
        /// </summary>
        private void _FillListView()
        {
            _FromToListView.Items.Clear();

            // A missing or non-existent attribute leaves the list empty, because it was cleared
            // first.
            IObjectPropertyHolder subifHoldersPropety = ObjectHolder[ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.EventsSource.Tag];
            if (subifHoldersPropety == null || !subifHoldersPropety.Exists)
                return;

            DS.OID[] OIDs = subifHoldersPropety.OIDs;
            for (int i = 0; i < OIDs.Length; i++)
            {
                DS.ObjectProperty[] props = ObjectHolder.Session.ObjectDataManager.GetProperties(OIDs[i], new DS.TPropertyTag[] { ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID });
                // Only the first returned property is checked. If its tag is not ObjectOwnerOID,
                // this source gets no row.
                if (props != null && ApplicationServer.Converters.PropertyTag.Equals(props[0].PropertyTag, ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags.ObjectOwnerOID))
                {
                    DS.OID objectOwnerOID = props[0].Value.GetoidVal();
                    ItemTrigger it = new ItemTrigger();
                    it.From = objectOwnerOID;
                    ListViewItem lvi = _FromToListView.Items.Add(ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(objectOwnerOID));
                    lvi.Tag = it;

                    OID[] actorOIDs = ObjectHolder.Session.ObjectDataManager.AccessControlManager.GetActors(OIDs[i]);

                    // With no actors, it.To stays null and the row has no To subitem.
                    if (actorOIDs != null && actorOIDs.Length != 0)
                    {
                        List<OID> actorOIDList = new List<OID>();
                        
                        for (int j = 0; j < actorOIDs.Length; j++)
                        {
                            // The owner is dropped so the sender does not also appear among the
                            // recipients.
                            if (ApplicationServer.Converters.OID.Equals(actorOIDs[j], objectOwnerOID))
                                continue;
                            actorOIDList.Add(actorOIDs[j]);
                        }
                        it.To = actorOIDList.ToArray();

                        // The names are indexed in parallel with actorOIDList. They are joined
                        // with ";" and no space, unlike the "; " used in AddFromToForm.
                        string[] actorOIDsDisplayNames = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayNames(actorOIDList.ToArray());

                        StringBuilder sDisplayNames = new StringBuilder();
                        for (int j = 0; j < actorOIDList.Count; j++)
                        {
                            if (sDisplayNames.Length != 0) sDisplayNames.Append(";");
                            sDisplayNames.Append(actorOIDsDisplayNames[j]);
                        }
                        lvi.SubItems.Add(sDisplayNames.ToString());
                    }
                }
            }
        }

        protected override void InitializeActionsButtons()
        {
            base.InitializeActionsButtons();
            // The order of these two calls fixes Delete at index 1, which the Opening handler
            // relies on.
            _ContextMenuStrip.Items.Add(Resources.AddText, Resources.AddImage, _AddEventsSource_Perform);
            _ContextMenuStrip.Items.Add(Resources.DeleteText, Resources.DeleteImage, _DeleteEventsSource_Perform);
        }

        private void _DeleteEventsSource_Perform(object sender, EventArgs e)
        {
            _DeleteEventsSource_Perform();
        }

        /// <summary>
        /// Does nothing without a selection or if the user cancels. Rows are walked from the last
        /// to the first because removing a row shrinks SelectedItems; three selected rows are
        /// visited as 2, 1, 0. For each row the sender's Inbox is found, the To actors are removed
        /// from it and it is detached from EventsSource. A row with a null Tag or no Inbox stays,
        /// and any exception leaves that row in place while the loop continues.
        /// </summary>
        private void _DeleteEventsSource_Perform()
        {
            if (_FromToListView.SelectedIndices.Count == 0) return;
            if (MessageBox.Show(Resources.DeleteItemsText, Resources.DeleteText, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                return;

            for (int i = _FromToListView.SelectedItems.Count - 1; i >= 0; i--)
            {
                try
                {
                    ItemTrigger it = (ItemTrigger)_FromToListView.SelectedItems[i].Tag;
                    if (it == null) continue;
                    OID[] indbox = ObjectHolder.Session.MessagingManager.GetSpecialMessagingFolders(it.From, new ApplicationServer.Messaging.SpecialMessagingFolder[] { ApplicationServer.Messaging.SpecialMessagingFolder.Inbox });
                    if (indbox == null || indbox.Length == 0) continue;

                    ObjectHolder.Session.ObjectDataManager.AccessControlManager.RemoveActors(indbox[0], it.To);
                    ObjectHolder.Session.ObjectDataManager.RemoveChild(ObjectHolder.Id, ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.EventsSource.Tag, indbox[0]);
                    _FromToListView.Items.Remove(_FromToListView.SelectedItems[i]);
                }
                catch { }
            }
        }

        private void _AddEventsSource_Perform(object sender, EventArgs e)
        {
            _AddEventsSource_Perform();   
        }

        /// <summary>
        /// Returns without changes if the dialog is not confirmed or the sender has no Inbox.
        /// Otherwise it grants Read, attaches the Inbox to EventsSource, then adds a row tagged
        /// with the new ItemTrigger.
        /// </summary>
        private void _AddEventsSource_Perform()
        {
            using (AddFromToForm af = new AddFromToForm(ObjectHolder.Session))
            {
                if (af.ShowDialog() != DialogResult.OK) return;

                OID from = af.From;
                OID[] to = af.UsersAndGroupsAreSelected;

                ItemTrigger it = new ItemTrigger();
                it.From = from;
                it.To = to;

                // Fetched before the Inbox check and indexed in parallel with to when the To text
                // is built below.
                string[] actorOIDsDisplayNames = ObjectHolder.Session.ObjectDataManager.GetObjectDisplayNames(to);
                OID[] indbox = ObjectHolder.Session.MessagingManager.GetSpecialMessagingFolders(from, new ApplicationServer.Messaging.SpecialMessagingFolder[] { ApplicationServer.Messaging.SpecialMessagingFolder.Inbox });
                if (indbox == null || indbox.Length == 0) return;

                List<ApplicationServer.ObjectDataManagment.AccessControl.ACL> acls = new List<ApplicationServer.ObjectDataManagment.AccessControl.ACL>();
                List<ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields> fields = new List<ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields>();

                ApplicationServer.ObjectDataManagment.AccessControl.ACL acl = new ApplicationServer.ObjectDataManagment.AccessControl.ACL();
                acl.Read = ApplicationServer.ObjectDataManagment.AccessControl.PermissionState.Allowed;

                // One ACL object with Read Allowed is reused, and acls and fields get one entry
                // per recipient to match to. Two recipients give acls [acl, acl] and fields [Read,
                // Read].
                foreach (var item in to)
                {
                    acls.Add(acl);
                    fields.Add(ApplicationServer.ObjectDataManagment.AccessControl.ACL.Fields.Read);
                }

                // Rights are set before the Inbox is linked to the trigger's EventsSource.
                ObjectHolder.Session.ObjectDataManager.AccessControlManager.SetACLs(indbox[0], to, acls.ToArray(), fields.ToArray());
                ObjectHolder.Session.ObjectDataManager.AddChild(ObjectHolder.Id, ApplicationServer.AsyncTrigger.Schema.Trigger.Attributes.EventsSource.Tag, indbox[0]);
                
                ListViewItem lvi = _FromToListView.Items.Add(ObjectHolder.Session.ObjectDataManager.GetObjectDisplayName(from));
                // The Tag and To text are set on the row just added.
                lvi.Tag = it;

                StringBuilder sDisplayNames = new StringBuilder();
                for (int i = 0; i < to.Length; i++)
                {
                    if (sDisplayNames.Length != 0) sDisplayNames.Append(";");
                    sDisplayNames.Append(actorOIDsDisplayNames[i]);
                }
                lvi.SubItems.Add(sDisplayNames.ToString());
            }
        }

        /// <summary>
        /// SizeChanged can fire before ActivateRoutine adds the columns, so nothing is resized
        /// until they exist.
        /// </summary>
        private void _FromToListView_SizeChanged(object sender, EventArgs e)
        {
            if (_FromToListView.Columns.Count == 0) return;
            _FromToListView.Columns[1].Width = _FromToListView.Width - _FromToListView.Columns[0].Width;

        }

        private void _FromToListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            _UpdateButtonsState();
        }

        /// <summary>
        /// Reapplies the selection rule after the base refresh, so the Delete action stays off
        /// without a selection.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            _UpdateButtonsState();
        }

        /// <summary>
        /// The Delete action is on only while a row is selected; if no such action is registered,
        /// nothing changes.
        /// </summary>
        private void _UpdateButtonsState()
        {
            IAction actionDelete = _FindActionByName(ActionDeleteEventsSourceName);
            if (actionDelete != null)
            {
                actionDelete.Enabled = true;
                if (_FromToListView.SelectedItems.Count == 0)
                {
                    actionDelete.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Returns null when no action manager is attached, which callers treat as "action absent".
        /// </summary>
        private IAction _FindActionByName(string name)
        {
            if (_ActionManager == null)
                return null;

            return _ActionManager.FindAction(name);
        }

        private void _FromToListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Определяем, щелкнули ли мы по той же ячейке, что и в прошлый раз.
            if (e.Column == _LvwColumnSorter.SortColumn)
            {
                // Переопределяем порядок сортировки.
                if (_LvwColumnSorter.Order == System.Windows.Forms.SortOrder.Ascending)
                {
                    // A click on the sorted column flips between Descending and Ascending;
                    // Descending makes Compare negate its result.
                    _LvwColumnSorter.Order = System.Windows.Forms.SortOrder.Descending;
                }
                else
                {
                    // This branch also handles Order None, so the first click on column 0, the
                    // default column, sorts it ascending.
                    _LvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
                }
            }
            else
            {
                // Устанавливаем номер столбца, по которому будет выполняться сортировка.
                _LvwColumnSorter.SortColumn = e.Column;
                // A newly clicked column always starts ascending, whatever the previous column's
                // order was.
                _LvwColumnSorter.Order = System.Windows.Forms.SortOrder.Ascending;
            }

            // Выполняем сортировку с новыми параметрами сортировки.
            _FromToListView.Sort();
        }

        /// <summary>
        /// The base handles its own actions first. Then the two names declared above are routed to
        /// add or delete, and other names reach only the base.
        /// </summary>
        public override void ActionPerform(string actionUniqueName)
        {
            base.ActionPerform(actionUniqueName);
            if (actionUniqueName == ActionAddEventsSourceName)
            {
                _AddEventsSource_Perform();
                return;
            }
            if (actionUniqueName == ActionDeleteEventsSourceName)
            {
                _DeleteEventsSource_Perform();
                return;
            }
        }
    }
}
