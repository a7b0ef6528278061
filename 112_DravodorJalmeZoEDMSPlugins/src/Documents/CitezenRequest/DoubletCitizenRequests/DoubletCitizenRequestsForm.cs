/*
 * Shows citizen requests grouped by registration number in a grid and lets the user tick at most
 * one row. Ticking a row derives the next duplicate number "regNum/count", which NextDoubletNumber
 * exposes. Load fills the grid and stores "key;OID" in each row's Tag. Double-clicking a text
 * cell, or choosing the context menu's open item, parses that tag and opens the request modally
 * through the parent holder's session. _RowIndex carries the right-clicked row from the MouseUp
 * handler to the menu handler.
 */
namespace Dravodor.JalmeZo.EDMS.Plugins.Documents.CitezenRequest.DoubletCitizenRequests
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using Dravodor.JalmeZo.ApplicationServer.Converters;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
    using Dravodor.FUIS;

    public partial class DoubletCitizenRequestsForm : Form
    {
        /// <summary>
        /// InitializeComponent wires the Load handler, and that handler iterates
        /// _SortedCitizenRequest, so the dictionary passed here must be non-null before the form is
        /// shown.
        /// </summary>
        public DoubletCitizenRequestsForm(IObjectHolder parentHolder, Dictionary<string, List<DoubletData>> sortedCitizenRequest)
        {
            InitializeComponent();
            _ParentHolder = parentHolder;
            _SortedCitizenRequest = sortedCitizenRequest;
        }

        private void DoubletCitizenRequestsForm_Load(object sender, EventArgs e)
        {
            //Заполняем таблицу, в случае наличия документов с одинаковым регистрационным номером
            foreach (KeyValuePair<string, List<DoubletData>> dictionary in this._SortedCitizenRequest)
            {
                for (int i = 0; i < dictionary.Value.Count; i++)
                {
                    var items = new List<object>();

                    items.Add(CheckState.Unchecked);            //Checkbox
                    items.Add(dictionary.Value[i].Name);        //Name
                    items.Add(dictionary.Value[i].Content);     //Content

                    int index = _CitizenRequestsDataGridView.Rows.Add(items.ToArray());

                    // Token 0 holds the dictionary key (the registration number) and token 1 holds
                    // the OID text. The check handler and _ShowCitizenRequestForm split on ';' and
                    // read exactly those positions.
                    _CitizenRequestsDataGridView.Rows[index].Tag = string.Format("{0};{1}", dictionary.Key, DS.OIDExtensions.ToStringRepresentation(dictionary.Value[i].CitizenRequestOID));
                }
            }

            // These handlers are attached in Load rather than in the designer. The context menu is
            // created here and is disposed together with the form.
            _CitizenRequestsDataGridView.MouseUp += _CitizenRequestsDataGridView_MouseUp;

            _ContextMenuStrip = new ContextMenuStrip();
            _ContextMenuStrip.Items.Add(Resources.OpenText).Click += openItem_Click;
            this.Disposed += (s, args) => _ContextMenuStrip.Dispose();

            _CitizenRequestsDataGridView.CellContentDoubleClick += _CitizenRequestsDataGridView_CellContentDoubleClick;
            // Clears the default selection so that no row starts highlighted.
            _CitizenRequestsDataGridView.ClearSelection();
        }

        private void _CitizenRequestsDataGridView_CellContentDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1)
            {
                return;
            }
            // On the checkbox column, a double-click is routed to the click handler, so the second
            // click still re-runs the single-tick logic instead of opening the request.
            if (e.ColumnIndex == 0)
            {
                _CitizenRequestsDataGridView_CellContentClick(sender, e);
                return;
            }

            this._ShowCitizenRequestForm(e.RowIndex);
        }

        private void openItem_Click(object sender, EventArgs e)
        {
            // _RowIndex has already been set by the right-click MouseUp handler, because the menu
            // is only shown after a row hit succeeds.
            this._ShowCitizenRequestForm(this._RowIndex);
        }

        private void _ShowCitizenRequestForm(int index)
        {
            // The row Tag has the form "regNum;OID", so tokens[1] is the request's OID text.
            string[] tokens = (_CitizenRequestsDataGridView.Rows[index].Tag as string).Split(';');

            DS.OID citizenRequestOID = OID.FromString(tokens[1]);

            using (new SystemWaitCursor())
            {
                // An empty or unspecified OID opens nothing. Otherwise the holder and the window
                // form are both disposed when the modal dialog closes.
                if (!OID.IsEmptyOrUnspecified(citizenRequestOID))
                {
                    using (IObjectHolder objectHolder = this._ParentHolder.Session.OpenObject(citizenRequestOID))
                    {
                        using (var form = (IWindowForm)objectHolder.Category.FormInfoManager.OpenForm(FormContext.Window, null))
                        {
                            // If no window form is returned, or the form cannot load an object,
                            // the method returns silently and nothing is shown.
                            if (form == null)
                            {
                                return;
                            }

                            IPersistObject persist = form as IPersistObject;
                            if (persist == null)
                            {
                                return;
                            }

                            // The form gets the session's view site first. That site then supplies
                            // the object site that LoadObject needs to bind the holder into the
                            // form.
                            form.SetSite(this._ParentHolder.Session.ViewSite);

                            IObjectSite site;
                            this._ParentHolder.Session.ViewSite.GetObjectSite(persist, objectHolder, out site);
                            persist.LoadObject(objectHolder, null, site);

                            form.Form.StartPosition = FormStartPosition.CenterParent;

                            form.ShowModal();
                        }
                    }
                }
            }
        }

        private void _CitizenRequestsDataGridView_MouseUp(Object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Clicks on headers or on empty grid space give a negative row index and show no
                // menu.
                DataGridView.HitTestInfo hit = this._CitizenRequestsDataGridView.HitTest(e.X, e.Y);
                if (hit.RowIndex < 0)
                {
                    return;
                }
                this._RowIndex = hit.RowIndex;
                this._CitizenRequestsDataGridView.ClearSelection();
                this._CitizenRequestsDataGridView.Rows[_RowIndex].Selected = true;
                // Mouse coordinates are relative to the grid, so they are converted to screen
                // coordinates for the menu.
                this._ContextMenuStrip.Show(this._CitizenRequestsDataGridView.PointToScreen(new System.Drawing.Point(e.X, e.Y)));
            }
        }

        private void _CitizenRequestsDataGridView_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            // Text cells open with read-only editors, so names and contents cannot be changed,
            // while the checkbox column stays toggleable.
            if (e.Control is System.Windows.Forms.TextBox)
            {
                (e.Control as System.Windows.Forms.TextBox).ReadOnly = true;
            }
        }

        /// <summary>
        /// This is null while no row is ticked. Otherwise it holds "regNum/count" as set by the
        /// check handler.
        /// </summary>
        public string NextDoubletNumber
        {
            get
            {
                return _NextDoubletNumber;
            }
            set
            {
                _NextDoubletNumber = value;
            }
        }

        private void _CitizenRequestsDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex == -1 || e.ColumnIndex == -1)
            {
                return;
            }
                
            if(e.ColumnIndex != 0)
            {
                return;
            }

            // The label and the number are reset first, so unticking a row leaves both empty.
            this._NextRegNumLabel.Text = string.Empty;            
            this.NextDoubletNumber = null;

            for (int i = 0; i < this._CitizenRequestsDataGridView.RowCount; i++)
            {
                if (this._CitizenRequestsDataGridView.Rows[i].Index == e.RowIndex)
                {                    
                    // EditedFormattedValue is used because during a content click the checkbox's
                    // new state is not yet committed to Value.
                    if (Convert.ToBoolean(this._CitizenRequestsDataGridView.Rows[i].Cells[0].EditedFormattedValue))
                    {
                        string regNum = (this._CitizenRequestsDataGridView.Rows[i].Tag as string).Split(';')[0];
                       
                        // Example: if key "15" maps to a list of 2 requests, the number becomes
                        // "15/2". A key missing from the dictionary falls back to "15/1".
                        int count = 1;
                        List<DoubletData> data;
                        if (_SortedCitizenRequest.TryGetValue(regNum, out data))
                        {
                            count = data.Count;
                        }
                        this.NextDoubletNumber = string.Format("{0}/{1}", regNum, count);
                        this._NextRegNumLabel.Text = string.Format(Resources.NextDoubletNumberText, this.NextDoubletNumber);
                    }
                }
                else
                {
                    // Every other row is unticked, which keeps at most one checked row.
                    this._CitizenRequestsDataGridView.Rows[i].Cells[0].Value = false;
                }
            }
        }
    }
}
