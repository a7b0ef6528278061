using System;
using Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties;
using Dravodor.FUIS.Wizard;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator
{
	// ReSharper disable once InconsistentNaming
	partial class СтраницаВыбораДействия
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.RadioButton _КнопкаСозданияНовогоЭкземпляра;
		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.RadioButton _КнопкаИзмененияЭкземпляра;
		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.RadioButton _КнопкаУдаленияЭкземпляра;
		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.RadioButton _КнопкаПозже;
		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.Label _МеткаПозже;
		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.Label _МеткаСозданияНовогоЭкземпляра;
		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.Label _МеткаИзмененияЭкземпляра;
		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.Label _МеткаУдаленияЭкземпляра;
		// ReSharper disable once InconsistentNaming
		private System.Windows.Forms.Label _МеткаРазделения;

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаВыбораДействия));
			this._КнопкаСозданияНовогоЭкземпляра = new System.Windows.Forms.RadioButton();
			this._КнопкаИзмененияЭкземпляра = new System.Windows.Forms.RadioButton();
			this._КнопкаУдаленияЭкземпляра = new System.Windows.Forms.RadioButton();
			this._КнопкаПозже = new System.Windows.Forms.RadioButton();
			this._МеткаПозже = new System.Windows.Forms.Label();
			this._МеткаСозданияНовогоЭкземпляра = new System.Windows.Forms.Label();
			this._МеткаИзмененияЭкземпляра = new System.Windows.Forms.Label();
			this._МеткаУдаленияЭкземпляра = new System.Windows.Forms.Label();
			this._МеткаРазделения = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// _КнопкаСозданияНовогоЭкземпляра
			// 
			resources.ApplyResources(this._КнопкаСозданияНовогоЭкземпляра, "_КнопкаСозданияНовогоЭкземпляра");
			this._КнопкаСозданияНовогоЭкземпляра.Checked = true;
			this._КнопкаСозданияНовогоЭкземпляра.Name = "_КнопкаСозданияНовогоЭкземпляра";
			this._КнопкаСозданияНовогоЭкземпляра.TabStop = true;
			this._КнопкаСозданияНовогоЭкземпляра.UseVisualStyleBackColor = true;
			// 
			// _КнопкаИзмененияЭкземпляра
			// 
			resources.ApplyResources(this._КнопкаИзмененияЭкземпляра, "_КнопкаИзмененияЭкземпляра");
			this._КнопкаИзмененияЭкземпляра.Name = "_КнопкаИзмененияЭкземпляра";
			this._КнопкаИзмененияЭкземпляра.TabStop = true;
			this._КнопкаИзмененияЭкземпляра.UseVisualStyleBackColor = true;
			// 
			// _КнопкаУдаленияЭкземпляра
			// 
			resources.ApplyResources(this._КнопкаУдаленияЭкземпляра, "_КнопкаУдаленияЭкземпляра");
			this._КнопкаУдаленияЭкземпляра.Name = "_КнопкаУдаленияЭкземпляра";
			this._КнопкаУдаленияЭкземпляра.TabStop = true;
			this._КнопкаУдаленияЭкземпляра.UseVisualStyleBackColor = true;
			// 
			// _КнопкаПозже
			// 
			resources.ApplyResources(this._КнопкаПозже, "_КнопкаПозже");
			this._КнопкаПозже.Name = "_КнопкаПозже";
			this._КнопкаПозже.TabStop = true;
			this._КнопкаПозже.UseVisualStyleBackColor = true;
			this._КнопкаПозже.CheckedChanged += new System.EventHandler(this._КнопкаПозже_CheckedChanged);
			// 
			// _МеткаПозже
			// 
			resources.ApplyResources(this._МеткаПозже, "_МеткаПозже");
			this._МеткаПозже.AutoEllipsis = true;
			this._МеткаПозже.Name = "_МеткаПозже";
			this._МеткаПозже.MouseClick += new System.Windows.Forms.MouseEventHandler(this._МеткаКнопки_MouseClick);
			// 
			// _МеткаСозданияНовогоЭкземпляра
			// 
			resources.ApplyResources(this._МеткаСозданияНовогоЭкземпляра, "_МеткаСозданияНовогоЭкземпляра");
			this._МеткаСозданияНовогоЭкземпляра.AutoEllipsis = true;
			this._МеткаСозданияНовогоЭкземпляра.Name = "_МеткаСозданияНовогоЭкземпляра";
			this._МеткаСозданияНовогоЭкземпляра.MouseClick += new System.Windows.Forms.MouseEventHandler(this._МеткаКнопки_MouseClick);
			// 
			// _МеткаИзмененияЭкземпляра
			// 
			resources.ApplyResources(this._МеткаИзмененияЭкземпляра, "_МеткаИзмененияЭкземпляра");
			this._МеткаИзмененияЭкземпляра.AutoEllipsis = true;
			this._МеткаИзмененияЭкземпляра.Name = "_МеткаИзмененияЭкземпляра";
			this._МеткаИзмененияЭкземпляра.MouseClick += new System.Windows.Forms.MouseEventHandler(this._МеткаКнопки_MouseClick);
			// 
			// _МеткаУдаленияЭкземпляра
			// 
			resources.ApplyResources(this._МеткаУдаленияЭкземпляра, "_МеткаУдаленияЭкземпляра");
			this._МеткаУдаленияЭкземпляра.AutoEllipsis = true;
			this._МеткаУдаленияЭкземпляра.Name = "_МеткаУдаленияЭкземпляра";
			this._МеткаУдаленияЭкземпляра.MouseClick += new System.Windows.Forms.MouseEventHandler(this._МеткаКнопки_MouseClick);
			// 
			// _МеткаРазделения
			// 
			resources.ApplyResources(this._МеткаРазделения, "_МеткаРазделения");
			this._МеткаРазделения.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this._МеткаРазделения.Name = "_МеткаРазделения";
			// 
			// СтраницаВыбораДействия
			// 
			this.Controls.Add(this._МеткаРазделения);
			this.Controls.Add(this._МеткаУдаленияЭкземпляра);
			this.Controls.Add(this._МеткаИзмененияЭкземпляра);
			this.Controls.Add(this._МеткаСозданияНовогоЭкземпляра);
			this.Controls.Add(this._МеткаПозже);
			this.Controls.Add(this._КнопкаПозже);
			this.Controls.Add(this._КнопкаУдаленияЭкземпляра);
			this.Controls.Add(this._КнопкаИзмененияЭкземпляра);
			this.Controls.Add(this._КнопкаСозданияНовогоЭкземпляра);
			this.Name = "СтраницаВыбораДействия";
			resources.ApplyResources(this, "$this");
			this.PageTitleImage = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.compareversionsHS;
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.СтраницаВыбораДействия_ShowPage);
			this.Load += new System.EventHandler(this.СтраницаВыбораДействия_Load);
			this.ValidatedPage += new System.EventHandler(this.СтраницаВыбораДействия_ValidatedPage);
			this.ResetPage += new System.EventHandler(this.СтраницаВыбораДействия_ResetPage);
			this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.СтраницаВыбораДействия_ValidatePage);
			this.Controls.SetChildIndex(this._КнопкаСозданияНовогоЭкземпляра, 0);
			this.Controls.SetChildIndex(this._КнопкаИзмененияЭкземпляра, 0);
			this.Controls.SetChildIndex(this._КнопкаУдаленияЭкземпляра, 0);
			this.Controls.SetChildIndex(this._КнопкаПозже, 0);
			this.Controls.SetChildIndex(this._МеткаПозже, 0);
			this.Controls.SetChildIndex(this._МеткаСозданияНовогоЭкземпляра, 0);
			this.Controls.SetChildIndex(this._МеткаИзмененияЭкземпляра, 0);
			this.Controls.SetChildIndex(this._МеткаУдаленияЭкземпляра, 0);
			this.Controls.SetChildIndex(this._МеткаРазделения, 0);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
