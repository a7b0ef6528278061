namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
    partial class СтраницаОФактическиВосстановленныхЭкземплярахСервера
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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary> 
        /// Обязательный метод для поддержки конструктора - не изменяйте 
        /// содержимое данного метода при помощи редактора кода.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаОФактическиВосстановленныхЭкземплярахСервера));
            this._КнопкаЗавершенияРаботыМастера = new System.Windows.Forms.RadioButton();
            this._КнопкаПродолженияНастройкиСервера = new System.Windows.Forms.RadioButton();
            this._МеткаТекста = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // _КнопкаЗавершенияРаботыМастера
            // 
            this._КнопкаЗавершенияРаботыМастера.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._КнопкаЗавершенияРаботыМастера.Checked = true;
            this._КнопкаЗавершенияРаботыМастера.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this._КнопкаЗавершенияРаботыМастера.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._КнопкаЗавершенияРаботыМастера.Location = new System.Drawing.Point(24, 163);
            this._КнопкаЗавершенияРаботыМастера.Name = "_КнопкаЗавершенияРаботыМастера";
            this._КнопкаЗавершенияРаботыМастера.Size = new System.Drawing.Size(425, 24);
            this._КнопкаЗавершенияРаботыМастера.TabIndex = 2;
            this._КнопкаЗавершенияРаботыМастера.TabStop = true;
            this._КнопкаЗавершенияРаботыМастера.Text = "Завершить работу мастера";
            this._КнопкаЗавершенияРаботыМастера.UseVisualStyleBackColor = true;
            this._КнопкаЗавершенияРаботыМастера.CheckedChanged += new System.EventHandler(this._КнопкаЗавершенияРаботыМастера_CheckedChanged);
            // 
            // _КнопкаПродолженияНастройкиСервера
            // 
            this._КнопкаПродолженияНастройкиСервера.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._КнопкаПродолженияНастройкиСервера.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this._КнопкаПродолженияНастройкиСервера.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this._КнопкаПродолженияНастройкиСервера.Location = new System.Drawing.Point(24, 193);
            this._КнопкаПродолженияНастройкиСервера.Name = "_КнопкаПродолженияНастройкиСервера";
            this._КнопкаПродолженияНастройкиСервера.Size = new System.Drawing.Size(425, 24);
            this._КнопкаПродолженияНастройкиСервера.TabIndex = 3;
            this._КнопкаПродолженияНастройкиСервера.Text = "Продолжить настройку сервера JalmeZo";
            this._КнопкаПродолженияНастройкиСервера.UseVisualStyleBackColor = true;
            // 
            // _МеткаТекста
            // 
            this._МеткаТекста.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._МеткаТекста.BackColor = System.Drawing.SystemColors.Control;
            this._МеткаТекста.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this._МеткаТекста.Location = new System.Drawing.Point(8, 0);
            this._МеткаТекста.Name = "_МеткаТекста";
            this._МеткаТекста.Size = new System.Drawing.Size(457, 147);
            this._МеткаТекста.TabIndex = 4;
            this._МеткаТекста.Text = resources.GetString("_МеткаТекста.Text");
            // 
            // СтраницаОФактическиВосстановленныхЭкземплярахСервера
            // 
            this.Controls.Add(this._МеткаТекста);
            this.Controls.Add(this._КнопкаПродолженияНастройкиСервера);
            this.Controls.Add(this._КнопкаЗавершенияРаботыМастера);
            this.Finished = true;
            this.Name = "СтраницаОФактическиВосстановленныхЭкземплярахСервера";
            this.PageDescription = "Пожалуйста, ознакомтесь с информацией о восстановленых экземплярах сервера JalmeZo.";
            this.PageTitle = "Информация о восстановленых экземплярах сервера JalmeZo";
            this.PageTitleImage = ((System.Drawing.Image)(Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.information));
            this.Load += new System.EventHandler(this.СтраницаОФактическиВосстановленныхЭкземплярахСервера_Load);
            this.ValidatedPage += new System.EventHandler(this.СтраницаОФактическиВосстановленныхЭкземплярахСервера_ValidatedPage);
            this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.СтраницаОФактическиВосстановленныхЭкземплярахСервера_ValidatePage);
            this.Controls.SetChildIndex(this._КнопкаЗавершенияРаботыМастера, 0);
            this.Controls.SetChildIndex(this._КнопкаПродолженияНастройкиСервера, 0);
            this.Controls.SetChildIndex(this._МеткаТекста, 0);
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.RadioButton _КнопкаЗавершенияРаботыМастера;
        private System.Windows.Forms.RadioButton _КнопкаПродолженияНастройкиСервера;
        private System.Windows.Forms.RichTextBox _МеткаТекста;
    }
}
