/*
 * Edits a mail server's settings through an IObjectHolder: messages per session, maximum message
 * size, POP3 deletion, the resend queue's count and timeout, and three address lists. Only the
 * constructor that takes a holder loads values: it sets the tags to fetch, fills each control and
 * records its starting value, using fixed defaults when an attribute is absent. The list buttons
 * open a text editor and write the result straight into the holder, setting a flag. On OK, a
 * scalar setting is written only if its control differs from its starting value, and SaveChanges
 * runs once if anything was written or flagged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TextEditorForm;


namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm
{
	public class InternalAccountsSettingsForm : System.Windows.Forms.Form
	{
		public static string UniqueName = typeof(InternalAccountsSettingsForm).FullName;

		IObjectHolder _ObjectHolder;
		/// <summary>
		/// Starting values recorded by _ActivateRoutine; _SaveChanges writes a scalar attribute
		/// only when its control no longer matches the value kept here.
		/// </summary>
		int _MaximumCountMessagesFirstValue;
		int _TheMaximumAllowableMessageSizeFirstValue;
		bool _AllowDeleteMessagesViaPOP3FirstValue;
		int _QueueResendMessagesCountFirstValue;
		int _QueueResendMessagesTimeFirstValue;
		/// <summary>
		/// Set by the list button handlers, because those edits go into the holder immediately and
		/// have no starting value to compare against.
		/// </summary>
		bool _AddressTranslationListChanged;
		bool _ExcludedInternalAddressesChanged;
		bool _ExcludedFromChanged;

		public InternalAccountsSettingsForm()
		{
			InitializeComponent();
			Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.FontApplier.ApplyFont(this);
		}

		public InternalAccountsSettingsForm(IObjectHolder objectHolder)
			: this()
		{
			_ObjectHolder = objectHolder;
			// _ObjectHolder must be assigned before this call, because every step of the load
			// reads from it.
			_ActivateRoutine();
		}

		//-----

		void _AdviseOnEvents()
		{
			// Called only at the end of _ActivateRoutine, so with the parameterless constructor
			// the three list buttons have no handlers.
			_AddressTranslationListButton.Click += _AddressTranslationListButton_Click;
			_ExcludedInternalAddressesButton.Click += _ExcludedInternalAddressesButton_Click;
			_ExcludeFromButton.Click += _ExcludeFromButton_Click;
		}

		void _UnAdviseOnEvents()
		{
			_AddressTranslationListButton.Click -= _AddressTranslationListButton_Click;
			_ExcludedInternalAddressesButton.Click -= _ExcludedInternalAddressesButton_Click;
			_ExcludeFromButton.Click -= _ExcludeFromButton_Click;
		}

		/// <summary>
		/// Detaches the list button handlers after the Closing event has been raised.
		/// </summary>
		protected override void OnClosing(CancelEventArgs e)
		{
			base.OnClosing(e);
			_UnAdviseOnEvents();
		}

		/// <summary>
		/// Passes the holder every tag this form reads or writes, before any of them is read.
		/// </summary>
		void _ActivateRoutine()
		{
			((IFetchedAttributes)_ObjectHolder).ReSetFetchedAttributes
			(
				new TPropertyTag[]
				{
					MailServer.Attributes.Enabled.Tag,
					MailServer.Attributes.MaxMessageCountPerSesson.Tag,
					MailServer.Attributes.MaxMessageSize.Tag,
					MailServer.Attributes.AllowMessageDeletionViaPOP3.Tag,
					MailServer.Attributes.ResendQueueCount.Tag,
					MailServer.Attributes.ResendQueueTimeout.Tag,

					SMTPInboundChannel.Attributes.AddressTranslationList.Tag,
					SMTPInboundChannel.Attributes.ExcludedInternalAddresses.Tag,
					MailServer.Attributes.FromAddressesNotToCheck.Tag
				}
			);

			var activeAttribute = this._ObjectHolder[MailServer.Attributes.Enabled.Tag];
			// Groups are disabled only when Enabled exists and is false; a missing Enabled
			// attribute leaves them usable.
			if (activeAttribute.Exists && !activeAttribute.BoolValue)
				this._DisableControls();

			// An absent attribute shows 202, and 202 also becomes the starting value, so OK writes
			// nothing unless the user changes it.
			if (_ObjectHolder[MailServer.Attributes.MaxMessageCountPerSesson.Tag].Exists)
				_MaximumCountMessagesReceivedPerSessionNumericUpDown.Value = _MaximumCountMessagesFirstValue = _ObjectHolder[MailServer.Attributes.MaxMessageCountPerSesson.Tag].IntValue;
			else
				_MaximumCountMessagesReceivedPerSessionNumericUpDown.Value = _MaximumCountMessagesFirstValue = 202;

			int defaultMaximalSz = 4;

			if (this._ObjectHolder[MailServer.Attributes.MaxMessageSize.Tag].Exists)
			{
				int maximumSizeInBytes = this._ObjectHolder[MailServer.Attributes.MaxMessageSize.Tag].IntValue;
				// Bytes are truncated to whole megabytes: 5,500,000 bytes gives 5. Anything under
				// 1,048,576 bytes gives 0, which is raised to 1 to match the control's minimum of
				// 1.
				int maximumSizeInMegabytes = (maximumSizeInBytes / 1024) / 1024;
				if (maximumSizeInMegabytes == 0)
					maximumSizeInMegabytes = 1;

				this._TheMaximumAllowableMessageSizeMadeNumericUpDown.Value = _TheMaximumAllowableMessageSizeFirstValue = maximumSizeInMegabytes;
			}
			else
				this._TheMaximumAllowableMessageSizeMadeNumericUpDown.Value = _TheMaximumAllowableMessageSizeFirstValue = defaultMaximalSz;

			if (_ObjectHolder[MailServer.Attributes.AllowMessageDeletionViaPOP3.Tag].Exists)
				_AllowDeleteMessagesViaPOP3CheckBox.Checked = _AllowDeleteMessagesViaPOP3FirstValue = _ObjectHolder[MailServer.Attributes.AllowMessageDeletionViaPOP3.Tag].BoolValue;
			else
				_AllowDeleteMessagesViaPOP3CheckBox.Checked = _AllowDeleteMessagesViaPOP3FirstValue = false;

			if (_ObjectHolder[MailServer.Attributes.ResendQueueCount.Tag].Exists)
				_QueueResendMessagesCountFirstValue = _ObjectHolder[MailServer.Attributes.ResendQueueCount.Tag].IntValue;
			else
				_QueueResendMessagesCountFirstValue = 10;

			// The stored count is clamped to the control's range of 1 to 10000 for display only.
			// The starting value stays unclamped, so a stored 0 shows as 1 and is written back as
			// 1 on OK.
			_NumericUpDownQueueSendsCount.Value = Math.Max(_NumericUpDownQueueSendsCount.Minimum,
				Math.Min(_NumericUpDownQueueSendsCount.Maximum, _QueueResendMessagesCountFirstValue));

			if (_ObjectHolder[MailServer.Attributes.ResendQueueTimeout.Tag].Exists)
				_QueueResendMessagesTimeFirstValue = _ObjectHolder[MailServer.Attributes.ResendQueueTimeout.Tag].IntValue;
			else
				_QueueResendMessagesTimeFirstValue = 1800;

			// Seconds are shown as TimeSpan text: the default of 1800 shows as 00:30:00.
			TimeSpan interval = TimeSpan.FromSeconds(_QueueResendMessagesTimeFirstValue);
			_MaskedTextBoxQueueTime.Text = interval.ToString();

			_AdviseOnEvents();
		}

		void _DisableControls()
		{
			// OK and Cancel sit outside these groups, so they remain usable.
			this.groupBox1.Enabled = this.groupBox2.Enabled = this.groupBox3.Enabled = false;
		}

		/// <summary>
		/// A null result means the editor was cancelled and nothing changes. An empty result
		/// deletes the attribute, and any other result replaces the stored list.
		/// </summary>
		void _AddressTranslationListButton_Click(object sender, EventArgs e)
		{
			string[] prop = null;
			if (_ObjectHolder[SMTPInboundChannel.Attributes.AddressTranslationList.Tag].Exists)
				prop = _ObjectHolder[SMTPInboundChannel.Attributes.AddressTranslationList.Tag].StringValues;

			// Unlike the other two lists, this one is opened with oneValuePerLine set to false.
			var result = _OpenEditFormAndGetText(_AddressTranslationListLabel.Text, Resources.AddressTranslationListFormText, prop, false);
			if (result == null)
				return;

			if (result.Length == 0)
				_ObjectHolder[SMTPInboundChannel.Attributes.AddressTranslationList.Tag].DeleteValue();
			else
				_ObjectHolder[SMTPInboundChannel.Attributes.AddressTranslationList.Tag].StringValues = result;

			_AddressTranslationListChanged = true;
		}

		void _ExcludedInternalAddressesButton_Click(object sender, EventArgs e)
		{
			string[] prop = null;
			if (_ObjectHolder[SMTPInboundChannel.Attributes.ExcludedInternalAddresses.Tag].Exists)
				prop = _ObjectHolder[SMTPInboundChannel.Attributes.ExcludedInternalAddresses.Tag].StringValues;

			var result = _OpenEditFormAndGetText(_ExcludedInternalAddressesLabel.Text, Resources.ExcludedInternalAddressesFormText, prop, true);
			if (result == null)
				return;

			if (result.Length == 0)
				_ObjectHolder[SMTPInboundChannel.Attributes.ExcludedInternalAddresses.Tag].DeleteValue();
			else
				_ObjectHolder[SMTPInboundChannel.Attributes.ExcludedInternalAddresses.Tag].StringValues = result;

			_ExcludedInternalAddressesChanged = true;
		}

		void _ExcludeFromButton_Click(object sender, EventArgs e)
		{
			string[] prop = null;
			if (_ObjectHolder[MailServer.Attributes.FromAddressesNotToCheck.Tag].Exists)
				prop = _ObjectHolder[MailServer.Attributes.FromAddressesNotToCheck.Tag].StringValues;

			var result = _OpenEditFormAndGetText(label3.Text, Resources.ExcludeFromText, prop, true);
			if (result == null)
				return;

			if (result.Length == 0)
				_ObjectHolder[MailServer.Attributes.FromAddressesNotToCheck.Tag].DeleteValue();
			else
				_ObjectHolder[MailServer.Attributes.FromAddressesNotToCheck.Tag].StringValues = result;

			_ExcludedFromChanged = true;
		}

		/// <summary>
		/// Returns null only when the editor returns Cancel, so any other dialog result counts as
		/// accepted. A null Values becomes an empty array. Every other entry is lower-cased with
		/// invariant culture, so mixed-case input is stored in lower case.
		/// </summary>
		string[] _OpenEditFormAndGetText(string formText, string infoText, string[] values, bool oneValuePerLine)
		{
			using (TextEditorForm textEditorForm = new TextEditorForm(formText, infoText, values, oneValuePerLine))
			{
				if (textEditorForm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
					return null;

				var resultValues = textEditorForm.Values;
				if (resultValues == null)
					return new string[0];

				return resultValues.Select(val => val.ToLowerInvariant()).ToArray();
			}
		}

		/// <summary>
		/// The button's DialogResult is OK, so the dialog would close anyway; saving happens first
		/// so the holder is committed before the form goes away.
		/// </summary>
		void _OK_Button_Click(object sender, EventArgs e)
		{
			_SaveChanges();
			this.Close();
		}

		void _SaveChanges()
		{
			bool bChanged = false;

			if (_MaximumCountMessagesFirstValue != (int)_MaximumCountMessagesReceivedPerSessionNumericUpDown.Value)
			{
				this._ObjectHolder[MailServer.Attributes.MaxMessageCountPerSesson.Tag].IntValue = (int)_MaximumCountMessagesReceivedPerSessionNumericUpDown.Value;
				if (!bChanged)
					bChanged = true;
			}

			if (_TheMaximumAllowableMessageSizeFirstValue != _TheMaximumAllowableMessageSizeMadeNumericUpDown.Value)
			{
				// The megabyte value is capped at int.MaxValue/1024/1024 = 2047, so the byte count
				// (2047 × 1,048,576 = 2,146,435,072) fits in an int. For example, 4 MB is stored
				// as 4,194,304. If the size was raised from under 1 MB to 1 on load and left at 1,
				// nothing is written, so the stored byte value stays as it was.
				_ObjectHolder[MailServer.Attributes.MaxMessageSize.Tag].IntValue = ((int)Math.Min(_TheMaximumAllowableMessageSizeMadeNumericUpDown.Value, int.MaxValue / 1024 / 1024) * 1024) * 1024;
				if (!bChanged)
					bChanged = true;
			}

			if (_AllowDeleteMessagesViaPOP3CheckBox.Checked != _AllowDeleteMessagesViaPOP3FirstValue)
			{
				_ObjectHolder[MailServer.Attributes.AllowMessageDeletionViaPOP3.Tag].BoolValue = _AllowDeleteMessagesViaPOP3CheckBox.Checked;
				if (!bChanged)
					bChanged = true;
			}

			if (_QueueResendMessagesCountFirstValue != (int)this._NumericUpDownQueueSendsCount.Value)
			{
				_ObjectHolder[MailServer.Attributes.ResendQueueCount.Tag].IntValue = (int)this._NumericUpDownQueueSendsCount.Value;
				if (!bChanged)
					bChanged = true;
			}

			TimeSpan realInterval;
			// There is no starting-value comparison here: any text that parses is written and
			// marks a change. For example, 00:30:00 gives 1800 seconds. Text that does not parse
			// leaves the stored timeout as it was.
			if (TimeSpan.TryParse(_MaskedTextBoxQueueTime.Text, out realInterval))
			{
				_ObjectHolder[MailServer.Attributes.ResendQueueTimeout.Tag].IntValue = (int)realInterval.TotalSeconds;
				if (!bChanged)
					bChanged = true;
			}

			// The list edits are already in the holder; these flags only make sure the commit
			// below runs.
			if (_AddressTranslationListChanged || _ExcludedInternalAddressesChanged || _ExcludedFromChanged)
			{
				if (!bChanged)
					bChanged = true;
			}

			// One commit covers every write above plus the list edits. Cancel never reaches this
			// call.
			if (bChanged)
				((ITransactiveEntity)this._ObjectHolder).SaveChanges();
		}

		protected override void Dispose(bool disposing)
		{
			// components holds the ErrorProvider, which is released here.
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Reads three resource entries named after the control, with the suffixes .Error,
		/// .IconAlignment and .IconPadding, and applies them to that control through the error
		/// provider.
		/// </summary>
		void _ApplyErrorProviderResources(ComponentResourceManager resources, Control control, string name)
		{
			this._ErrorProvider.SetError(control, resources.GetString(name + ".Error"));
			this._ErrorProvider.SetIconAlignment(control, (ErrorIconAlignment)resources.GetObject(name + ".IconAlignment"));
			this._ErrorProvider.SetIconPadding(control, (int)resources.GetObject(name + ".IconPadding"));
		}

		/// <summary>
		/// Builds the controls from resources and sets their ranges: 1–1000000 messages per
		/// session, 1 up to decimal's maximum for the size, and 1–10000 resends. Only the OK
		/// button's handler is wired here; the list buttons are wired by _AdviseOnEvents.
		/// </summary>
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(InternalAccountsSettingsForm));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._ExcludeFromButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this._AddressTranslationListButton = new System.Windows.Forms.Button();
			this._AddressTranslationListLabel = new System.Windows.Forms.Label();
			this._ExcludedInternalAddressesButton = new System.Windows.Forms.Button();
			this._ExcludedInternalAddressesLabel = new System.Windows.Forms.Label();
			this._MaximumCountMessagesReceivedPerSessionLabel = new System.Windows.Forms.Label();
			this._MaximumCountMessagesReceivedPerSessionNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this._TheMaximumAllowableMessageSizeMadeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this._TheMaximumAllowableMessageSizeMadeLabel = new System.Windows.Forms.Label();
			this._AllowDeleteMessagesViaPOP3CheckBox = new System.Windows.Forms.CheckBox();
			this._NumericUpDownQueueSendsCount = new System.Windows.Forms.NumericUpDown();
			this._MaskedTextBoxQueueTime = new System.Windows.Forms.MaskedTextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this._ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this._OK_Button = new System.Windows.Forms.Button();
			this._Cancel_Button = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			((ISupportInitialize)(this._MaximumCountMessagesReceivedPerSessionNumericUpDown)).BeginInit();
			((ISupportInitialize)(this._TheMaximumAllowableMessageSizeMadeNumericUpDown)).BeginInit();
			((ISupportInitialize)(this._NumericUpDownQueueSendsCount)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			((ISupportInitialize)(this._ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this._ExcludeFromButton);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this._AddressTranslationListButton);
			this.groupBox1.Controls.Add(this._AddressTranslationListLabel);
			this.groupBox1.Controls.Add(this._ExcludedInternalAddressesButton);
			this.groupBox1.Controls.Add(this._ExcludedInternalAddressesLabel);
			_ApplyErrorProviderResources(resources, this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _ExcludeFromButton
			// 
			resources.ApplyResources(this._ExcludeFromButton, "_ExcludeFromButton");
			_ApplyErrorProviderResources(resources, this._ExcludeFromButton, "_ExcludeFromButton");
			this._ExcludeFromButton.Name = "_ExcludeFromButton";
			this._ExcludeFromButton.UseVisualStyleBackColor = true;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			_ApplyErrorProviderResources(resources, this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// _AddressTranslationListButton
			// 
			resources.ApplyResources(this._AddressTranslationListButton, "_AddressTranslationListButton");
			_ApplyErrorProviderResources(resources, this._AddressTranslationListButton, "_AddressTranslationListButton");
			this._AddressTranslationListButton.Name = "_AddressTranslationListButton";
			this._AddressTranslationListButton.UseVisualStyleBackColor = true;
			// 
			// _AddressTranslationListLabel
			// 
			resources.ApplyResources(this._AddressTranslationListLabel, "_AddressTranslationListLabel");
			this._AddressTranslationListLabel.AutoEllipsis = true;
			_ApplyErrorProviderResources(resources, this._AddressTranslationListLabel, "_AddressTranslationListLabel");
			this._AddressTranslationListLabel.Name = "_AddressTranslationListLabel";
			// 
			// _ExcludedInternalAddressesButton
			// 
			resources.ApplyResources(this._ExcludedInternalAddressesButton, "_ExcludedInternalAddressesButton");
			_ApplyErrorProviderResources(resources, this._ExcludedInternalAddressesButton, "_ExcludedInternalAddressesButton");
			this._ExcludedInternalAddressesButton.Name = "_ExcludedInternalAddressesButton";
			this._ExcludedInternalAddressesButton.UseVisualStyleBackColor = true;
			// 
			// _ExcludedInternalAddressesLabel
			// 
			resources.ApplyResources(this._ExcludedInternalAddressesLabel, "_ExcludedInternalAddressesLabel");
			this._ExcludedInternalAddressesLabel.AutoEllipsis = true;
			_ApplyErrorProviderResources(resources, this._ExcludedInternalAddressesLabel, "_ExcludedInternalAddressesLabel");
			this._ExcludedInternalAddressesLabel.Name = "_ExcludedInternalAddressesLabel";
			// 
			// _MaximumCountMessagesReceivedPerSessionLabel
			// 
			resources.ApplyResources(this._MaximumCountMessagesReceivedPerSessionLabel, "_MaximumCountMessagesReceivedPerSessionLabel");
			this._MaximumCountMessagesReceivedPerSessionLabel.AutoEllipsis = true;
			_ApplyErrorProviderResources(resources, this._MaximumCountMessagesReceivedPerSessionLabel, "_MaximumCountMessagesReceivedPerSessionLabel");
			this._MaximumCountMessagesReceivedPerSessionLabel.Name = "_MaximumCountMessagesReceivedPerSessionLabel";
			// 
			// _MaximumCountMessagesReceivedPerSessionNumericUpDown
			// 
			resources.ApplyResources(this._MaximumCountMessagesReceivedPerSessionNumericUpDown, "_MaximumCountMessagesReceivedPerSessionNumericUpDown");
			_ApplyErrorProviderResources(resources, this._MaximumCountMessagesReceivedPerSessionNumericUpDown, "_MaximumCountMessagesReceivedPerSessionNumericUpDown");
			this._MaximumCountMessagesReceivedPerSessionNumericUpDown.Maximum = new decimal(new int[] { 1000000, 0, 0, 0 });
			this._MaximumCountMessagesReceivedPerSessionNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this._MaximumCountMessagesReceivedPerSessionNumericUpDown.Name = "_MaximumCountMessagesReceivedPerSessionNumericUpDown";
			this._MaximumCountMessagesReceivedPerSessionNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// _TheMaximumAllowableMessageSizeMadeNumericUpDown
			// 
			resources.ApplyResources(this._TheMaximumAllowableMessageSizeMadeNumericUpDown, "_TheMaximumAllowableMessageSizeMadeNumericUpDown");
			_ApplyErrorProviderResources(resources, this._TheMaximumAllowableMessageSizeMadeNumericUpDown, "_TheMaximumAllowableMessageSizeMadeNumericUpDown");
			this._TheMaximumAllowableMessageSizeMadeNumericUpDown.Maximum = new decimal(new int[] { -1, -1, -1, 0 });
			this._TheMaximumAllowableMessageSizeMadeNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this._TheMaximumAllowableMessageSizeMadeNumericUpDown.Name = "_TheMaximumAllowableMessageSizeMadeNumericUpDown";
			this._TheMaximumAllowableMessageSizeMadeNumericUpDown.Value = new decimal(new int[] { 1, 0, 0, 0 });
			// 
			// _TheMaximumAllowableMessageSizeMadeLabel
			// 
			resources.ApplyResources(this._TheMaximumAllowableMessageSizeMadeLabel, "_TheMaximumAllowableMessageSizeMadeLabel");
			this._TheMaximumAllowableMessageSizeMadeLabel.AutoEllipsis = true;
			_ApplyErrorProviderResources(resources, this._TheMaximumAllowableMessageSizeMadeLabel, "_TheMaximumAllowableMessageSizeMadeLabel");
			this._TheMaximumAllowableMessageSizeMadeLabel.Name = "_TheMaximumAllowableMessageSizeMadeLabel";
			// 
			// _AllowDeleteMessagesViaPOP3CheckBox
			// 
			resources.ApplyResources(this._AllowDeleteMessagesViaPOP3CheckBox, "_AllowDeleteMessagesViaPOP3CheckBox");
			_ApplyErrorProviderResources(resources, this._AllowDeleteMessagesViaPOP3CheckBox, "_AllowDeleteMessagesViaPOP3CheckBox");
			this._AllowDeleteMessagesViaPOP3CheckBox.Name = "_AllowDeleteMessagesViaPOP3CheckBox";
			this._AllowDeleteMessagesViaPOP3CheckBox.UseVisualStyleBackColor = true;
			// 
			// _NumericUpDownQueueSendsCount
			// 
			resources.ApplyResources(this._NumericUpDownQueueSendsCount, "_NumericUpDownQueueSendsCount");
			_ApplyErrorProviderResources(resources, this._NumericUpDownQueueSendsCount, "_NumericUpDownQueueSendsCount");
			this._NumericUpDownQueueSendsCount.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
			this._NumericUpDownQueueSendsCount.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this._NumericUpDownQueueSendsCount.Name = "_NumericUpDownQueueSendsCount";
			this._NumericUpDownQueueSendsCount.Value = new decimal(new int[] { 10, 0, 0, 0 });
			// 
			// _MaskedTextBoxQueueTime
			// 
			resources.ApplyResources(this._MaskedTextBoxQueueTime, "_MaskedTextBoxQueueTime");
			_ApplyErrorProviderResources(resources, this._MaskedTextBoxQueueTime, "_MaskedTextBoxQueueTime");
			this._MaskedTextBoxQueueTime.Name = "_MaskedTextBoxQueueTime";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			_ApplyErrorProviderResources(resources, this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			_ApplyErrorProviderResources(resources, this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox2
			// 
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this._NumericUpDownQueueSendsCount);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Controls.Add(this._MaskedTextBoxQueueTime);
			_ApplyErrorProviderResources(resources, this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// groupBox3
			// 
			resources.ApplyResources(this.groupBox3, "groupBox3");
			this.groupBox3.Controls.Add(this._MaximumCountMessagesReceivedPerSessionLabel);
			this.groupBox3.Controls.Add(this._AllowDeleteMessagesViaPOP3CheckBox);
			this.groupBox3.Controls.Add(this._TheMaximumAllowableMessageSizeMadeLabel);
			this.groupBox3.Controls.Add(this._MaximumCountMessagesReceivedPerSessionNumericUpDown);
			this.groupBox3.Controls.Add(this._TheMaximumAllowableMessageSizeMadeNumericUpDown);
			_ApplyErrorProviderResources(resources, this.groupBox3, "groupBox3");
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.TabStop = false;
			// 
			// _ErrorProvider
			// 
			this._ErrorProvider.ContainerControl = this;
			resources.ApplyResources(this._ErrorProvider, "_ErrorProvider");
			// 
			// _OK_Button
			// 
			resources.ApplyResources(this._OK_Button, "_OK_Button");
			this._OK_Button.DialogResult = System.Windows.Forms.DialogResult.OK;
			_ApplyErrorProviderResources(resources, this._OK_Button, "_OK_Button");
			this._OK_Button.Name = "_OK_Button";
			this._OK_Button.UseVisualStyleBackColor = true;
			this._OK_Button.Click += new System.EventHandler(this._OK_Button_Click);
			// 
			// _Cancel_Button
			// 
			resources.ApplyResources(this._Cancel_Button, "_Cancel_Button");
			this._Cancel_Button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_ApplyErrorProviderResources(resources, this._Cancel_Button, "_Cancel_Button");
			this._Cancel_Button.Name = "_Cancel_Button";
			this._Cancel_Button.UseVisualStyleBackColor = true;
			// 
			// InternalAccountsSettingsForm
			// 
			this.AcceptButton = this._OK_Button;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._Cancel_Button;
			this.Controls.Add(this._Cancel_Button);
			this.Controls.Add(this._OK_Button);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InternalAccountsSettingsForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((ISupportInitialize)(this._MaximumCountMessagesReceivedPerSessionNumericUpDown)).EndInit();
			((ISupportInitialize)(this._TheMaximumAllowableMessageSizeMadeNumericUpDown)).EndInit();
			((ISupportInitialize)(this._NumericUpDownQueueSendsCount)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			((ISupportInitialize)(this._ErrorProvider)).EndInit();
			this.ResumeLayout(false);
		}

		System.ComponentModel.IContainer components;
		System.Windows.Forms.GroupBox groupBox1;
		System.Windows.Forms.Button _AddressTranslationListButton;
		System.Windows.Forms.Label _AddressTranslationListLabel;
		System.Windows.Forms.Button _ExcludedInternalAddressesButton;
		System.Windows.Forms.Label _ExcludedInternalAddressesLabel;
		System.Windows.Forms.Label _MaximumCountMessagesReceivedPerSessionLabel;
		System.Windows.Forms.NumericUpDown _MaximumCountMessagesReceivedPerSessionNumericUpDown;
		System.Windows.Forms.NumericUpDown _TheMaximumAllowableMessageSizeMadeNumericUpDown;
		System.Windows.Forms.Label _TheMaximumAllowableMessageSizeMadeLabel;
		System.Windows.Forms.CheckBox _AllowDeleteMessagesViaPOP3CheckBox;
		System.Windows.Forms.NumericUpDown _NumericUpDownQueueSendsCount;
		System.Windows.Forms.MaskedTextBox _MaskedTextBoxQueueTime;
		System.Windows.Forms.Label label2;
		System.Windows.Forms.Label label1;
		System.Windows.Forms.GroupBox groupBox2;
		System.Windows.Forms.GroupBox groupBox3;
		System.Windows.Forms.ErrorProvider _ErrorProvider;
		System.Windows.Forms.Button _Cancel_Button;
		System.Windows.Forms.Button _OK_Button;
		System.Windows.Forms.Button _ExcludeFromButton;
		System.Windows.Forms.Label label3;
	}
}
