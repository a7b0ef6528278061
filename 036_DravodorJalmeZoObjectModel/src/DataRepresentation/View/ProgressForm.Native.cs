/*
 * Designer half of ProgressForm. InitializeComponent builds a borderless 310x64 window whose
 * docked panel holds a hidden close button, an ellipsized label and a marquee progress bar. It
 * also wires the background worker's DoWork and RunWorkerCompleted events, and the form's Shown
 * event, to handlers in the other half. Dispose releases the components container before the base
 * form.
 */
using System;
namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View
{
    partial class ProgressForm
	{
		/// <summary>
		/// Объект, инкапсулирующий метод, содержащий список компонентов, чем 
		/// требуется управлять (в настоящий момент не используется).
		/// </summary>
		private System.ComponentModel.IContainer components;

		#region Освобождение используемых компонентов

		/// <summary>
		/// Очистка ресурсов и других компонентов.
		/// </summary>
		/// <param name="disposing">Освобождать ли управляемые ресурсы</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Код, автоматически созданный конструктором форм Windows

		/// <summary>
		///  инициализации компонентов: панели, кнопки, лэйбла, ProgressBart-a. 
		///  Эти контролы располагаются на панели. 
		/// </summary>
		private void InitializeComponent()
		{
            this.panel1 = new System.Windows.Forms.Panel();
            this._CloseButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this._BackgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this._CloseButton);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.progressBar1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(310, 64);
            this.panel1.TabIndex = 0;
            this.panel1.UseWaitCursor = true;
            // 
            // _CloseButton
            // 
            this._CloseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._CloseButton.AutoSize = true;
            this._CloseButton.Image = global::Dravodor.JalmeZo.ObjectModel.Properties.Resources.error;
            this._CloseButton.Location = new System.Drawing.Point(275, 3);
            this._CloseButton.Name = "_CloseButton";
            this._CloseButton.Size = new System.Drawing.Size(22, 22);
            this._CloseButton.TabIndex = 4;
            this._CloseButton.UseVisualStyleBackColor = true;
            this._CloseButton.UseWaitCursor = true;
            this._CloseButton.Visible = false;
            this._CloseButton.Click += new System.EventHandler(this._CloseButton_Click);
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.Location = new System.Drawing.Point(12, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(250, 13);
            this.label1.TabIndex = 3;
            this.label1.UseWaitCursor = true;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 29);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(286, 25);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 2;
            this.progressBar1.UseWaitCursor = true;
            // 
            // _BackgroundWorker
            // 
            this._BackgroundWorker.WorkerReportsProgress = true;
            this._BackgroundWorker.WorkerSupportsCancellation = true;
            this._BackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this._BackgroundWorker_DoWork);
            this._BackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._BackgroundWorker_RunWorkerCompleted);
            // 
            // ProgressForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(310, 64);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressForm";
            this.ShowInTaskbar = false;
            this.Text = "WaitForm";
            this.UseWaitCursor = true;
            this.Shown += new System.EventHandler(this.WaitForm_Shown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
		}
		#endregion

        #region Элементы управления
        /// <summary>
        /// These controls are created only in InitializeComponent. The other half changes the label
        /// text, the bar's style and value, and the button's visibility, and starts the worker from
        /// Shown.
        /// </summary>
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button _CloseButton;
        private System.ComponentModel.BackgroundWorker _BackgroundWorker;
        #endregion
    }
}
