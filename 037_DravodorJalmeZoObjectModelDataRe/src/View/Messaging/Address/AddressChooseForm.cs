using System.Collections.Generic;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.Address
{
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Represents a form which allows user to choose from addresses.
    /// </summary>
    public class AddressChooseForm : Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// OK button.
        /// </summary>
        private Button _OKButton;

        /// <summary>
        /// Cancel button.
        /// </summary>
        private Button _CancelButton;

        /// <summary>
        /// The data grid view that shows addresses.
        /// </summary>
        private DataGridView _DataGridView;

        /// <summary>
        /// The check column.
        /// </summary>
        private DataGridViewCheckBoxColumn _CheckColumn;

        /// <summary>
        /// The icon column.
        /// </summary>
        private DataGridViewImageColumn _IconColumn;

        /// <summary>
        /// The name column.
        /// </summary>
        private DataGridViewTextBoxColumn _NameColumn;

        /// <summary>
        /// The email column.
        /// </summary>
        private DataGridViewTextBoxColumn _EmailColumn;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddressChooseForm"/> class.
        /// </summary>
        public AddressChooseForm()
        {
            // The font is applied after the designer has built the controls, so it reaches all of
            // them.
            this.InitializeComponent();
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Initializes the specified addresses.
        /// </summary>
        /// <param name="addressInformations">Addresses.</param>
        public void Initialize(params AddressInformation[] addressInformations)
        {
            // Handlers are detached during the rebuild so that clearing, adding and selecting rows
            // does not run them. Detaching first also keeps repeated calls from attaching them
            // twice.
            this._UnadviceEvents();
            this._DataGridView.Rows.Clear();
            if (addressInformations == null || addressInformations.Length == 0)
            {
                // On empty input the grid is left with no rows and the handlers stay detached.
                return;
            }

            // Used as a set of names already seen. The first address for each name starts checked
            // and later ones start unchecked. For names A, A, B this gives checked, unchecked,
            // checked.
            Dictionary<string, object> names = new Dictionary<string, object>();

            foreach (AddressInformation addressInformation in addressInformations)
            {
                this._AddAddress(addressInformation, !names.ContainsKey(addressInformation.Name));
                names[addressInformation.Name] = null;
            }

            // Row 0 exists because the input is non-empty. With full-row selection this selects
            // the whole row, which the Space handler acts on.
            this._DataGridView.Rows[0].Cells[1].Selected = true;
            this._AdviceEvents();

            int dpi = 0;
            using (System.Drawing.Graphics graph = this.CreateGraphics())
            {
                 dpi = (int) graph.DpiX;
            }
            
            // Above 120 DPI (125 % scaling), the check column is widened to 28 pixels.
            if (dpi > 120)
            {
                this._DataGridView.Columns[0].Width = 28;
            }
        }

        /// <summary>
        /// Avises the events.
        /// </summary>
        private void _AdviceEvents()
        {
            this._DataGridView.CellClick += this._DataGridView_CellClick;
            this._DataGridView.KeyDown += this._DataGridView_KeyDown;
            this._DataGridView.KeyPress += this._DataGridView_KeyPress;
            this._DataGridView.KeyUp += this._DataGridView_KeyUp;
            this._DataGridView.SelectionChanged += this._DataGridView_SelectionChanged;
        }

        /// <summary>
        /// Unadvieses the events.
        /// </summary>
        private void _UnadviceEvents()
        {
            this._DataGridView.CellClick -= this._DataGridView_CellClick;
            this._DataGridView.KeyDown -= this._DataGridView_KeyDown;
            this._DataGridView.KeyPress -= this._DataGridView_KeyPress;
            this._DataGridView.KeyUp -= this._DataGridView_KeyUp;
            this._DataGridView.SelectionChanged -= this._DataGridView_SelectionChanged;
        }

        /// <summary>
        /// Handles the SelectionChanged event of the _DataGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            this._UpdateOkButton();
        }

        /// <summary>
        /// Updates the ok button state.
        /// </summary>
        private void _UpdateOkButton()
        {
            // OK is enabled only while at least one row is checked.
            this._OKButton.Enabled = this.SelectedAddressInformations.Length != 0;
        }

        /// <summary>
        /// Handles the KeyUp event of the _DataGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void _DataGridView_KeyUp(object sender, KeyEventArgs e)
        {
            // Space is also swallowed here and in KeyPress so that only the KeyDown handler reacts
            // to it.
            if (e.KeyData == Keys.Space)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Handles the KeyPress event of the _DataGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyPressEventArgs"/> instance containing the event data.</param>
        private void _DataGridView_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == ' ')
            {
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Handles the KeyDown event of the _DataGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.KeyEventArgs"/> instance containing the event data.</param>
        private void _DataGridView_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space)
            {
                e.Handled = true;
                if (this._DataGridView.SelectedRows.Count != 0)
                {
                    // The first selected row decides the new value for all selected rows. A
                    // checked and an unchecked row both end up unchecked.
                    bool checkValue = false;
                    // A cell that was never set holds no bool and counts as unchecked.
                    if (this._DataGridView.SelectedRows[0].Cells[0].Value is bool)
                    {
                        checkValue = (bool)this._DataGridView.SelectedRows[0].Cells[0].Value;
                    }

                    for (int i = 0; i < this._DataGridView.SelectedRows.Count; i++)
                    {
                        this._DataGridView.SelectedRows[i].Cells[0].Value = !checkValue;
                    }

                    this._UpdateOkButton();
                }
            }
        }

        /// <summary>
        /// Handles the CellClick event of the _DataGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellEventArgs"/> instance containing the event data.</param>
        private void _DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only the check column responds. Row -1 is the header row.
            if (e.ColumnIndex != 0 || e.RowIndex == -1)
            {
                return;
            }

            // The columns are read-only, so the check state is toggled here by code.
            object value = this._DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value;
            if (value is bool)
            {
                this._DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = !((bool) value);
            }
            else
            {
                // A cell with no bool value becomes checked.
                this._DataGridView.Rows[e.RowIndex].Cells[e.ColumnIndex].Value = true;
            }

            this._UpdateOkButton();
        }

        /// <summary>
        /// Adds the address.
        /// </summary>
        /// <param name="addressInformation">Address information.</param>
        /// <param name="isChecked">if set to <c>true</c> [is checked].</param>
        private void _AddAddress(AddressInformation addressInformation, bool isChecked)
        {
            int index = this._DataGridView.Rows.Add();
            this._DataGridView.Rows[index].Cells[0].Value = isChecked;
            // The type comparison ignores case.
            this._DataGridView.Rows[index].Cells[1].Value =
                string.Compare(addressInformation.Address.Type, "SMTP", true) == 0 ? Resource.InternalEmail : Resource.GalviNorAddress_16;
            this._DataGridView.Rows[index].Cells[2].Value = addressInformation.Address.Name;
            this._DataGridView.Rows[index].Cells[3].Value = addressInformation.Address.Address;
            // SelectedAddressInformations reads the AddressInformation back from this Tag.
            this._DataGridView.Rows[index].Tag = addressInformation;
        }

        /// <summary>
        /// Gets the selected address informations.
        /// </summary>
        /// <value>User selection.</value>
        public AddressDescription2[] SelectedAddressInformations
        {
            get
            {
                List<AddressDescription2> descriptions = new List<AddressDescription2>();
                for (int i = 0; i < this._DataGridView.Rows.Count; i++)
                {
                    // Results keep the grid's row order. Rows with no bool value or with an
                    // unexpected Tag are skipped.
                    if (this._DataGridView.Rows[i].Cells[0].Value is bool && (bool) this._DataGridView.Rows[i].Cells[0].Value)
                    {
                        AddressInformation addressInformation = this._DataGridView.Rows[i].Tag as AddressInformation;
                        if (addressInformation != null)
                        {
                            descriptions.Add(addressInformation.Address);
                        }
                    }
                }

                return descriptions.ToArray();
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddressChooseForm));
            this._OKButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._DataGridView = new System.Windows.Forms.DataGridView();
            this._CheckColumn = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this._IconColumn = new System.Windows.Forms.DataGridViewImageColumn();
            this._NameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._EmailColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _DataGridView
            // 
            this._DataGridView.AllowUserToAddRows = false;
            this._DataGridView.AllowUserToDeleteRows = false;
            this._DataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this._DataGridView, "_DataGridView");
            this._DataGridView.BackgroundColor = System.Drawing.SystemColors.Window;
            this._DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._CheckColumn,
            this._IconColumn,
            this._NameColumn,
            this._EmailColumn});
            this._DataGridView.GridColor = System.Drawing.SystemColors.Window;
            this._DataGridView.Name = "_DataGridView";
            this._DataGridView.ReadOnly = true;
            this._DataGridView.RowHeadersVisible = false;
            this._DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // _CheckColumn
            // 
            this._CheckColumn.FillWeight = 24F;
            resources.ApplyResources(this._CheckColumn, "_CheckColumn");
            this._CheckColumn.Name = "_CheckColumn";
            this._CheckColumn.ReadOnly = true;
            this._CheckColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // _IconColumn
            // 
            this._IconColumn.FillWeight = 24F;
            resources.ApplyResources(this._IconColumn, "_IconColumn");
            this._IconColumn.Name = "_IconColumn";
            this._IconColumn.ReadOnly = true;
            this._IconColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // _NameColumn
            // 
            resources.ApplyResources(this._NameColumn, "_NameColumn");
            this._NameColumn.Name = "_NameColumn";
            this._NameColumn.ReadOnly = true;
            // 
            // _EmailColumn
            // 
            this._EmailColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this._EmailColumn, "_EmailColumn");
            this._EmailColumn.Name = "_EmailColumn";
            this._EmailColumn.ReadOnly = true;
            // 
            // AddressChooseForm
            // 
            this.AcceptButton = this._OKButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._DataGridView);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._OKButton);
            this.Name = "AddressChooseForm";
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
