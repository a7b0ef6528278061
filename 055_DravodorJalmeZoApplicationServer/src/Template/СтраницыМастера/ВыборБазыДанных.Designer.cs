using System;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Template.СтраницыМастера
{
	partial class ВыборБазыДанных
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;
		private ToolTip _ToolTip;
		private CheckBox _ФлажокСозданияБазыДанных;
		private BackgroundWorker _ФоновыйПолучательСуществующихБазДанных;
		private ErrorProvider _ПоставщикОшибок;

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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ВыборБазыДанных));
			_ToolTip = new ToolTip(components);
			_ФлажокСозданияБазыДанных = new CheckBox();
			_ФоновыйПолучательСуществующихБазДанных = new BackgroundWorker();
			_ПоставщикОшибок = new ErrorProvider(components);
			((System.ComponentModel.ISupportInitialize)(this._ПоставщикОшибок)).BeginInit();
			this.SuspendLayout();
			// 
			// МеткаНазванияСписка
			// 
			resources.ApplyResources(this.МеткаНазванияСписка, "МеткаНазванияСписка");
			// 
			// МеткаНазванияВыбранногоЭлемента
			// 
			resources.ApplyResources(this.МеткаНазванияВыбранногоЭлемента, "МеткаНазванияВыбранногоЭлемента");
			// 
			// МеткаИндикатораПрогрессаПолученияЭлементов
			// 
			resources.ApplyResources(this.МеткаИндикатораПрогрессаПолученияЭлементов, "МеткаИндикатораПрогрессаПолученияЭлементов");
			// 
			// КнопкаОбновленияСпискаЭлементов
			// 
			_ToolTip.SetToolTip(this.КнопкаОбновленияСпискаЭлементов, resources.GetString("КнопкаОбновленияСпискаЭлементов.ToolTip"));
			this.КнопкаОбновленияСпискаЭлементов.Click += new System.EventHandler(this.КнопкаОбновленияСпискаЭлементов_Click);
			// 
			// ТекстовоеПолеВыбранногоЭлемента
			// 
			_ToolTip.SetToolTip(this.ТекстовоеПолеВыбранногоЭлемента, resources.GetString("ТекстовоеПолеВыбранногоЭлемента.ToolTip"));
			this.ТекстовоеПолеВыбранногоЭлемента.TextChanged += new System.EventHandler(this.ТекстовоеПолеВыбранногоЭлемента_TextChanged);
			// 
			// КнопкаВыбораЭлементаИзСписка
			// 
			resources.ApplyResources(this.КнопкаВыбораЭлементаИзСписка, "КнопкаВыбораЭлементаИзСписка");
			_ToolTip.SetToolTip(this.КнопкаВыбораЭлементаИзСписка, resources.GetString("КнопкаВыбораЭлементаИзСписка.ToolTip"));
			// 
			// СписокЭлементов
			// 
			resources.ApplyResources(this.СписокЭлементов, "СписокЭлементов");
			// 
			// _ФлажокСозданияБазыДанных
			// 
			resources.ApplyResources(this._ФлажокСозданияБазыДанных, "_ФлажокСозданияБазыДанных");
			this._ФлажокСозданияБазыДанных.Name = "_ФлажокСозданияБазыДанных";
			_ToolTip.SetToolTip(this._ФлажокСозданияБазыДанных, resources.GetString("_ФлажокСозданияБазыДанных.ToolTip"));
			this._ФлажокСозданияБазыДанных.UseVisualStyleBackColor = true;
			this._ФлажокСозданияБазыДанных.CheckedChanged += new System.EventHandler(this._ФлажокСозданияБазыДанных_CheckedChanged);
			// 
			// _ФоновыйПолучательСуществующихБазДанных
			// 
			_ФоновыйПолучательСуществующихБазДанных.DoWork += new System.ComponentModel.DoWorkEventHandler(this._ФоновыйПолучательСуществующихБазДанных_DoWork);
			_ФоновыйПолучательСуществующихБазДанных.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this._ФоновыйПолучательСуществующихБазДанных_RunWorkerCompleted);
			// 
			// _ПоставщикОшибок
			// 
			this._ПоставщикОшибок.ContainerControl = this;
			// 
			// ВыборБазыДанных
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this._ФлажокСозданияБазыДанных);
			this.Name = "ВыборБазыДанных";
			this.PageTitleImage = global::Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator.Properties.Resources.database;
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.ВыборБазыДанных_ShowPage);
			this.ResetPage += new System.EventHandler(this.ВыборБазыДанных_ResetPage);
			this.Controls.SetChildIndex(this.СписокЭлементов, 0);
			this.Controls.SetChildIndex(this.КнопкаВыбораЭлементаИзСписка, 0);
			this.Controls.SetChildIndex(this.МеткаНазванияВыбранногоЭлемента, 0);
			this.Controls.SetChildIndex(this.ТекстовоеПолеВыбранногоЭлемента, 0);
			this.Controls.SetChildIndex(this.МеткаНазванияСписка, 0);
			this.Controls.SetChildIndex(this.КнопкаОбновленияСпискаЭлементов, 0);
			this.Controls.SetChildIndex(this.МеткаИндикатораПрогрессаПолученияЭлементов, 0);
			this.Controls.SetChildIndex(this.ИндикаторПрогрессаПолученияЭлементов, 0);
			this.Controls.SetChildIndex(this._ФлажокСозданияБазыДанных, 0);
			((System.ComponentModel.ISupportInitialize)(this._ПоставщикОшибок)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
