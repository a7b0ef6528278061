using System.Windows.Forms;

namespace Dravodor.JalmeZo.Scanning.Plugin.OCR
{
    partial class OcrProgressForm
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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OcrProgressForm));
            _PictureBoxProgress = new System.Windows.Forms.PictureBox();
            _LabelMain = new System.Windows.Forms.Label();
            _LabelDescrCommon = new System.Windows.Forms.Label();
            _LabelProgress = new System.Windows.Forms.Label();
            pictureBox1 = new System.Windows.Forms.PictureBox();
            _BackgroundWorker = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(_PictureBoxProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // _PictureBoxProgress
            // 
            _PictureBoxProgress.Image = global::Dravodor.JalmeZo.Scanning.Plugin.Resources.Loading;
            resources.ApplyResources(_PictureBoxProgress, "_PictureBoxProgress");
            _PictureBoxProgress.Name = "_PictureBoxProgress";
            _PictureBoxProgress.TabStop = false;
            // 
            // _LabelMain
            // 
            resources.ApplyResources(_LabelMain, "_LabelMain");
            _LabelMain.Name = "_LabelMain";
            // 
            // _LabelDescrCommon
            // 
            resources.ApplyResources(_LabelDescrCommon, "_LabelDescrCommon");
            _LabelDescrCommon.Name = "_LabelDescrCommon";
            // 
            // _LabelProgress
            // 
            resources.ApplyResources(_LabelProgress, "_LabelProgress");
            _LabelProgress.AutoEllipsis = true;
            _LabelProgress.Name = "_LabelProgress";
            // 
            // pictureBox1
            // 
            pictureBox1.Image = global::Dravodor.JalmeZo.Scanning.Plugin.Resources.Image_RecognizeDoc;
            resources.ApplyResources(pictureBox1, "pictureBox1");
            pictureBox1.Name = "pictureBox1";
            pictureBox1.TabStop = false;
            // 
            // _BackgroundWorker
            // 
            _BackgroundWorker.WorkerReportsProgress = true;
            _BackgroundWorker.WorkerSupportsCancellation = true;
            _BackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(_BackgroundWorker_DoWork);
            _BackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(_BackgroundWorker_RunWorkerCompleted);
            // 
            // OcrProgressForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(pictureBox1);
            this.Controls.Add(_LabelProgress);
            this.Controls.Add(_LabelDescrCommon);
            this.Controls.Add(_LabelMain);
            this.Controls.Add(_PictureBoxProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OcrProgressForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OcrProgressForm_FormClosed);
            this.Load += new System.EventHandler(this.OcrProgressForm_Load);
            ((System.ComponentModel.ISupportInitialize)(_PictureBoxProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private PictureBox _PictureBoxProgress;
        private Label _LabelMain;
        private Label _LabelDescrCommon;
        private Label _LabelProgress;
        private PictureBox pictureBox1;
        private System.ComponentModel.BackgroundWorker _BackgroundWorker;
    }
}
