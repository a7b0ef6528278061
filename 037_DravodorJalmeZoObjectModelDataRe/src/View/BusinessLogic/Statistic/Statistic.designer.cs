namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Statistic
{
    using System.Windows.Forms;
    using System.CodeDom.Compiler;
    using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;

    /// <summary>
    /// Statistic form class partial code.
    /// </summary>
    public partial class Statistic
    {
        private AdvancedCategorySelectionControl _AdvancedCategorySelectionControl;
        private System.Windows.Forms.MaskedTextBox maskedTextBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _InfoLabel;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl.UserGroupEditControl _StatisticUserGroupEditControl;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Statistic));
            this.maskedTextBox1 = new System.Windows.Forms.MaskedTextBox();
            this.label1 = new System.Windows.Forms.Label();
            this._AdvancedCategorySelectionControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category.AdvancedCategorySelectionControl();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this._InfoLabel = new System.Windows.Forms.Label();
            this._StatisticUserGroupEditControl = new UserGroupControl.UserGroupEditControl();
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // maskedTextBox1
            // 
            resources.ApplyResources(this.maskedTextBox1, "maskedTextBox1");
            this.maskedTextBox1.Name = "maskedTextBox1";
            this.maskedTextBox1.ValidatingType = typeof(System.DateTime);
            this.maskedTextBox1.TextChanged += new System.EventHandler(this.maskedTextBox1_TextChanged);
            this.maskedTextBox1.Validating += new System.ComponentModel.CancelEventHandler(this.maskedTextBox1_Validating);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _AdvancedCategorySelectionControl
            // 
            resources.ApplyResources(this._AdvancedCategorySelectionControl, "_AdvancedCategorySelectionControl");
            this._AdvancedCategorySelectionControl.Name = "_AdvancedCategorySelectionControl";
            this._AdvancedCategorySelectionControl.SelectedCategoriesOIDs = new DS.OID[0];
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // _InfoLabel
            // 
            resources.ApplyResources(this._InfoLabel, "_InfoLabel");
            this._InfoLabel.Name = "_InfoLabel";
            // 
            // _StatisticUserGroupEditControl
            // 
            resources.ApplyResources(this._StatisticUserGroupEditControl, "_StatisticUserGroupEditControl");
            this._StatisticUserGroupEditControl.Name = "_StatisticUserGroupEditControl";
            // 
            // Statistic
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._StatisticUserGroupEditControl);
            this.Controls.Add(this._InfoLabel);
            this.Controls.Add(this._AdvancedCategorySelectionControl);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.maskedTextBox1);
            this.Name = "Statistic";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
