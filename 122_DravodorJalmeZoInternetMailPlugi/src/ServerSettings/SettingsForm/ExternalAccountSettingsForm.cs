using System;
using System.ComponentModel;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;


namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm
{
	/// <summary>
	/// Settings dialog for the external accounts that the mail server polls: how often they are checked,
	/// the connection timeout, and within how many minutes a second failure of an account is reported.
	/// The defaults are those the transport module uses when a value is missing. Like
	/// InternalAccountsSettingsForm it writes back only the fields that differ from what was loaded and
	/// saves the holder once on OK.
	/// </summary>
	public class ExternalAccountSettingsForm : System.Windows.Forms.Form
	{
		IObjectHolder _ObjectHolder;
		int _CheckIntervalFirstValue;
		int _ConnectionTimeoutFirstValue;
		int _ErrorTimeOutFirstValue;

		public ExternalAccountSettingsForm(IObjectHolder objectHolder)
		{
			InitializeComponent();
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
			_ObjectHolder = objectHolder;

			_ObjectHolder.ReSetFetchedAttributes
			(
				new TPropertyTag[]
				{
					MailServer.Attributes.CheckInterval.Tag,
					MailServer.Attributes.ConnectionTimeout.Tag,
					MailServer.Attributes.ErrorTimeOut.Tag
				}
			);

			// Check interval and connection timeout are stored in seconds, the error timeout in minutes.
			_CheckIntervalFirstValue = _LoadValue(MailServer.Attributes.CheckInterval.Tag, 600, _CheckIntervalNumericUpDown);
			_ConnectionTimeoutFirstValue = _LoadValue(MailServer.Attributes.ConnectionTimeout.Tag, 10, _ConnectionTimeoutNumericUpDown);
			_ErrorTimeOutFirstValue = _LoadValue(MailServer.Attributes.ErrorTimeOut.Tag, 60, _ErrorTimeOutNumericUpDown);
		}

		/// <summary>
		/// The stored value, or the default when there is none; the control shows it clamped to its range.
		/// </summary>
		int _LoadValue(TPropertyTag tag, int defaultValue, NumericUpDown control)
		{
			int value = _ObjectHolder[tag].Exists ? _ObjectHolder[tag].IntValue : defaultValue;
			control.Value = Math.Max(control.Minimum, Math.Min(control.Maximum, value));
			return value;
		}

		bool _SaveValue(TPropertyTag tag, int firstValue, NumericUpDown control)
		{
			if (firstValue == (int)control.Value)
				return false;
			_ObjectHolder[tag].IntValue = (int)control.Value;
			return true;
		}

		void _OK_Button_Click(object sender, EventArgs e)
		{
			// Non-short-circuit | so every changed field is written before the single save.
			if (_SaveValue(MailServer.Attributes.CheckInterval.Tag, _CheckIntervalFirstValue, _CheckIntervalNumericUpDown)
				| _SaveValue(MailServer.Attributes.ConnectionTimeout.Tag, _ConnectionTimeoutFirstValue, _ConnectionTimeoutNumericUpDown)
				| _SaveValue(MailServer.Attributes.ErrorTimeOut.Tag, _ErrorTimeOutFirstValue, _ErrorTimeOutNumericUpDown))
				this._ObjectHolder.SaveChanges();
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ExternalAccountSettingsForm));
			this._CheckIntervalLabel = new System.Windows.Forms.Label();
			this._CheckIntervalNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this._ConnectionTimeoutLabel = new System.Windows.Forms.Label();
			this._ConnectionTimeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this._ErrorTimeOutLabel = new System.Windows.Forms.Label();
			this._ErrorTimeOutNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this._OK_Button = new System.Windows.Forms.Button();
			this._Cancel_Button = new System.Windows.Forms.Button();
			((ISupportInitialize)(this._CheckIntervalNumericUpDown)).BeginInit();
			((ISupportInitialize)(this._ConnectionTimeoutNumericUpDown)).BeginInit();
			((ISupportInitialize)(this._ErrorTimeOutNumericUpDown)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this._CheckIntervalLabel, "_CheckIntervalLabel");
			this._CheckIntervalLabel.Name = "_CheckIntervalLabel";
			resources.ApplyResources(this._CheckIntervalNumericUpDown, "_CheckIntervalNumericUpDown");
			this._CheckIntervalNumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
			this._CheckIntervalNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this._CheckIntervalNumericUpDown.Name = "_CheckIntervalNumericUpDown";
			resources.ApplyResources(this._ConnectionTimeoutLabel, "_ConnectionTimeoutLabel");
			this._ConnectionTimeoutLabel.Name = "_ConnectionTimeoutLabel";
			resources.ApplyResources(this._ConnectionTimeoutNumericUpDown, "_ConnectionTimeoutNumericUpDown");
			this._ConnectionTimeoutNumericUpDown.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
			this._ConnectionTimeoutNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this._ConnectionTimeoutNumericUpDown.Name = "_ConnectionTimeoutNumericUpDown";
			resources.ApplyResources(this._ErrorTimeOutLabel, "_ErrorTimeOutLabel");
			this._ErrorTimeOutLabel.Name = "_ErrorTimeOutLabel";
			resources.ApplyResources(this._ErrorTimeOutNumericUpDown, "_ErrorTimeOutNumericUpDown");
			this._ErrorTimeOutNumericUpDown.Maximum = new decimal(new int[] { 10080, 0, 0, 0 });
			this._ErrorTimeOutNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this._ErrorTimeOutNumericUpDown.Name = "_ErrorTimeOutNumericUpDown";
			resources.ApplyResources(this._OK_Button, "_OK_Button");
			this._OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OK_Button.Name = "_OK_Button";
			this._OK_Button.UseVisualStyleBackColor = true;
			this._OK_Button.Click += new System.EventHandler(this._OK_Button_Click);
			resources.ApplyResources(this._Cancel_Button, "_Cancel_Button");
			this._Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._Cancel_Button.Name = "_Cancel_Button";
			this._Cancel_Button.UseVisualStyleBackColor = true;
			this.AcceptButton = this._OK_Button;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._Cancel_Button;
			this.Controls.Add(this._CheckIntervalLabel);
			this.Controls.Add(this._CheckIntervalNumericUpDown);
			this.Controls.Add(this._ConnectionTimeoutLabel);
			this.Controls.Add(this._ConnectionTimeoutNumericUpDown);
			this.Controls.Add(this._ErrorTimeOutLabel);
			this.Controls.Add(this._ErrorTimeOutNumericUpDown);
			this.Controls.Add(this._OK_Button);
			this.Controls.Add(this._Cancel_Button);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExternalAccountSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			((ISupportInitialize)(this._CheckIntervalNumericUpDown)).EndInit();
			((ISupportInitialize)(this._ConnectionTimeoutNumericUpDown)).EndInit();
			((ISupportInitialize)(this._ErrorTimeOutNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}

		System.ComponentModel.IContainer components;
		System.Windows.Forms.Label _CheckIntervalLabel; // "Check interval, seconds"
		System.Windows.Forms.NumericUpDown _CheckIntervalNumericUpDown;
		System.Windows.Forms.Label _ConnectionTimeoutLabel; // "Connection timeout, seconds"
		System.Windows.Forms.NumericUpDown _ConnectionTimeoutNumericUpDown;
		System.Windows.Forms.Label _ErrorTimeOutLabel; // "Error timeout, minutes"
		System.Windows.Forms.NumericUpDown _ErrorTimeOutNumericUpDown;
		System.Windows.Forms.Button _OK_Button; // "OK"
		System.Windows.Forms.Button _Cancel_Button; // "Cancel"
	}
}
