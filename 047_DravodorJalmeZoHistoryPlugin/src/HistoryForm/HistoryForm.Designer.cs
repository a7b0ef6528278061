namespace Dravodor.JalmeZo.History.Plugin.HistoryForm
{
    partial class HistoryForm
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this._ActingAuthorLabel = new System.Windows.Forms.Label();
            this._ActingAuthorTextBox = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this._CreationTimeTextBox = new System.Windows.Forms.TextBox();
            this._CreationTimeLabel = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this._LastModificationTimeLabel = new System.Windows.Forms.Label();
            this._LastModificationTimeTextBox = new System.Windows.Forms.TextBox();
            this._EventsGroupBox = new System.Windows.Forms.GroupBox();
            this._DataGridView = new System.Windows.Forms.DataGridView();
            this._DisplayNameTextBox = new System.Windows.Forms.TextBox();
            this._DisplayNameLabel = new System.Windows.Forms.Label();
            this._AuthorTextBox = new System.Windows.Forms.TextBox();
            this._AuthorLabel = new System.Windows.Forms.Label();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this._EventsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            resources.ApplyResources(this.splitContainer1, "splitContainer1");
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this._ActingAuthorLabel);
            this.splitContainer1.Panel1.Controls.Add(this._ActingAuthorTextBox);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel2.Controls.Add(this._EventsGroupBox);
            // 
            // _ActingAuthorLabel
            // 
            resources.ApplyResources(this._ActingAuthorLabel, "_ActingAuthorLabel");
            this._ActingAuthorLabel.Name = "_ActingAuthorLabel";
            // 
            // _ActingAuthorTextBox
            // 
            resources.ApplyResources(this._ActingAuthorTextBox, "_ActingAuthorTextBox");
            this._ActingAuthorTextBox.Name = "_ActingAuthorTextBox";
            this._ActingAuthorTextBox.ReadOnly = true;
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._CreationTimeTextBox);
            this.panel1.Controls.Add(this._CreationTimeLabel);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // _CreationTimeTextBox
            // 
            resources.ApplyResources(this._CreationTimeTextBox, "_CreationTimeTextBox");
            this._CreationTimeTextBox.Name = "_CreationTimeTextBox";
            this._CreationTimeTextBox.ReadOnly = true;
            // 
            // _CreationTimeLabel
            // 
            resources.ApplyResources(this._CreationTimeLabel, "_CreationTimeLabel");
            this._CreationTimeLabel.Name = "_CreationTimeLabel";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this._LastModificationTimeLabel);
            this.panel2.Controls.Add(this._LastModificationTimeTextBox);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // _LastModificationTimeLabel
            // 
            resources.ApplyResources(this._LastModificationTimeLabel, "_LastModificationTimeLabel");
            this._LastModificationTimeLabel.Name = "_LastModificationTimeLabel";
            // 
            // _LastModificationTimeTextBox
            // 
            resources.ApplyResources(this._LastModificationTimeTextBox, "_LastModificationTimeTextBox");
            this._LastModificationTimeTextBox.Name = "_LastModificationTimeTextBox";
            this._LastModificationTimeTextBox.ReadOnly = true;
            // 
            // _EventsGroupBox
            // 
            resources.ApplyResources(this._EventsGroupBox, "_EventsGroupBox");
            this._EventsGroupBox.Controls.Add(this._DataGridView);
            this._EventsGroupBox.Name = "_EventsGroupBox";
            this._EventsGroupBox.TabStop = false;
            // 
            // _DataGridView
            // 
            this._DataGridView.AllowUserToAddRows = false;
            this._DataGridView.AllowUserToDeleteRows = false;
            this._DataGridView.AllowUserToOrderColumns = true;
            this._DataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this._DataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this._DataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._DataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this._DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            resources.ApplyResources(this._DataGridView, "_DataGridView");
            this._DataGridView.Name = "_DataGridView";
            this._DataGridView.ReadOnly = true;
            this._DataGridView.RowHeadersVisible = false;
            this._DataGridView.RowTemplate.DefaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this._DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this._DataGridView.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this._DataGridView_CellFormatting);
            // 
            // _DisplayNameTextBox
            // 
            resources.ApplyResources(this._DisplayNameTextBox, "_DisplayNameTextBox");
            this._DisplayNameTextBox.Name = "_DisplayNameTextBox";
            this._DisplayNameTextBox.ReadOnly = true;
            // 
            // _DisplayNameLabel
            // 
            resources.ApplyResources(this._DisplayNameLabel, "_DisplayNameLabel");
            this._DisplayNameLabel.Name = "_DisplayNameLabel";
            // 
            // _AuthorTextBox
            // 
            resources.ApplyResources(this._AuthorTextBox, "_AuthorTextBox");
            this._AuthorTextBox.Name = "_AuthorTextBox";
            this._AuthorTextBox.ReadOnly = true;
            // 
            // _AuthorLabel
            // 
            resources.ApplyResources(this._AuthorLabel, "_AuthorLabel");
            this._AuthorLabel.Name = "_AuthorLabel";
            // 
            // HistoryForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DisplayNameTextBox);
            this.Controls.Add(this._DisplayNameLabel);
            this.Controls.Add(this._AuthorTextBox);
            this.Controls.Add(this._AuthorLabel);
            this.Controls.Add(this.splitContainer1);
            this.Name = "HistoryForm";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this._EventsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.DataGridView _DataGridView;
        private System.Windows.Forms.GroupBox _EventsGroupBox;
        private System.Windows.Forms.TextBox _CreationTimeTextBox;
        private System.Windows.Forms.Label _CreationTimeLabel;
        private System.Windows.Forms.TextBox _LastModificationTimeTextBox;
        private System.Windows.Forms.Label _LastModificationTimeLabel;
        private System.Windows.Forms.TextBox _ActingAuthorTextBox;
        private System.Windows.Forms.Label _ActingAuthorLabel;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.TextBox _DisplayNameTextBox;
        private System.Windows.Forms.Label _DisplayNameLabel;
        private System.Windows.Forms.TextBox _AuthorTextBox;
        private System.Windows.Forms.Label _AuthorLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
    }
}
