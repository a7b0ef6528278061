namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentType.DocumentTypeField.ACL
{
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <page includeResourcesOf="DataRepresentation/View/BusinessLogic/DocumentType/DocumentTypeField/ACL/DocumentTypeFieldACLForm.cs" />
    public partial class DocumentTypeFieldACLForm
    {
        #region Fields

        /// <summary>
        /// Компонент осуществляющий выбор субъектов доступа.
        /// </summary>
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors.ActorsSelectionControl _ActorsSelectionControl;

        /// <summary>
        /// Группа отображающая информацию о добавленных субъектах доступа в таблице ниже.
        /// </summary>
        private GroupBox _ActorsGroupBox;             

        /// <summary>
        /// Таблица отобрающая субъекты доступа выбранные с помощью <see cref="_ActorsSelectionControl"/>.
        /// </summary>
        private DataGridView _DataGridViewActors;                   

        /// <summary>
        /// Колонка с иконкой.
        /// </summary>
        private DataGridViewImageColumn _ColumnIcon;

        /// <summary>
        /// Колонка с именем субъекта доступа.
        /// </summary>
        private DataGridViewTextBoxColumn _ColumnName;

        /// <summary>
        /// Колонка с уровнем доступа субъекта.
        /// </summary>
        private DataGridViewTextBoxColumn _ColumnPermisionLevel;
        #endregion

        #region Components Initialization

        /// <summary>
        /// Компонентная среда.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Освободить использованные ресурсы.
        /// </summary>
        /// <param name="disposing"> <see langword="true"/> чтобы освободить все используемые ресурсы; в противном случае - <see langword="false"/>.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Инициализировать компоненты.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DocumentTypeFieldACLForm));
            System.Windows.Forms.DataGridViewCellStyle _DataGridViewActorsListDataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle _DataGridViewActorsListDataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle _DataGridViewActorsListDataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this._ActorsGroupBox = new System.Windows.Forms.GroupBox();
            this._DataGridViewActors = new System.Windows.Forms.DataGridView();
            this._ActorsSelectionControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.Actors.ActorsSelectionControl();
            this._ColumnIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this._ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ColumnPermisionLevel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._ActorsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataGridViewActors)).BeginInit();
            this.SuspendLayout();
            // 
            // _ActorsGroupBox
            // 
            resources.ApplyResources(this._ActorsGroupBox, "_ActorsGroupBox");
            this._ActorsGroupBox.Controls.Add(this._DataGridViewActors);
            this._ActorsGroupBox.Controls.Add(this._ActorsSelectionControl);
            this._ActorsGroupBox.Name = "_ActorsGroupBox";
            this._ActorsGroupBox.TabStop = false;
            // 
            // _DataGridViewActors
            // 
            resources.ApplyResources(this._DataGridViewActors, "_DataGridViewActors");
            this._DataGridViewActors.AllowUserToAddRows = false;
            this._DataGridViewActors.AllowUserToDeleteRows = false;
            this._DataGridViewActors.AllowUserToResizeRows = false;
            this._DataGridViewActors.BackgroundColor = System.Drawing.SystemColors.Window;
            this._DataGridViewActors.BorderStyle = System.Windows.Forms.BorderStyle.None;
            _DataGridViewActorsListDataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            _DataGridViewActorsListDataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            _DataGridViewActorsListDataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _DataGridViewActorsListDataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            _DataGridViewActorsListDataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            _DataGridViewActorsListDataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            _DataGridViewActorsListDataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._DataGridViewActors.ColumnHeadersDefaultCellStyle = _DataGridViewActorsListDataGridViewCellStyle1;
            this._DataGridViewActors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._DataGridViewActors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this._ColumnIcon,
            this._ColumnName,
            this._ColumnPermisionLevel});
            _DataGridViewActorsListDataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            _DataGridViewActorsListDataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            _DataGridViewActorsListDataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _DataGridViewActorsListDataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            _DataGridViewActorsListDataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            _DataGridViewActorsListDataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            _DataGridViewActorsListDataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this._DataGridViewActors.DefaultCellStyle = _DataGridViewActorsListDataGridViewCellStyle2;
            this._DataGridViewActors.GridColor = System.Drawing.SystemColors.Control;
            this._DataGridViewActors.MultiSelect = false;
            this._DataGridViewActors.Name = "_DataGridViewActors";
            _DataGridViewActorsListDataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            _DataGridViewActorsListDataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            _DataGridViewActorsListDataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            _DataGridViewActorsListDataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            _DataGridViewActorsListDataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            _DataGridViewActorsListDataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            _DataGridViewActorsListDataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._DataGridViewActors.RowHeadersDefaultCellStyle = _DataGridViewActorsListDataGridViewCellStyle3;
            this._DataGridViewActors.RowHeadersVisible = false;
            this._DataGridViewActors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // _ActorsSelectionControl
            // 
            resources.ApplyResources(this._ActorsSelectionControl, "_ActorsSelectionControl");
            this._ActorsSelectionControl.ExcludeActorsOIDs = null;
            this._ActorsSelectionControl.Name = "_ActorsSelectionControl";
            this._ActorsSelectionControl.ReadOnly = false;
            // 
            // _ColumnIcon
            // 
            resources.ApplyResources(this._ColumnIcon, "_ColumnIcon");
            this._ColumnIcon.Name = "_ColumnIcon";
            this._ColumnIcon.ReadOnly = true;
            this._ColumnIcon.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // _ColumnName
            // 
            this._ColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this._ColumnName, "_ColumnName");
            this._ColumnName.Name = "_ColumnName";
            this._ColumnName.ReadOnly = true;
            this._ColumnName.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // _ColumnPermisionLevel
            // 
            resources.ApplyResources(this._ColumnPermisionLevel, "_ColumnPermisionLevel");
            this._ColumnPermisionLevel.Name = "_ColumnPermisionLevel";
            this._ColumnPermisionLevel.ReadOnly = true;
            this._ColumnPermisionLevel.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this._ColumnPermisionLevel.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DocumentTypeFieldACLForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ActorsGroupBox);
            this.Name = "DocumentTypeFieldACLForm";
            this._ActorsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DataGridViewActors)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
