namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Employee
{
    partial class PlanDistributionDelegationForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components!=null)
                components.Dispose();
			
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PlanDistributionDelegationForm));
            this._UserLabel = new System.Windows.Forms.Label();
            this._User = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
            this._FromDateLabel = new System.Windows.Forms.Label();
            this._FromDate = new System.Windows.Forms.DateTimePicker();
            this._ByDateLabel = new System.Windows.Forms.Label();
            this._ByDate = new System.Windows.Forms.DateTimePicker();
            this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // _UserLabel
            // 
            resources.ApplyResources(this._UserLabel, "_UserLabel");
            this._UserLabel.Name = "_UserLabel";
            // 
            // _User
            // 
            resources.ApplyResources(this._User, "_User");
            this._User.Autocomplete = false;
            this._User.ButtonImageEdit = ((System.Drawing.Image)(resources.GetObject("_User.ButtonImageEdit")));
            this._User.ButtonImageOpen = ((System.Drawing.Image)(resources.GetObject("_User.ButtonImageOpen")));
            this._User.ContentsRestriction = null;
            this._User.DisableAutoselect = false;
            this._User.DisplayAttributeTag = null;
            this._User.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._User.FormManager = null;
            this._User.Name = "_User";
            this._User.ReadOnly = false;
            this._User.RecursiveDictionaryQuery = false;
            this._User.SelectButtonOnly = false;
            this._User.SelectIfContentMatched = false;
            // 
            // _FromDateLabel
            // 
            resources.ApplyResources(this._FromDateLabel, "_FromDateLabel");
            this._FromDateLabel.Name = "_FromDateLabel";
            // 
            // _FromDate
            // 
            resources.ApplyResources(this._FromDate, "_FromDate");
            this._FromDate.Name = "_FromDate";
            // 
            // _ByDateLabel
            // 
            resources.ApplyResources(this._ByDateLabel, "_ByDateLabel");
            this._ByDateLabel.Name = "_ByDateLabel";
            // 
            // _ByDate
            // 
            resources.ApplyResources(this._ByDate, "_ByDate");
            this._ByDate.Name = "_ByDate";
            // 
            // _ErrorProvider
            // 
            this._ErrorProvider.ContainerControl = this;
            // 
            // PlanDistributionDelegationForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._ByDate);
            this.Controls.Add(this._ByDateLabel);
            this.Controls.Add(this._FromDate);
            this.Controls.Add(this._FromDateLabel);
            this.Controls.Add(this._User);
            this.Controls.Add(this._UserLabel);
            this.Name = "PlanDistributionDelegationForm";
            ((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
		}
		#endregion

        private System.Windows.Forms.Label _UserLabel;
        private Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _User;
        private System.Windows.Forms.Label _FromDateLabel;
        private System.Windows.Forms.DateTimePicker _FromDate;
        private System.Windows.Forms.Label _ByDateLabel;
        private System.Windows.Forms.DateTimePicker _ByDate;
        private System.Windows.Forms.ErrorProvider _ErrorProvider;
    }
}
