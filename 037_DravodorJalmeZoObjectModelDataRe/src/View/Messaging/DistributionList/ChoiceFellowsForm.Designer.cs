namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.DistributionList
{
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class ChoiceFellowsForm
    {
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChoiceFellowsForm));
            this._FellowsButton = new System.Windows.Forms.Button();
            this._CancelButton = new System.Windows.Forms.Button();
            this._FellowsTextBox = new System.Windows.Forms.TextBox();
            this._OKButton = new System.Windows.Forms.Button();
            this._AddressBooksViewControl = new AddressBooksViewControl();
            this.button1 = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _FellowsButton
            // 
            resources.ApplyResources(this._FellowsButton, "_FellowsButton");
            this._FellowsButton.Name = "_FellowsButton";
            this._FellowsButton.UseVisualStyleBackColor = true;
            this._FellowsButton.Click += new System.EventHandler(this._FellowsButton_Click);
            // 
            // _CancelButton
            // 
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _FellowsTextBox
            // 
            resources.ApplyResources(this._FellowsTextBox, "_FellowsTextBox");
            this._FellowsTextBox.Name = "_FellowsTextBox";
            this._FellowsTextBox.ReadOnly = true;
            this._FellowsTextBox.TextChanged += new System.EventHandler(this._FellowsTextBox_TextChanged);
            // 
            // _OKButton
            // 
            resources.ApplyResources(this._OKButton, "_OKButton");
            this._OKButton.Name = "_OKButton";
            this._OKButton.UseVisualStyleBackColor = true;
            this._OKButton.Click += new System.EventHandler(this._OKButton_Click);
            // 
            // _AddressBooksViewControl
            // 
            resources.ApplyResources(this._AddressBooksViewControl, "_AddressBooksViewControl");
            this._AddressBooksViewControl.Name = "_AddressBooksViewControl";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.Name = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ChoiceFellowsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.button1);
            this.Controls.Add(this._FellowsTextBox);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._OKButton);
            this.Controls.Add(this._FellowsButton);
            this.Controls.Add(this._AddressBooksViewControl);
            this.Name = "ChoiceFellowsForm";
            this.ShowIcon = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ChoiceFellowsForm_FormClosing);
            this.Load += new System.EventHandler(this.ChoiceFellowsForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion

        #region Fields

        #region Designer generated fields
        private IContainer components;
        // Элемент управления, отображающий страницы.
        private AddressBooksViewControl _AddressBooksViewControl;
        // Выбрать страницы.
        private Button _FellowsButton;
        // Отмена.
        private Button _CancelButton;
        // Выбранные страницы.
        private TextBox _FellowsTextBox;
        // Выбрать.
        private Button _OKButton;
        private Button button1;

        #endregion

        #endregion
    }
}
