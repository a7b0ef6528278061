namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Statistic
{
    using System.Windows.Forms;
    using System.CodeDom.Compiler;

    public partial class StatisticsContainerInplaceFrom
    {
        private System.Windows.Forms.GroupBox _EventsGroupBox;
        private System.Windows.Forms.DataGridView _DataGridView;
        private System.Windows.Forms.DataGridViewTextBoxColumn User;
        private System.Windows.Forms.DataGridViewTextBoxColumn ActingUser;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReviewTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReviewCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn AmountChanges;
        private System.Windows.Forms.DataGridViewTextBoxColumn LastReviewTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn FirstReviewTime;

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if ((disposing && (this.components != null)))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatisticsContainerInplaceFrom));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this._EventsGroupBox = new System.Windows.Forms.GroupBox();
            this._DataGridView = new System.Windows.Forms.DataGridView();
            this.User = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ActingUser = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReviewTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ReviewCount = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AmountChanges = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LastReviewTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FirstReviewTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this._EventsGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).BeginInit();
            this.SuspendLayout();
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
            resources.ApplyResources(this._DataGridView, "_DataGridView");
            this._DataGridView.AllowUserToAddRows = false;
            this._DataGridView.AllowUserToDeleteRows = false;
            this._DataGridView.AllowUserToOrderColumns = true;
            this._DataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((byte)(224)), ((byte)(224)), ((byte)(224)));
            this._DataGridView.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle1;
            this._DataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this._DataGridView.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._DataGridView.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this._DataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this._DataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.User,
            this.ActingUser,
            this.ReviewTime,
            this.ReviewCount,
            this.AmountChanges,
            this.LastReviewTime,
            this.FirstReviewTime});
            this._DataGridView.Name = "_DataGridView";
            this._DataGridView.ReadOnly = true;
            this._DataGridView.RowHeadersVisible = false;
            this._DataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // User
            // 
            resources.ApplyResources(this.User, "User");
            this.User.Name = "User";
            this.User.ReadOnly = true;
            // 
            // ActingUser
            // 
            resources.ApplyResources(this.ActingUser, "ActingUser");
            this.ActingUser.Name = "ActingUser";
            this.ActingUser.ReadOnly = true;
            // 
            // ReviewTime
            // 
            resources.ApplyResources(this.ReviewTime, "ReviewTime");
            this.ReviewTime.Name = "ReviewTime";
            this.ReviewTime.ReadOnly = true;
            // 
            // ReviewCount
            // 
            resources.ApplyResources(this.ReviewCount, "ReviewCount");
            this.ReviewCount.Name = "ReviewCount";
            this.ReviewCount.ReadOnly = true;
            // 
            // AmountChanges
            // 
            resources.ApplyResources(this.AmountChanges, "AmountChanges");
            this.AmountChanges.Name = "AmountChanges";
            this.AmountChanges.ReadOnly = true;
            // 
            // LastReviewTime
            // 
            resources.ApplyResources(this.LastReviewTime, "LastReviewTime");
            this.LastReviewTime.Name = "LastReviewTime";
            this.LastReviewTime.ReadOnly = true;
            this.LastReviewTime.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.LastReviewTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FirstReviewTime
            // 
            resources.ApplyResources(this.FirstReviewTime, "FirstReviewTime");
            this.FirstReviewTime.Name = "FirstReviewTime";
            this.FirstReviewTime.ReadOnly = true;
            this.FirstReviewTime.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.FirstReviewTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // StatisticsContainerInplaceFrom
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._EventsGroupBox);
            this.Name = "StatisticsContainerInplaceFrom";
            this._EventsGroupBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this._DataGridView)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
