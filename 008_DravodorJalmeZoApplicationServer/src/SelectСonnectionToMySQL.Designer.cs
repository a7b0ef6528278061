using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.Configurator;
using Dravodor.FUIS.Wizard;
using Dravodor.FUIS.Wizard.Blocks;

namespace Dravodor.JalmeZo.ApplicationServer.DatabaseProvider.MySQL.Configurator
{
	partial class SelectСonnectionToMySQL
	{
		private System.ComponentModel.IContainer components;

		#region Component Designer generated code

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

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectСonnectionToMySQL));
			this._Built_In_ServerRadioButton = new System.Windows.Forms.RadioButton();
			this._RemoteAccessToServerRadioButton = new System.Windows.Forms.RadioButton();
			this._ConnectionStringTextBox = new System.Windows.Forms.TextBox();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _Built_In_ServerRadioButton
			// 
			resources.ApplyResources(this._Built_In_ServerRadioButton, "_Built_In_ServerRadioButton");
			this._Built_In_ServerRadioButton.Checked = true;
			this._ErrorProvider.SetError(this._Built_In_ServerRadioButton, resources.GetString("_Built_In_ServerRadioButton.Error"));
			this._ErrorProvider.SetIconAlignment(this._Built_In_ServerRadioButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_Built_In_ServerRadioButton.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._Built_In_ServerRadioButton, ((int)(resources.GetObject("_Built_In_ServerRadioButton.IconPadding"))));
			this._Built_In_ServerRadioButton.Name = "_Built_In_ServerRadioButton";
			this._Built_In_ServerRadioButton.TabStop = true;
			this._Built_In_ServerRadioButton.UseVisualStyleBackColor = true;
			this._Built_In_ServerRadioButton.CheckedChanged += new System.EventHandler(this._Built_In_ServerRadioButton_CheckedChanged);
			// 
			// _RemoteAccessToServerRadioButton
			// 
			resources.ApplyResources(this._RemoteAccessToServerRadioButton, "_RemoteAccessToServerRadioButton");
			this._ErrorProvider.SetError(this._RemoteAccessToServerRadioButton, resources.GetString("_RemoteAccessToServerRadioButton.Error"));
			this._ErrorProvider.SetIconAlignment(this._RemoteAccessToServerRadioButton, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_RemoteAccessToServerRadioButton.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._RemoteAccessToServerRadioButton, ((int)(resources.GetObject("_RemoteAccessToServerRadioButton.IconPadding"))));
			this._RemoteAccessToServerRadioButton.Name = "_RemoteAccessToServerRadioButton";
			this._RemoteAccessToServerRadioButton.UseVisualStyleBackColor = true;
			this._RemoteAccessToServerRadioButton.CheckedChanged += new System.EventHandler(this._RemoteAccessToServerRadioButton_CheckedChanged);
			// 
			// _ConnectionStringTextBox
			// 
			resources.ApplyResources(this._ConnectionStringTextBox, "_ConnectionStringTextBox");
			this._ErrorProvider.SetError(this._ConnectionStringTextBox, resources.GetString("_ConnectionStringTextBox.Error"));
			this._ErrorProvider.SetIconAlignment(this._ConnectionStringTextBox, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("_ConnectionStringTextBox.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this._ConnectionStringTextBox, ((int)(resources.GetObject("_ConnectionStringTextBox.IconPadding"))));
			this._ConnectionStringTextBox.Name = "_ConnectionStringTextBox";
			this._ConnectionStringTextBox.TextChanged += new System.EventHandler(this._ConnectionStringTextBox_TextChanged);
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
			// 
			// $this
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this._ConnectionStringTextBox);
			this.Controls.Add(this._RemoteAccessToServerRadioButton);
			this.Controls.Add(this._Built_In_ServerRadioButton);
			this._ErrorProvider.SetError(this, resources.GetString("$this.Error"));
			this._ErrorProvider.SetIconAlignment(this, ((System.Windows.Forms.ErrorIconAlignment)(resources.GetObject("$this.IconAlignment"))));
			this._ErrorProvider.SetIconPadding(this, ((int)(resources.GetObject("$this.IconPadding"))));
			this.Name = "SelectСonnectionToMySQL";
			this.ShowPage += new Dravodor.FUIS.Wizard.Page.ShowEventHandler(this.SelectСonnectionToMySQL_ShowPage);
			this.ResetPage += new System.EventHandler(this.SelectСonnectionToMySQL_ResetPage);
			this.ValidatedPage += new System.EventHandler(this.SelectСonnectionToMySQL_ValidatedPage);
			this.Controls.SetChildIndex(this._Built_In_ServerRadioButton, 0);
			this.Controls.SetChildIndex(this._RemoteAccessToServerRadioButton, 0);
			this.Controls.SetChildIndex(this._ConnectionStringTextBox, 0);
			((System.ComponentModel.ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private RadioButton _Built_In_ServerRadioButton;
		private RadioButton _RemoteAccessToServerRadioButton;
		private TextBox _ConnectionStringTextBox;
		private ErrorProvider _ErrorProvider;

		string _ПоследняяРазобраннаяСтрокаПодключения;
		string _СохранённаяСтрокаПодключения;

		Page[] _NextPages;
		IConfiguratorSite _ConfigSite;
	}
}
