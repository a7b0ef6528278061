namespace Dravodor.JalmeZo.EDMS.Plugins.Assistants
{
    partial class AssistantsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssistantsForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.PointsCategoryListView = new System.Windows.Forms.ListView();
            this.ColumnDisplayName = new System.Windows.Forms.ColumnHeader();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.PointsCategoryListView);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // PointsCategoryListView
            // 
            resources.ApplyResources(this.PointsCategoryListView, "PointsCategoryListView");
            this.PointsCategoryListView.CheckBoxes = true;
            this.PointsCategoryListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColumnDisplayName});
            this.PointsCategoryListView.GridLines = true;
            this.PointsCategoryListView.Name = "PointsCategoryListView";
            this.PointsCategoryListView.UseCompatibleStateImageBehavior = false;
            this.PointsCategoryListView.View = System.Windows.Forms.View.Details;
            this.PointsCategoryListView.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.listView1_ItemCheck);
            this.PointsCategoryListView.Resize += new System.EventHandler(this.listView1_Resize);
            // 
            // ColumnDisplayName
            // 
            resources.ApplyResources(this.ColumnDisplayName, "ColumnDisplayName");
            // 
            // AssistantsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Name = "AssistantsForm";
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ListView PointsCategoryListView;
        private System.Windows.Forms.ColumnHeader ColumnDisplayName;
    }
}
