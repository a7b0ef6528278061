namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldEditorControl
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Windows.Forms.Layout;
    using Dravodor.JalmeZo.ObjectModel.Data;
    using Dravodor.JalmeZo.ObjectModel.Data.DocumentType;

    /// <summary>
    /// Represents the field type editor control.
    /// </summary>
    public class FieldTypeEditorControl : UserControl
    {
        #region Members

        /// <summary>
        /// The JalmeZo session.
        /// </summary>
        private IJalmeZoSession _JalmeZoSession;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The field type grid.
        /// </summary>
        private FieldTypeDataGridView _FieldTypeDataGridView;

        /// <summary>
        /// The check box to show hidden fields.
        /// </summary>
        private CheckBox _ShowHiddenFieldsCheckBox;

        /// <summary>
        /// The field counter label.
        /// </summary>
        private Label FieldCountLabel;

        #endregion

        #region Class Methods ================================================

        /// <summary>
        /// Initializes a new instance of the <see cref="Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.FieldEditorControl.FieldTypeEditorControl"/> class.
        /// </summary>
        public FieldTypeEditorControl()
        {
            this.InitializeComponent();
            // Replaces the designer literal with text from the DocumentType-level Resources class,
            // not the Resources class of this namespace that supplies the field count text.
            this._ShowHiddenFieldsCheckBox.Text = Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.Resources.ShowHiddenFields;
            // Subscribed after InitializeComponent, because the grid only exists from there on;
            // both handlers re-raise the grid's events with this control as sender.
            this._FieldTypeDataGridView.SelectionChanged += this._FieldTypeDataGridView_SelectionChanged;
            this._FieldTypeDataGridView.CellMouseDoubleClick += this._FieldTypeDataGridView_CellMouseDoubleClick;
        }

        #endregion

        #region Properties ===================================================

        /// <summary>
        /// Gets the field type data grid view.
        /// </summary>
        /// <value>
        /// The field type data grid view.
        /// </value>
        public FieldTypeDataGridView FieldTypeDataGridView
        {
            get
            {
                return this._FieldTypeDataGridView;
            }
        }

        #endregion

        #region Methods ======================================================

        /// <summary>
        /// Handles the CellMouseDoubleClick event of the _FieldTypeDataGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.DataGridViewCellMouseEventArgs"/> instance containing the event data.</param>
        private void _FieldTypeDataGridView_CellMouseDoubleClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Row index -1 is the column header row, so double-clicking a header never raises
            // FieldChoosed.
            if (e.RowIndex == -1)
            {
                return;
            }

            // The event carries no field; handlers read SelectedFields to learn which one was
            // chosen.
            this._FireFieldChoosed();
        }

        #endregion

        #region Events =======================================================

        /// <summary>
        /// Occurs when [field choosed].
        /// </summary>
        public event EventHandler FieldChoosed;

        /// <summary>
        /// Fires the field choosed.
        /// </summary>
        private void _FireFieldChoosed()
        {
            if (this.FieldChoosed != null)
            {
                this.FieldChoosed(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Properties ===================================================

        /// <summary>
        /// Gets or sets the mode.
        /// </summary>
        /// <value>
        /// The mode.
        /// </value>
        public FieldTypeDataGridView.WorkMode Mode
        {
            get
            {
                return this._FieldTypeDataGridView.Mode;
            }

            set
            {
                this._FieldTypeDataGridView.Mode = value;
            }
        }

        /// <summary>
        /// Gets the custom fields.
        /// </summary>
        /// <value>
        /// The custom fields.
        /// </value>
        public DocumentTypeFieldDescription[] CustomFields
        {
            get
            {
                return this._FieldTypeDataGridView.CustomFields;
            }
        }

        /// <summary>
        /// Gets all fields.
        /// </summary>
        /// <value>
        /// All fields.
        /// </value>
        public DocumentTypeFieldDescription[] AllFields
        {
            get
            {
                return this._FieldTypeDataGridView.Fields;
            }
        }

        #endregion

        #region Methods ======================================================

        /// <summary>
        /// Adds the fields.
        /// </summary>
        /// <param name="fieldsDescription">The fields description.</param>
        public void AddFields(DocumentTypeFieldDescription[] fieldsDescription)
        {
            // Add the fields.
            this._FieldTypeDataGridView.AddFields(fieldsDescription, true);

            // Refresh the field counter.
            this.RefreshCountFieldLabel();
        }

        /// <summary>
        /// Adds the field.
        /// </summary>
        /// <param name="fieldDescription">The field description.</param>
        public void AddField(DocumentTypeFieldDescription fieldDescription)
        {
            // Add the fields.
            this._FieldTypeDataGridView.AddField(fieldDescription, true);

            // Refresh the field counter.
            this.RefreshCountFieldLabel();
        }

        /// <summary>
        /// Removes the fields.
        /// </summary>
        /// <param name="fieldsDescription">The fields description.</param>
        public void RemoveFields(DocumentTypeFieldDescription[] fieldsDescription)
        {
            this._FieldTypeDataGridView.RemoveFields(fieldsDescription);

            // Refresh the field counter.
            this.RefreshCountFieldLabel();
        }

        /// <summary>
        /// Edits the field.
        /// </summary>
        /// <param name="value">The value.</param>
        public void EditField(DocumentTypeFieldDescription value)
        {
            this._FieldTypeDataGridView.EditField(value);
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            this._FieldTypeDataGridView.Clear();

            // Refresh the field counter.
            this.RefreshCountFieldLabel();
        }

        /// <summary>
        /// Deletes all fields except these.
        /// </summary>
        /// <param name="fieldsDescription">The fields description.</param>
        /// <param name="exceptCustom">if set to <c>true</c> [except custom].</param>
        /// <returns>The list of delete fields.</returns>
        public DocumentTypeFieldDescription[] DeleteAllFieldsExceptThese(DocumentTypeFieldDescription[] fieldsDescription, bool exceptCustom)
        {
            // Check arguments.
            if (fieldsDescription == null || fieldsDescription.Length == 0)
            {
                // Null or empty input touches neither grid nor counter, and the null result tells
                // callers nothing was deleted; SetParentCategories relies on this.
                return null;
            }

            DocumentTypeFieldDescription[] deletedFields = this._FieldTypeDataGridView.DeleteAllFieldsExceptThese(fieldsDescription, exceptCustom);

            // Refresh the field counter.
            this.RefreshCountFieldLabel();
            return deletedFields;
        }

        /// <summary>
        /// Replaces the existing fields with these.
        /// </summary>
        /// <param name="fieldsDescription">The fields description.</param>
        /// <returns>The removed fields.</returns>
        public DocumentTypeFieldDescription[] ReplaceExistingFieldsWithThese(DocumentTypeFieldDescription[] fieldsDescription)
        {
            // Check arguments.
            if (fieldsDescription == null || fieldsDescription.Length == 0)
            {
                // Null or empty input leaves the grid as it is. This method does not refresh the
                // counter; SetCategories refreshes it after re-adding the returned fields.
                return null;
            }

            // Remove all fields already exiting.
            return this._FieldTypeDataGridView.ReplaceExistingFieldsWithThese(fieldsDescription);
        }

        /// <summary>
        /// Initializes the specified jalmeZo session.
        /// </summary>
        /// <param name="jalmeZoSession">The jalmeZo session.</param>
        public void Initialize(IJalmeZoSession jalmeZoSession)
        {
            // SetParentCategories and SetCategories read this session, so Initialize must run
            // before either of them is called.
            this._JalmeZoSession = jalmeZoSession;
            this._FieldTypeDataGridView.Initialize(jalmeZoSession);

            // Refresh the field counter.
            this.RefreshCountFieldLabel();
        }

        /// <summary>
        /// Handles the CheckedChanged event of the _ShowHiddenFieldsCheckBox control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _ShowHiddenFieldsCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this._FieldTypeDataGridView.ShowHidden = this._ShowHiddenFieldsCheckBox.Checked;

            // Refresh the field counter.
            this.RefreshCountFieldLabel();
        }

        /// <summary>
        /// Sets the parent categories.
        /// </summary>
        /// <param name="categoriesOIDs">The categories OI ds.</param>
        public void SetParentCategories(DS.OID[] categoriesOIDs)
        {
            // Check arguments.
            if (categoriesOIDs == null || categoriesOIDs.Length == 0)
            {
                // Without categories the grid keeps its current fields and nothing is narrowed.
                return;
            }

            // Get all fields of these categories.
            DocumentTypeFieldDescription[] selectedFields = this._JalmeZoSession.DocumentTypeManager.GetDocumentTypeFieldsByDocumentType(categoriesOIDs);

            // To display all visible fields, delete all hidden fields.
         	DocumentTypeFieldDescription[] hiddenFields = this.DeleteAllFieldsExceptThese(selectedFields, true);
         	// Null comes back when the categories yield no fields at all; then nothing was deleted
         	// and the grid is not narrowed.
         	if(hiddenFields != null)
         	{
            	// The deleted fields are put back with false where AddField and AddFields pass
            	// true, so no field leaves the grid and only that flag changes for fields outside
            	// the categories. This direct grid call does not refresh the counter, hence the
            	// refresh below.
            	this._FieldTypeDataGridView.AddFields(hiddenFields, false);
         	}
        
            // Refresh the field counter.
            this.RefreshCountFieldLabel();
        }

        /// <summary>
        /// Sets the categories.
        /// </summary>
        /// <param name="categoryOID">The category OID.</param>
        public void SetCategories(DS.OID categoryOID)
        {
            // Get the fields declared by the category itself.
            var category = this._JalmeZoSession.DocumentTypeManager.GetDocumentTypes(new[] {categoryOID})[0];
            var newFields = new List<DocumentTypeFieldDescription>();
            if (category.Fields.Length > 0)
            {
                for (int i = 0; i < category.Fields.Length; i++)
                {
                    // Fields whose ParentCategoryOID names another category are skipped.
                    if (DS.OIDExtensions.IsEquals(category.Category.CategoryOID, category.Fields[i].AttributeDescription.ParentCategoryOID))
                    {
                        newFields.Add(category.Fields[i]);
                    }
                }
            }
                        
            // Replace the existing fields with the fields of this category.
            var availableFields = this.ReplaceExistingFieldsWithThese(newFields.ToArray());

            // Add the returned fields as visible fields.
            if (availableFields != null)
            {
                // Fields handed back by the grid return with true, the flag the public AddFields
                // uses. When the category declares no fields, ReplaceExistingFieldsWithThese
                // returns null and the grid keeps its content.
                this._FieldTypeDataGridView.AddFields(availableFields, true);
            }

            // Refresh the field counter.
            this.RefreshCountFieldLabel();
        }

        /// <summary>
        /// Gets the selected fields.
        /// </summary>
        /// <value>
        /// The selected fields.
        /// </value>
        public DocumentTypeFieldDescription[] SelectedFields
        {
            get
            {
                return this._FieldTypeDataGridView.SelectedFields;
            }
        }

        /// <summary>
        /// Gets the filed count.
        /// </summary>
        /// <value>The filed count.</value>
        public int FiledsCount
        {
            get
            {
                // Counts every grid row whatever its flag; the label shows this number only as of
                // the last RefreshCountFieldLabel call.
                return this._FieldTypeDataGridView.Rows.Count;
            }
        }

        #endregion

        #region Events =======================================================

        /// <summary>
        /// Occurs when [selection changed].
        /// </summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Handles the SelectionChanged event of the _FieldTypeDataGridView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void _FieldTypeDataGridView_SelectionChanged(object sender, EventArgs e)
        {
            this._FireSelectionChanged();
        }

        /// <summary>
        /// Fires the selection changed.
        /// </summary>
        private void _FireSelectionChanged()
        {
            if (this.SelectionChanged != null)
            {
                this.SelectionChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        /// <summary>
        /// Refreshes the count field label.
        /// </summary>
        public void RefreshCountFieldLabel()
        {
            // Resources here is the class in this namespace. Example: a lookup giving "Fields:"
            // with 12 rows yields "Fields: 12". Public so callers that change rows through the
            // FieldTypeDataGridView property can bring the label up to date.
            this.FieldCountLabel.Text = Resources.FieldCount + " " + this.FiledsCount.ToString();
        }

        /// <summary>
        /// Exists the attribute in grid.
        /// </summary>
        /// <param name="attributeOID">The attribute OID.</param>
        /// <returns>True, if the attribute exist in grid.</returns>
        public bool ExistAttributeInGrid(DS.OID attributeOID)
        {
            return this._FieldTypeDataGridView.ExistAttributeInGrid(attributeOID);
        }

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The grid, label and check box are members of Controls and are disposed by
            // base.Dispose, not through components.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this._ShowHiddenFieldsCheckBox = new CheckBox();
            this.FieldCountLabel = new Label();
            this._FieldTypeDataGridView = new FieldTypeDataGridView();
            ((System.ComponentModel.ISupportInitialize)this._FieldTypeDataGridView).BeginInit();
            this.SuspendLayout();

            // _ShowHiddenFieldsCheckBox
            this._ShowHiddenFieldsCheckBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this._ShowHiddenFieldsCheckBox.AutoSize = true;
            this._ShowHiddenFieldsCheckBox.Location = new System.Drawing.Point(422, 288);
            this._ShowHiddenFieldsCheckBox.Name = "_ShowHiddenFieldsCheckBox";
            this._ShowHiddenFieldsCheckBox.Size = new System.Drawing.Size(115, 17);
            this._ShowHiddenFieldsCheckBox.TabIndex = 5;
            this._ShowHiddenFieldsCheckBox.Text = "Show hidden fields";
            this._ShowHiddenFieldsCheckBox.UseVisualStyleBackColor = true;
            this._ShowHiddenFieldsCheckBox.Visible = false;
            this._ShowHiddenFieldsCheckBox.CheckedChanged += this._ShowHiddenFieldsCheckBox_CheckedChanged;

            // FieldCountLabel
            this.FieldCountLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.FieldCountLabel.AutoSize = true;
            this.FieldCountLabel.Location = new System.Drawing.Point(3, 289);
            this.FieldCountLabel.Name = "FieldCountLabel";
            this.FieldCountLabel.Size = new System.Drawing.Size(62, 13);
            this.FieldCountLabel.TabIndex = 6;
            this.FieldCountLabel.Text = "Field count:";

            // _FieldTypeDataGridView
            this._FieldTypeDataGridView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this._FieldTypeDataGridView.BorderStyle = BorderStyle.None;
            this._FieldTypeDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._FieldTypeDataGridView.HiddenFieldBackColor = System.Drawing.Color.Empty;
            this._FieldTypeDataGridView.HiddenFieldColor = System.Drawing.Color.Empty;
            this._FieldTypeDataGridView.Location = new System.Drawing.Point(3, 3);
            this._FieldTypeDataGridView.Mode = FieldTypeDataGridView.WorkMode.Default;
            this._FieldTypeDataGridView.Name = "_FieldTypeDataGridView";
            this._FieldTypeDataGridView.ShowHidden = false;
            this._FieldTypeDataGridView.Size = new System.Drawing.Size(534, 279);
            this._FieldTypeDataGridView.TabIndex = 0;
            this._FieldTypeDataGridView.VisibleFieldBackColor = System.Drawing.Color.Empty;
            this._FieldTypeDataGridView.VisibleFieldColor = System.Drawing.Color.Empty;

            // FieldTypeEditorControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.FieldCountLabel);
            this.Controls.Add(this._ShowHiddenFieldsCheckBox);
            this.Controls.Add(this._FieldTypeDataGridView);
            this.Name = "FieldTypeEditorControl";
            this.Size = new System.Drawing.Size(540, 306);
            ((System.ComponentModel.ISupportInitialize)this._FieldTypeDataGridView).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Layout

        /// <summary>
        /// Gets the Layout Engine that has been assigned to the control that this attribute is attached to.
        /// </summary>
        /// <returns>The Layout Engine assigned to the control.</returns>
        /// <inheritdoc />
        public override LayoutEngine LayoutEngine
        {
            // Overriding the engine means the Anchor, Location and Size set in InitializeComponent
            // are replaced by the bounds computed in Layout each time layout runs.
            get { return FieldTypeEditorControlLayoutEngine.Instance; }
        }

        /// <summary>
        /// Layout Engine for the <see cref="FieldTypeEditorControl"/>
        /// </summary>
        private class FieldTypeEditorControlLayoutEngine : LayoutEngine
        {
            #region Class Variables

            /// <summary>
            /// Reference to a static instance of the <see cref="FieldTypeEditorControlLayoutEngine"/> class.
            /// </summary>
            private static FieldTypeEditorControlLayoutEngine _Instance;

            #endregion

            #region Class Properties

            /// <summary>
            /// Gets a reference to a static instance of the <see cref="FieldTypeEditorControlLayoutEngine"/> class.
            /// </summary>
            public static FieldTypeEditorControlLayoutEngine Instance
            {
                get
                {
                    // Created on first use and shared by every FieldTypeEditorControl; the engine
                    // keeps no per-control state.
                    return _Instance ?? (_Instance = new FieldTypeEditorControlLayoutEngine());
                }
            }

            #endregion

            #region LayoutEngine Implementation

            /// <summary>
            /// Called by the Layout event to size and position the controls contained within the control that this layout engine is assigned to.
            /// </summary>
            /// <param name="container">
            /// The Control whose child Controls are parented and will be laid out.
            /// </param>
            /// <param name="layoutEventArgs">
            /// Event arguments that are passed to the <see cref="M:System.Windows.Forms.Layout.LayoutEngine.Layout(System.Object,System.Windows.Forms.LayoutEventArgs)"/> method. These event arguments include the child <see cref="T:System.Windows.Forms.Control"/>, the property being changed, and an empty string ("").
            /// </param>
            /// <returns>
            /// <b>True</b> if changes to the layout of the parent control or its contents will require that their scaling or size be updated; otherwise <b>False</b>.
            /// </returns>
            public override bool Layout(object container, LayoutEventArgs layoutEventArgs)
            {
                // Get the control to layout.
                var fieldTypeEditorControl = container as FieldTypeEditorControl;

                // Ensure we have a reference.
                if (fieldTypeEditorControl == null || !fieldTypeEditorControl.Visible)
                {
                    // A foreign or hidden container is skipped, so its children keep their old
                    // bounds until a later layout pass while it is visible.
                    return false;
                }

                // DataGridView => Do everything.
                int heigth = fieldTypeEditorControl.Height - 20;
                int width = fieldTypeEditorControl.Width - 5;
                // Leaves 17 px at the bottom for the counter and check box. Example at the
                // designer size 540 x 306: the grid gets 535 x 286 at (3, 3), ending at y 289.
                fieldTypeEditorControl.FieldTypeDataGridView.SetBounds(3, 3, width, heigth);

                // Filed counter label.
                int top = fieldTypeEditorControl.Height - 15;
                // The check box sits one pixel above the label; at height 306 the label top is 291
                // and the check box top 290.
                int top2 = fieldTypeEditorControl.Height - 16;
                const int labelWidth = 200;
                fieldTypeEditorControl.FieldCountLabel.Left = 3;
                fieldTypeEditorControl.FieldCountLabel.Top = top;
                fieldTypeEditorControl.FieldCountLabel.Width = labelWidth;

                // Hidden Fields Checkbox.
                int left = fieldTypeEditorControl.Width - fieldTypeEditorControl._ShowHiddenFieldsCheckBox.Width;
                // Right-aligned at the control's edge with its own size kept; a 115 px wide box in
                // a 540 px control starts at x 425.
                fieldTypeEditorControl._ShowHiddenFieldsCheckBox.SetBounds(left, top2, fieldTypeEditorControl._ShowHiddenFieldsCheckBox.Width, fieldTypeEditorControl._ShowHiddenFieldsCheckBox.Height);
                
                return true;
            }
            #endregion
        }
        #endregion
    }
}
