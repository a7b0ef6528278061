using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Messaging.MailCopyTrigger
{
    partial class MailCopyTriggerForm
    {
        /// <summary> 
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components;

        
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
        /// Требуемый метод для поддержки конструктора - не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._FromToListView = new System.Windows.Forms.ListView();
            this._ContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.SuspendLayout();
            // 
            // _FromToListView
            // 
            this._FromToListView.Dock = System.Windows.Forms.DockStyle.Fill;
            this._FromToListView.FullRowSelect = true;
            this._FromToListView.Location = new System.Drawing.Point(0, 0);
            this._FromToListView.Name = "_FromToListView";
            this._FromToListView.Size = new System.Drawing.Size(150, 150);
            this._FromToListView.TabIndex = 0;
            this._FromToListView.UseCompatibleStateImageBehavior = false;
            this._FromToListView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this._FromToListView_ColumnClick);
            this._FromToListView.SelectedIndexChanged += new System.EventHandler(this._FromToListView_SelectedIndexChanged);
            this._FromToListView.SizeChanged += new System.EventHandler(this._FromToListView_SizeChanged);
            // 
            // _ContextMenuStrip
            // 
            this._ContextMenuStrip.Name = "_ContextMenuStrip";
            this._ContextMenuStrip.Size = new System.Drawing.Size(61, 4);
            // 
            // MailCopyTriggerForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._FromToListView);
            this.Name = "MailCopyTriggerForm";
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ListView _FromToListView;
        private System.Windows.Forms.ContextMenuStrip _ContextMenuStrip;
    }
}
