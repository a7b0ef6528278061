namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{
    partial class ВыборЭлемента
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ВыборЭлемента));
            this.ИндикаторПрогрессаПолученияЭлементов = new System.Windows.Forms.ProgressBar();
            this.МеткаИндикатораПрогрессаПолученияЭлементов = new System.Windows.Forms.Label();
            this.КнопкаОбновленияСпискаЭлементов = new System.Windows.Forms.Button();
            this.МеткаНазванияСписка = new System.Windows.Forms.Label();
            this.ТекстовоеПолеВыбранногоЭлемента = new System.Windows.Forms.TextBox();
            this.МеткаНазванияВыбранногоЭлемента = new System.Windows.Forms.Label();
            this.КнопкаВыбораЭлементаИзСписка = new System.Windows.Forms.Button();
            this.СписокЭлементов = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // ИндикаторПрогрессаПолученияЭлементов
            // 
            resources.ApplyResources(this.ИндикаторПрогрессаПолученияЭлементов, "ИндикаторПрогрессаПолученияЭлементов");
            this.ИндикаторПрогрессаПолученияЭлементов.Name = "ИндикаторПрогрессаПолученияЭлементов";
            this.ИндикаторПрогрессаПолученияЭлементов.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            // 
            // МеткаИндикатораПрогрессаПолученияЭлементов
            // 
            resources.ApplyResources(this.МеткаИндикатораПрогрессаПолученияЭлементов, "МеткаИндикатораПрогрессаПолученияЭлементов");
            this.МеткаИндикатораПрогрессаПолученияЭлементов.AutoEllipsis = true;
            this.МеткаИндикатораПрогрессаПолученияЭлементов.BackColor = System.Drawing.SystemColors.Window;
            this.МеткаИндикатораПрогрессаПолученияЭлементов.ForeColor = System.Drawing.SystemColors.GrayText;
            this.МеткаИндикатораПрогрессаПолученияЭлементов.Name = "МеткаИндикатораПрогрессаПолученияЭлементов";
            // 
            // КнопкаОбновленияСпискаЭлементов
            // 
            resources.ApplyResources(this.КнопкаОбновленияСпискаЭлементов, "КнопкаОбновленияСпискаЭлементов");
            this.КнопкаОбновленияСпискаЭлементов.Image = global::Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Properties.Resources.Обновить;
            this.КнопкаОбновленияСпискаЭлементов.Name = "КнопкаОбновленияСпискаЭлементов";
            this.КнопкаОбновленияСпискаЭлементов.TabStop = false;
            this.КнопкаОбновленияСпискаЭлементов.UseVisualStyleBackColor = true;
            this.КнопкаОбновленияСпискаЭлементов.Click += new System.EventHandler(this.КнопкаОбновленияСпискаЭлементов_Click);
            // 
            // МеткаНазванияСписка
            // 
            resources.ApplyResources(this.МеткаНазванияСписка, "МеткаНазванияСписка");
            this.МеткаНазванияСписка.AutoEllipsis = true;
            this.МеткаНазванияСписка.Name = "МеткаНазванияСписка";
            // 
            // ТекстовоеПолеВыбранногоЭлемента
            // 
            resources.ApplyResources(this.ТекстовоеПолеВыбранногоЭлемента, "ТекстовоеПолеВыбранногоЭлемента");
            this.ТекстовоеПолеВыбранногоЭлемента.Name = "ТекстовоеПолеВыбранногоЭлемента";
            this.ТекстовоеПолеВыбранногоЭлемента.TextChanged += new System.EventHandler(this.ТекстовоеПолеВыбранногоЭлемента_TextChanged);
            // 
            // МеткаНазванияВыбранногоЭлемента
            // 
            resources.ApplyResources(this.МеткаНазванияВыбранногоЭлемента, "МеткаНазванияВыбранногоЭлемента");
            this.МеткаНазванияВыбранногоЭлемента.Name = "МеткаНазванияВыбранногоЭлемента";
            // 
            // КнопкаВыбораЭлементаИзСписка
            // 
            resources.ApplyResources(this.КнопкаВыбораЭлементаИзСписка, "КнопкаВыбораЭлементаИзСписка");
            this.КнопкаВыбораЭлементаИзСписка.Image = global::Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Properties.Resources.Длиная_правая_стрелка;
            this.КнопкаВыбораЭлементаИзСписка.Name = "КнопкаВыбораЭлементаИзСписка";
            this.КнопкаВыбораЭлементаИзСписка.Click += new System.EventHandler(this.КнопкаВыбораЭлементаИзСписка_Click);
            // 
            // СписокЭлементов
            // 
            resources.ApplyResources(this.СписокЭлементов, "СписокЭлементов");
            this.СписокЭлементов.Name = "СписокЭлементов";
            this.СписокЭлементов.Sorted = true;
            this.СписокЭлементов.DoubleClick += new System.EventHandler(this.СписокЭлементов_DoubleClick);
            this.СписокЭлементов.SelectedIndexChanged += new System.EventHandler(this.СписокЭлементов_SelectedIndexChanged);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ИндикаторПрогрессаПолученияЭлементов);
            this.Controls.Add(this.МеткаИндикатораПрогрессаПолученияЭлементов);
            this.Controls.Add(this.КнопкаОбновленияСпискаЭлементов);
            this.Controls.Add(this.МеткаНазванияСписка);
            this.Controls.Add(this.ТекстовоеПолеВыбранногоЭлемента);
            this.Controls.Add(this.МеткаНазванияВыбранногоЭлемента);
            this.Controls.Add(this.КнопкаВыбораЭлементаИзСписка);
            this.Controls.Add(this.СписокЭлементов);
            this.Name = "ВыборЭлемента";
            this.Load += new System.EventHandler(this.ВыборЭлемента_Load);
            this.Controls.SetChildIndex(this.СписокЭлементов, 0);
            this.Controls.SetChildIndex(this.КнопкаВыбораЭлементаИзСписка, 0);
            this.Controls.SetChildIndex(this.МеткаНазванияВыбранногоЭлемента, 0);
            this.Controls.SetChildIndex(this.ТекстовоеПолеВыбранногоЭлемента, 0);
            this.Controls.SetChildIndex(this.МеткаНазванияСписка, 0);
            this.Controls.SetChildIndex(this.КнопкаОбновленияСпискаЭлементов, 0);
            this.Controls.SetChildIndex(this.МеткаИндикатораПрогрессаПолученияЭлементов, 0);
            this.Controls.SetChildIndex(this.ИндикаторПрогрессаПолученияЭлементов, 0);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Представляет метод, получающий строковое значение.
        /// </summary>
        private delegate string _GetStringDelegate();

        /// <summary>
        /// Представляет метод без параметров и возвращаемого значения.
        /// </summary>
        private delegate void _SetStringDelegate();

        protected System.Windows.Forms.ProgressBar ИндикаторПрогрессаПолученияЭлементов;
        protected System.Windows.Forms.Label МеткаИндикатораПрогрессаПолученияЭлементов;
        protected System.Windows.Forms.Button КнопкаОбновленияСпискаЭлементов;
        protected System.Windows.Forms.Label МеткаНазванияСписка;
        protected System.Windows.Forms.TextBox ТекстовоеПолеВыбранногоЭлемента;
        protected System.Windows.Forms.Label МеткаНазванияВыбранногоЭлемента;
        protected System.Windows.Forms.Button КнопкаВыбораЭлементаИзСписка;
        protected System.Windows.Forms.ListBox СписокЭлементов;

    }
}
