namespace Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline
{
    partial class PerformingDisciplineForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PerformingDisciplineForm));
            this._IncludeOnlyOverdueCheckBox = new System.Windows.Forms.CheckBox();
            this.reportPeriodControl1 = new Dravodor.JalmeZo.EDMS.Reporting.Plugin.PerformingDiscipline.ReportPeriodControl();
            this.SuspendLayout();
            // 
            // _IncludeOnlyOverdueCheckBox
            // 
            resources.ApplyResources(this._IncludeOnlyOverdueCheckBox, "_IncludeOnlyOverdueCheckBox");
            this._IncludeOnlyOverdueCheckBox.Name = "_IncludeOnlyOverdueCheckBox";
            this._IncludeOnlyOverdueCheckBox.UseVisualStyleBackColor = true;
            // 
            // reportPeriodControl1
            // 
            resources.ApplyResources(this.reportPeriodControl1, "reportPeriodControl1");
            this.reportPeriodControl1.From = new System.DateTime(2023, 4, 21, 13, 27, 22, 294);
            this.reportPeriodControl1.Name = "reportPeriodControl1";
            this.reportPeriodControl1.To = new System.DateTime(2023, 4, 21, 13, 27, 22, 291);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._IncludeOnlyOverdueCheckBox);
            this.Controls.Add(this.reportPeriodControl1);
            this.Name = "PerformingDisciplineForm";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private ReportPeriodControl reportPeriodControl1;
        private System.Windows.Forms.CheckBox _IncludeOnlyOverdueCheckBox;

    }
}
