namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
	partial class СтраницаОбщихНастроекЭкземпляраСервера
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(СтраницаОбщихНастроекЭкземпляраСервера));
			this._МеткаНазванияЭкземпляра = new System.Windows.Forms.Label();
			this._ТекстовоеПолеНазванияЭкземпляра = new System.Windows.Forms.TextBox();
			this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии = new System.Windows.Forms.TextBox();
			this._МеткаФайлаЛицензии = new System.Windows.Forms.Label();
			this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
			this._ЧисловоеПолеНомераСетевогоПорта = new System.Windows.Forms.NumericUpDown();
			this._КнопкаВыбораФайлаЛицензии = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.pictureBox3 = new System.Windows.Forms.PictureBox();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this._ДиалогВыбораФайлаЛицензии = new System.Windows.Forms.OpenFileDialog();
			this._ПоставщикОшибок = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._ЧисловоеПолеНомераСетевогоПорта)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ПоставщикОшибок)).BeginInit();
			this.SuspendLayout();
			// 
			// _МеткаНазванияЭкземпляра
			// 
			resources.ApplyResources(this._МеткаНазванияЭкземпляра, "_МеткаНазванияЭкземпляра");
			this._МеткаНазванияЭкземпляра.AutoEllipsis = true;
			this._ПоставщикОшибок.SetError(this._МеткаНазванияЭкземпляра, resources.GetString("_МеткаНазванияЭкземпляра.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this._МеткаНазванияЭкземпляра, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_МеткаНазванияЭкземпляра.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this._МеткаНазванияЭкземпляра, ((int)(resources.GetObject("_МеткаНазванияЭкземпляра.IconPadding"))));
			this._МеткаНазванияЭкземпляра.Name = "_МеткаНазванияЭкземпляра";
			this._ToolTip.SetToolTip(this._МеткаНазванияЭкземпляра, resources.GetString("_МеткаНазванияЭкземпляра.ToolTip"));
			// 
			// _ТекстовоеПолеНазванияЭкземпляра
			// 
			resources.ApplyResources(this._ТекстовоеПолеНазванияЭкземпляра, "_ТекстовоеПолеНазванияЭкземпляра");
			this._ПоставщикОшибок.SetError(this._ТекстовоеПолеНазванияЭкземпляра, resources.GetString("_ТекстовоеПолеНазванияЭкземпляра.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this._ТекстовоеПолеНазванияЭкземпляра, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ТекстовоеПолеНазванияЭкземпляра.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this._ТекстовоеПолеНазванияЭкземпляра, ((int)(resources.GetObject("_ТекстовоеПолеНазванияЭкземпляра.IconPadding"))));
			this._ТекстовоеПолеНазванияЭкземпляра.Name = "_ТекстовоеПолеНазванияЭкземпляра";
			this._ToolTip.SetToolTip(this._ТекстовоеПолеНазванияЭкземпляра, resources.GetString("_ТекстовоеПолеНазванияЭкземпляра.ToolTip"));
			this._ТекстовоеПолеНазванияЭкземпляра.TextChanged += new System.EventHandler(this._ТекстовоеПолеНазванияЭкземпляра_TextChanged);
			// 
			// _ТекстовоеПолеИмениИспользуемогоФайлаЛицензии
			// 
			resources.ApplyResources(this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии, "_ТекстовоеПолеИмениИспользуемогоФайлаЛицензии");
			this._ПоставщикОшибок.SetError(this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии, resources.GetString("_ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии, ((int)(resources.GetObject("_ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.IconPadding"))));
			this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.Name = "_ТекстовоеПолеИмениИспользуемогоФайлаЛицензии";
			this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.ReadOnly = true;
			this._ToolTip.SetToolTip(this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии, resources.GetString("_ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.ToolTip"));
			this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии.TextChanged += new System.EventHandler(this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии_TextChanged);
			// 
			// _МеткаФайлаЛицензии
			// 
			resources.ApplyResources(this._МеткаФайлаЛицензии, "_МеткаФайлаЛицензии");
			this._МеткаФайлаЛицензии.AutoEllipsis = true;
			this._ПоставщикОшибок.SetError(this._МеткаФайлаЛицензии, resources.GetString("_МеткаФайлаЛицензии.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this._МеткаФайлаЛицензии, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_МеткаФайлаЛицензии.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this._МеткаФайлаЛицензии, ((int)(resources.GetObject("_МеткаФайлаЛицензии.IconPadding"))));
			this._МеткаФайлаЛицензии.Name = "_МеткаФайлаЛицензии";
			this._ToolTip.SetToolTip(this._МеткаФайлаЛицензии, resources.GetString("_МеткаФайлаЛицензии.ToolTip"));
			// 
			// _ЧисловоеПолеНомераСетевогоПорта
			// 
			resources.ApplyResources(this._ЧисловоеПолеНомераСетевогоПорта, "_ЧисловоеПолеНомераСетевогоПорта");
			this._ПоставщикОшибок.SetError(this._ЧисловоеПолеНомераСетевогоПорта, resources.GetString("_ЧисловоеПолеНомераСетевогоПорта.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this._ЧисловоеПолеНомераСетевогоПорта, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ЧисловоеПолеНомераСетевогоПорта.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this._ЧисловоеПолеНомераСетевогоПорта, ((int)(resources.GetObject("_ЧисловоеПолеНомераСетевогоПорта.IconPadding"))));
			this._ЧисловоеПолеНомераСетевогоПорта.Increment = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this._ЧисловоеПолеНомераСетевогоПорта.Maximum = new decimal(new int[] {
			65535,
			0,
			0,
			0});
			this._ЧисловоеПолеНомераСетевогоПорта.Minimum = new decimal(new int[] {
			1024,
			0,
			0,
			0});
			this._ЧисловоеПолеНомераСетевогоПорта.Name = "_ЧисловоеПолеНомераСетевогоПорта";
			this._ToolTip.SetToolTip(this._ЧисловоеПолеНомераСетевогоПорта, resources.GetString("_ЧисловоеПолеНомераСетевогоПорта.ToolTip"));
			this._ЧисловоеПолеНомераСетевогоПорта.Value = new decimal(new int[] {
			1024,
			0,
			0,
			0});
			this._ЧисловоеПолеНомераСетевогоПорта.ValueChanged += new System.EventHandler(this._ЧисловоеПолеНомераСетевогоПорта_ValueChanged);
			// 
			// _КнопкаВыбораФайлаЛицензии
			// 
			resources.ApplyResources(this._КнопкаВыбораФайлаЛицензии, "_КнопкаВыбораФайлаЛицензии");
			this._ПоставщикОшибок.SetError(this._КнопкаВыбораФайлаЛицензии, resources.GetString("_КнопкаВыбораФайлаЛицензии.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this._КнопкаВыбораФайлаЛицензии, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_КнопкаВыбораФайлаЛицензии.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this._КнопкаВыбораФайлаЛицензии, ((int)(resources.GetObject("_КнопкаВыбораФайлаЛицензии.IconPadding"))));
			this._КнопкаВыбораФайлаЛицензии.Image = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.openHS;
			this._КнопкаВыбораФайлаЛицензии.Name = "_КнопкаВыбораФайлаЛицензии";
			this._ToolTip.SetToolTip(this._КнопкаВыбораФайлаЛицензии, resources.GetString("_КнопкаВыбораФайлаЛицензии.ToolTip"));
			this._КнопкаВыбораФайлаЛицензии.UseVisualStyleBackColor = true;
			this._КнопкаВыбораФайлаЛицензии.Click += new System.EventHandler(this._КнопкаВыбораФайлаЛицензии_Click);
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.AutoEllipsis = true;
			this._ПоставщикОшибок.SetError(this.label3, resources.GetString("label3.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this.label3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("label3.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this.label3, ((int)(resources.GetObject("label3.IconPadding"))));
			this.label3.Name = "label3";
			this._ToolTip.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
			// 
			// pictureBox1
			// 
			resources.ApplyResources(this.pictureBox1, "pictureBox1");
			this._ПоставщикОшибок.SetError(this.pictureBox1, resources.GetString("pictureBox1.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this.pictureBox1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox1.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this.pictureBox1, ((int)(resources.GetObject("pictureBox1.IconPadding"))));
			this.pictureBox1.Image = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.Stock_certificate;
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.TabStop = false;
			this._ToolTip.SetToolTip(this.pictureBox1, resources.GetString("pictureBox1.ToolTip"));
			// 
			// pictureBox2
			// 
			resources.ApplyResources(this.pictureBox2, "pictureBox2");
			this._ПоставщикОшибок.SetError(this.pictureBox2, resources.GetString("pictureBox2.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this.pictureBox2, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox2.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this.pictureBox2, ((int)(resources.GetObject("pictureBox2.IconPadding"))));
			this.pictureBox2.Image = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.Rename48;
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.TabStop = false;
			this._ToolTip.SetToolTip(this.pictureBox2, resources.GetString("pictureBox2.ToolTip"));
			// 
			// pictureBox3
			// 
			resources.ApplyResources(this.pictureBox3, "pictureBox3");
			this._ПоставщикОшибок.SetError(this.pictureBox3, resources.GetString("pictureBox3.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this.pictureBox3, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("pictureBox3.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this.pictureBox3, ((int)(resources.GetObject("pictureBox3.IconPadding"))));
			this.pictureBox3.Image = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.networking_host_clear;
			this.pictureBox3.Name = "pictureBox3";
			this.pictureBox3.TabStop = false;
			this._ToolTip.SetToolTip(this.pictureBox3, resources.GetString("pictureBox3.ToolTip"));
			// 
			// linkLabel1
			// 
			resources.ApplyResources(this.linkLabel1, "linkLabel1");
			this._ПоставщикОшибок.SetError(this.linkLabel1, resources.GetString("linkLabel1.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this.linkLabel1, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("linkLabel1.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this.linkLabel1, ((int)(resources.GetObject("linkLabel1.IconPadding"))));
			this.linkLabel1.LinkColor = System.Drawing.Color.Black;
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.TabStop = true;
			this._ToolTip.SetToolTip(this.linkLabel1, resources.GetString("linkLabel1.ToolTip"));
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// _ДиалогВыбораФайлаЛицензии
			// 
			this._ДиалогВыбораФайлаЛицензии.DefaultExt = "xml";
			resources.ApplyResources(this._ДиалогВыбораФайлаЛицензии, "_ДиалогВыбораФайлаЛицензии");
			// 
			// _ПоставщикОшибок
			// 
			this._ПоставщикОшибок.ContainerControl = this;
			resources.ApplyResources(this._ПоставщикОшибок, "_ПоставщикОшибок");
			// 
			// СтраницаОбщихНастроекЭкземпляраСервера
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.pictureBox3);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.pictureBox1);
			this.Controls.Add(this._ЧисловоеПолеНомераСетевогоПорта);
			this.Controls.Add(this.label3);
			this.Controls.Add(this._КнопкаВыбораФайлаЛицензии);
			this.Controls.Add(this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии);
			this.Controls.Add(this._МеткаФайлаЛицензии);
			this.Controls.Add(this._ТекстовоеПолеНазванияЭкземпляра);
			this.Controls.Add(this._МеткаНазванияЭкземпляра);
			this._ПоставщикОшибок.SetError(this, resources.GetString("$this.Error"));
			this._ПоставщикОшибок.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this._ПоставщикОшибок.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.Name = "СтраницаОбщихНастроекЭкземпляраСервера";
			this.PageTitleImage = global::Dravodor.JalmeZo.ApplicationServer.Host.Configurator.Properties.Resources.AlignTableCellMiddleCenterHS;
			this._ToolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.ShowPage += new global::Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.СтраницаОбщихНастроекЭкземпляраСервера_ShowPage);
			this.ResetPage += new System.EventHandler(this.СтраницаОбщихНастроекЭкземпляраСервера_ResetPage);
			this.ValidatePage += new System.ComponentModel.CancelEventHandler(this.СтраницаОбщихНастроекЭкземпляраСервера_ValidatePage);
			this.ValidatedPage += new System.EventHandler(this.СтраницаОбщихНастроекЭкземпляраСервера_ValidatedPage);
			this.Controls.SetChildIndex(this._МеткаНазванияЭкземпляра, 0);
			this.Controls.SetChildIndex(this._ТекстовоеПолеНазванияЭкземпляра, 0);
			this.Controls.SetChildIndex(this._МеткаФайлаЛицензии, 0);
			this.Controls.SetChildIndex(this._ТекстовоеПолеИмениИспользуемогоФайлаЛицензии, 0);
			this.Controls.SetChildIndex(this._КнопкаВыбораФайлаЛицензии, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this._ЧисловоеПолеНомераСетевогоПорта, 0);
			this.Controls.SetChildIndex(this.pictureBox1, 0);
			this.Controls.SetChildIndex(this.pictureBox2, 0);
			this.Controls.SetChildIndex(this.pictureBox3, 0);
			this.Controls.SetChildIndex(this.linkLabel1, 0);
			((System.ComponentModel.ISupportInitialize)(this._ЧисловоеПолеНомераСетевогоПорта)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ПоставщикОшибок)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label _МеткаНазванияЭкземпляра;
		private System.Windows.Forms.TextBox _ТекстовоеПолеНазванияЭкземпляра;
		private System.Windows.Forms.TextBox _ТекстовоеПолеИмениИспользуемогоФайлаЛицензии;
		private System.Windows.Forms.Label _МеткаФайлаЛицензии;
		private System.Windows.Forms.Button _КнопкаВыбораФайлаЛицензии;
		private System.Windows.Forms.ToolTip _ToolTip;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.OpenFileDialog _ДиалогВыбораФайлаЛицензии;
		private System.Windows.Forms.NumericUpDown _ЧисловоеПолеНомераСетевогоПорта;
		private System.Windows.Forms.ErrorProvider _ПоставщикОшибок;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.LinkLabel linkLabel1;
	}
}
