using System;
using Dravodor.FUIS.Wizard;
using System.Windows.Forms;
namespace Dravodor.JalmeZo.FileImport.Plugin.CSV.Pages
{
    partial class ResultPage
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ResultPage));
            this._LabelInfo = new System.Windows.Forms.Label();
            this._LabelDetailedInfo = new System.Windows.Forms.Label();
            this._ButtonSaveLog = new System.Windows.Forms.Button();
            this._PictureBox = new System.Windows.Forms.PictureBox();
            this._OpenLogButton = new System.Windows.Forms.Button();
            this._OpenFolderButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // _LabelInfo
            // 
            resources.ApplyResources(this._LabelInfo, "_LabelInfo");
            this._LabelInfo.Name = "_LabelInfo";
            // 
            // _LabelDetailedInfo
            // 
            resources.ApplyResources(this._LabelDetailedInfo, "_LabelDetailedInfo");
            this._LabelDetailedInfo.Name = "_LabelDetailedInfo";
            // 
            // _ButtonSaveLog
            // 
            resources.ApplyResources(this._ButtonSaveLog, "_ButtonSaveLog");
            this._ButtonSaveLog.Name = "_ButtonSaveLog";
            this._ButtonSaveLog.UseVisualStyleBackColor = true;
            this._ButtonSaveLog.Click += new System.EventHandler(this._ButtonSaveLog_Click);
            // 
            // _PictureBox
            // 
            this._PictureBox.Image = Resource.message_information;
            resources.ApplyResources(this._PictureBox, "_PictureBox");
            this._PictureBox.Name = "_PictureBox";
            this._PictureBox.TabStop = false;
            // 
            // _OpenLogButton
            // 
            resources.ApplyResources(this._OpenLogButton, "_OpenLogButton");
            this._OpenLogButton.Name = "_OpenLogButton";
            this._OpenLogButton.UseVisualStyleBackColor = true;
            this._OpenLogButton.Click += new System.EventHandler(this._OpenLogButton_Click);
            // 
            // _OpenFolderButton
            // 
            resources.ApplyResources(this._OpenFolderButton, "_OpenFolderButton");
            this._OpenFolderButton.Name = "_OpenFolderButton";
            this._OpenFolderButton.UseVisualStyleBackColor = true;
            this._OpenFolderButton.Click += new System.EventHandler(this._OpenFolderButton_Click);
            // 
            // ResultPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._OpenFolderButton);
            this.Controls.Add(this._OpenLogButton);
            this.Controls.Add(this._PictureBox);
            this.Controls.Add(this._ButtonSaveLog);
            this.Controls.Add(this._LabelDetailedInfo);
            this.Controls.Add(this._LabelInfo);
            this.Finished = true;
            this.Name = "ResultPage";
            this.Controls.SetChildIndex(this._LabelInfo, 0);
            this.Controls.SetChildIndex(this._LabelDetailedInfo, 0);
            this.Controls.SetChildIndex(this._ButtonSaveLog, 0);
            this.Controls.SetChildIndex(this._PictureBox, 0);
            this.Controls.SetChildIndex(this._OpenLogButton, 0);
            this.Controls.SetChildIndex(this._OpenFolderButton, 0);
            ((System.ComponentModel.ISupportInitialize)(this._PictureBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label _LabelInfo;
        private System.Windows.Forms.Label _LabelDetailedInfo;
        private System.Windows.Forms.Button _ButtonSaveLog;
        private System.Windows.Forms.PictureBox _PictureBox;
        private System.Windows.Forms.Button _OpenLogButton;
        private System.Windows.Forms.Button _OpenFolderButton;
    }
}
