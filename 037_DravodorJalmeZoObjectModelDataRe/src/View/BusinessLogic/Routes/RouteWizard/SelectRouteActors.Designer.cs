namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Routes.RouteWizard {
    partial class SelectRouteActors {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if ( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( SelectRouteActors ) );
            this._SplitContainer = new System.Windows.Forms.SplitContainer( );
            this.RouteActorsControl = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.DepartmentControl2( );
            this.label1 = new System.Windows.Forms.Label( );
            this._RadioButton_Custom = new System.Windows.Forms.RadioButton( );
            this._RadioButton_Serial = new System.Windows.Forms.RadioButton( );
            this._RadioButton_Parallel = new System.Windows.Forms.RadioButton( );
            this._SplitContainer.Panel1.SuspendLayout( );
            this._SplitContainer.Panel2.SuspendLayout( );
            this._SplitContainer.SuspendLayout( );
            this.SuspendLayout( );
            // 
            // _SplitContainer
            // 
            this._SplitContainer.AccessibleDescription = null;
            this._SplitContainer.AccessibleName = null;
            resources.ApplyResources( this._SplitContainer, "_SplitContainer" );
            this._SplitContainer.BackgroundImage = null;
            this._SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this._SplitContainer.Font = null;
            this._SplitContainer.Name = "_SplitContainer";
            // 
            // _SplitContainer.Panel1
            // 
            this._SplitContainer.Panel1.AccessibleDescription = null;
            this._SplitContainer.Panel1.AccessibleName = null;
            resources.ApplyResources( this._SplitContainer.Panel1, "_SplitContainer.Panel1" );
            this._SplitContainer.Panel1.BackgroundImage = null;
            this._SplitContainer.Panel1.Controls.Add( this.RouteActorsControl );
            this._SplitContainer.Panel1.Font = null;
            // 
            // _SplitContainer.Panel2
            // 
            this._SplitContainer.Panel2.AccessibleDescription = null;
            this._SplitContainer.Panel2.AccessibleName = null;
            resources.ApplyResources( this._SplitContainer.Panel2, "_SplitContainer.Panel2" );
            this._SplitContainer.Panel2.BackgroundImage = null;
            this._SplitContainer.Panel2.Controls.Add( this.label1 );
            this._SplitContainer.Panel2.Controls.Add( this._RadioButton_Custom );
            this._SplitContainer.Panel2.Controls.Add( this._RadioButton_Serial );
            this._SplitContainer.Panel2.Controls.Add( this._RadioButton_Parallel );
            this._SplitContainer.Panel2.Font = null;
            // 
            // RouteActorsControl
            // 
            this.RouteActorsControl.AccessibleDescription = null;
            this.RouteActorsControl.AccessibleName = null;
            resources.ApplyResources( this.RouteActorsControl, "RouteActorsControl" );
            this.RouteActorsControl.BackgroundImage = null;
            this.RouteActorsControl.Font = null;
            this.RouteActorsControl.MultiSelect = false;
            this.RouteActorsControl.Name = "RouteActorsControl";
            // 
            // label1
            // 
            this.label1.AccessibleDescription = null;
            this.label1.AccessibleName = null;
            resources.ApplyResources( this.label1, "label1" );
            this.label1.Font = null;
            this.label1.Name = "label1";
            // 
            // _RadioButton_Custom
            // 
            this._RadioButton_Custom.AccessibleDescription = null;
            this._RadioButton_Custom.AccessibleName = null;
            resources.ApplyResources( this._RadioButton_Custom, "_RadioButton_Custom" );
            this._RadioButton_Custom.BackgroundImage = null;
            this._RadioButton_Custom.Font = null;
            this._RadioButton_Custom.Name = "_RadioButton_Custom";
            this._RadioButton_Custom.UseVisualStyleBackColor = true;
            // 
            // _RadioButton_Serial
            // 
            this._RadioButton_Serial.AccessibleDescription = null;
            this._RadioButton_Serial.AccessibleName = null;
            resources.ApplyResources( this._RadioButton_Serial, "_RadioButton_Serial" );
            this._RadioButton_Serial.BackgroundImage = null;
            this._RadioButton_Serial.Font = null;
            this._RadioButton_Serial.Name = "_RadioButton_Serial";
            this._RadioButton_Serial.UseVisualStyleBackColor = true;
            // 
            // _RadioButton_Parallel
            // 
            this._RadioButton_Parallel.AccessibleDescription = null;
            this._RadioButton_Parallel.AccessibleName = null;
            resources.ApplyResources( this._RadioButton_Parallel, "_RadioButton_Parallel" );
            this._RadioButton_Parallel.BackgroundImage = null;
            this._RadioButton_Parallel.Checked = true;
            this._RadioButton_Parallel.Font = null;
            this._RadioButton_Parallel.Name = "_RadioButton_Parallel";
            this._RadioButton_Parallel.TabStop = true;
            this._RadioButton_Parallel.UseVisualStyleBackColor = true;
            // 
            // SelectRouteActors
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources( this, "$this" );
            this.BackgroundImage = null;
            this.Controls.Add( this._SplitContainer );
            this.Font = null;
            this.Name = "SelectRouteActors";
            this.Load += new System.EventHandler( this.SelectRouteActors_Load );
            this.Controls.SetChildIndex( this._SplitContainer, 0 );
            this._SplitContainer.Panel1.ResumeLayout( false );
            this._SplitContainer.Panel2.ResumeLayout( false );
            this._SplitContainer.Panel2.PerformLayout( );
            this._SplitContainer.ResumeLayout( false );
            this.ResumeLayout( false );

        }

        #endregion

        private System.Windows.Forms.SplitContainer _SplitContainer;
        public JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.UserDepartmentControl.Control2.DepartmentControl2 RouteActorsControl;
        private System.Windows.Forms.RadioButton _RadioButton_Parallel;
        private System.Windows.Forms.RadioButton _RadioButton_Custom;
        private System.Windows.Forms.RadioButton _RadioButton_Serial;
        private System.Windows.Forms.Label label1;
    }
}
