namespace Dravodor.JalmeZo.EDMS.Plugins.Management
{
    partial class NotificationsRoutingUserForm
    {
        /// <summary>
        /// Контейнер компонентов формы.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освобождает используемые ресурсы.
        /// </summary>
        /// <param name="disposing">Признак необходимости освобождения управляемых ресурсов.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationsRoutingUserForm));
            this._EmailAddressForReceivingNotificationsLabel = new System.Windows.Forms.Label();
            this._EmailAddressForReceivingNotificationsTextBox = new System.Windows.Forms.TextBox();
            this._URLWebServerLabel = new System.Windows.Forms.Label();
            this._URLWebServerTextBox = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _EmailAddressForReceivingNotificationsLabel
            // 
            resources.ApplyResources(this._EmailAddressForReceivingNotificationsLabel, "_EmailAddressForReceivingNotificationsLabel");
            this._EmailAddressForReceivingNotificationsLabel.Name = "_EmailAddressForReceivingNotificationsLabel";
            // 
            // _EmailAddressForReceivingNotificationsTextBox
            // 
            resources.ApplyResources(this._EmailAddressForReceivingNotificationsTextBox, "_EmailAddressForReceivingNotificationsTextBox");
            this._EmailAddressForReceivingNotificationsTextBox.Name = "_EmailAddressForReceivingNotificationsTextBox";
            // 
            // _URLWebServerLabel
            // 
            resources.ApplyResources(this._URLWebServerLabel, "_URLWebServerLabel");
            this._URLWebServerLabel.AutoEllipsis = true;
            this._URLWebServerLabel.Name = "_URLWebServerLabel";
            // 
            // _URLWebServerTextBox
            // 
            resources.ApplyResources(this._URLWebServerTextBox, "_URLWebServerTextBox");
            this._URLWebServerTextBox.Name = "_URLWebServerTextBox";
            // 
            // NotificationsRoutingUserForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._URLWebServerTextBox);
            this.Controls.Add(this._URLWebServerLabel);
            this.Controls.Add(this._EmailAddressForReceivingNotificationsTextBox);
            this.Controls.Add(this._EmailAddressForReceivingNotificationsLabel);
            this.Name = "NotificationsRoutingUserForm";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label _EmailAddressForReceivingNotificationsLabel;
        private System.Windows.Forms.TextBox _EmailAddressForReceivingNotificationsTextBox;
        private System.Windows.Forms.Label _URLWebServerLabel;
        private System.Windows.Forms.TextBox _URLWebServerTextBox;
    }
}
