/*
 * Edits the file-handling settings held by the object holder: a size limit typed into a text box,
 * a check box that switches the file-type limit on, and a list of extensions edited in a separate
 * dialog. ActivateRoutine loads the stored values into the controls and only then subscribes the
 * handlers, so filling the controls does not report changes. Each handler reports edits through
 * ProcessValueChanged or ProcessValueDeleted, comparing against the loaded values. SaveCompleted
 * makes the current values the new baseline, and Shutdown removes the handlers.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using System.Text;

using Dravodor.JalmeZo.ApplicationServer.Messaging;

using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TextEditorForm;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.UserGroupControl;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.LimitedSizeAttachedFile;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema;
using FileHandlingSettingsSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.FileHandlingSettings.Schema.FileHandlingSettings;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.FileHandlingSettings
{
	[System.ComponentModel.ToolboxItem(false)]
	[System.ComponentModel.Browsable(false)]
	public partial class FileHandlingSettingsForm : BasePropertiesControl
	{
		public static string UniqueName = typeof(FileHandlingSettingsForm).FullName;
		#region Constructor

		public FileHandlingSettingsForm(): base()
		{
			InitializeComponent();
		}

		#endregion

		#region Private instance data

		/// <summary>
		/// _InitializeValue is the size as loaded or last saved; _LastValue is the value currently
		/// being edited, which the text box falls back to on bad input.
		/// </summary>
		private long _InitializeValue = 0;
		private long _LastValue = 0;

		private bool _EnabledLimitInitializeValue = false;

		/// <summary>
		/// The same split for extensions: the saved list and the list last chosen in the dialog,
		/// both possibly null.
		/// </summary>
		private string[] _ExtensionsInitializeValue = null;
		private string[] _ExtensionsLastValue = null;

		#endregion

		#region Override methods

		protected override void	ActivateRoutine()
		{
			base.ActivateRoutine();

			// The group control reads the group membership stored under the schema's
			// unlimited-attachments group identifier.
			this._UnlimitedAttachmentsGroupEditControl.Initialize(
				this.ObjectHolder,
				FileHandlingSettingsSchema.UnlimitedAttachmentsGroupOID);

			// A missing size attribute is treated as zero, which the text box handler also uses to
			// mean "no limit stored".
			if (ObjectHolder[FileHandlingSettingsSchema.Attributes.LimitedSizeAttachedFile.Tag].Exists)
			{
				this._InitializeValue = ObjectHolder[FileHandlingSettingsSchema.Attributes.LimitedSizeAttachedFile.Tag].LongValue;
			}
			else
			{
				this._InitializeValue = 0;
			}

			_TextBox.Text = SizeConverter.ConvertKilobytesToMegabytes(this._InitializeValue).ToString("0");
			
			this._LastValue = this._InitializeValue;
			
			if (ObjectHolder[FileHandlingSettingsSchema.Attributes.EnabledLimitOnTheTypesOfFiles.Tag].Exists)
			{
				this._EnabledLimitInitializeValue = ObjectHolder[FileHandlingSettingsSchema.Attributes.EnabledLimitOnTheTypesOfFiles.Tag].BoolValue;
				// If the attribute is missing, the check box keeps its designer state and the
				// initial value stays false.
				this._EnabledCheckBox.Checked = this._ConfigureButton.Enabled = this._EnabledLimitInitializeValue;
			}

			if (ObjectHolder[FileHandlingSettingsSchema.Attributes.LimitOnTheTypesOfFiles.Tag].Exists)
			{
				this._ExtensionsLastValue = this._ExtensionsInitializeValue = ObjectHolder[FileHandlingSettingsSchema.Attributes.LimitOnTheTypesOfFiles.Tag].StringValues;

				// An empty or null list leaves the label text as the designer set it.
				if ((this._ExtensionsInitializeValue != null) &&
					(this._ExtensionsInitializeValue.Length > 0))
				{
					StringBuilder builder = new StringBuilder();
					for (int i = 0; i < this._ExtensionsInitializeValue.Length; i++)
					{
						if (builder.Length > 0)
							builder.Append(", ");
						builder.Append(this._ExtensionsInitializeValue[i]);
					}
					this._ExtensionsLabel.Text = String.Format(Resource.ExtensionsText, builder.ToString());
				}
			}
			
			// Subscribing last keeps the assignments above from firing TextChanged or
			// CheckedChanged as if the user had edited them.
			this._AdviceEvents();
		}
		
		public override void Shutdown()
		{
			this._UnadviceEvents();
			
			base.Shutdown();
		}

		#endregion

		#region Private methods

		#region Advice/Unadvice Events
	
		private void _AdviceEvents()
		{
			this._TextBox.TextChanged += new System.EventHandler(_TextBox_TextChanged);
			this._EnabledCheckBox.CheckedChanged += new EventHandler(_EnabledCheckBox_CheckedChanged);
			this._ConfigureButton.Click += new EventHandler(_ConfigureButton_Click);
		}
		
		private void _UnadviceEvents()
		{
			this._TextBox.TextChanged -= new System.EventHandler(_TextBox_TextChanged);
			this._EnabledCheckBox.CheckedChanged -= new EventHandler(_EnabledCheckBox_CheckedChanged);
			this._ConfigureButton.Click -= new EventHandler(_ConfigureButton_Click);
		}
	
		#endregion
		
		private void _TextBox_TextChanged(object sender, System.EventArgs e)
		{
			// Writing the trimmed text raises TextChanged again, so this call returns and the
			// nested call handles the clean text.
			if (_TextBox.Text != _TextBox.Text.Trim())
			{
				_TextBox.Text = _TextBox.Text.Trim();
				return;
			}
			
			int val = 0;

			// Empty text leaves val at 0 and passes, but text such as "12a" or "-5" is replaced
			// with the last good value. That replacement also re-enters this handler, which then
			// parses it normally.
			if ((!string.IsNullOrEmpty(_TextBox.Text) && !Int32.TryParse(_TextBox.Text, out val)) || (val < 0))
			{
				_TextBox.Text = SizeConverter.ConvertKilobytesToMegabytes(this._LastValue).ToString("0");
				return;
			}
			
			this._LastValue = SizeConverter.ConvertKilobytesToBytes(val);
			
			// A value of zero, as from an empty box, removes the attribute instead of storing a
			// zero limit.
			if (this._LastValue == 0)
			{
				this.ProcessValueDeleted(FileHandlingSettingsSchema.Attributes.LimitedSizeAttachedFile.Tag);
			}
			else
			{
				this.ProcessValueChanged(FileHandlingSettingsSchema.Attributes.LimitedSizeAttachedFile.Tag, this._InitializeValue, this._LastValue);
			}
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();
			
			// Moving the baseline here makes later edits compare against what was just saved, not
			// what was first loaded.
			this._InitializeValue = this._LastValue;

			this._ExtensionsInitializeValue = this._ExtensionsLastValue;

			this._EnabledLimitInitializeValue = this._EnabledCheckBox.Checked;

			this._UpdateExtLabel();
		}

		private string _ComposeTextForLabel(string[] values)
		{
			// Joins with ", ", so {"doc", "pdf"} gives "doc, pdf"; null or empty input gives
			// string.Empty.
			if ((values != null) && (values.Length > 0))
			{
				StringBuilder builder = new StringBuilder();
				for (int i = 0; i < values.Length; i++)
				{
					if (builder.Length > 0)
						builder.Append(", ");
					builder.Append(values[i]);
				}
				return builder.ToString();
			}
			return string.Empty;
		}

		private void _UpdateExtLabel()
		{
			string text = this._ComposeTextForLabel(this._ExtensionsLastValue);
			if (!String.IsNullOrEmpty(text))
			{
				this._ExtensionsLabel.Text = String.Format(Resource.ExtensionsText, text);
			}
			else
			{
				// Unlike ActivateRoutine, an empty list clears the label, so removing every
				// extension is shown.
				this._ExtensionsLabel.Text = string.Empty;
			}
		}

		private void _EnabledCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The Configure button is usable only while the file-type limit is checked.
			this._ConfigureButton.Enabled = this._EnabledCheckBox.Checked;
			this.ProcessValueChanged(FileHandlingSettingsSchema.Attributes.EnabledLimitOnTheTypesOfFiles.Tag, this._EnabledLimitInitializeValue, this._EnabledCheckBox.Checked);
		}

		private void _ConfigureButton_Click(object sender, EventArgs e)
		{
			using (TextEditorForm.TextEditorForm frm = new TextEditorForm.TextEditorForm(Resource.ListOfFileTypesFormText, Resource.InfoText, this._ExtensionsLastValue, false))
			{
				// Cancel leaves the list and the label untouched and reports nothing.
				if (frm.ShowDialog() == DialogResult.Cancel)
					return;
				string[] strings = frm.Values;
				if (strings != null)
				{
					// Extensions are stored in lower case, so "PDF" becomes "pdf".
					this._ExtensionsLastValue = strings.Select(val => val.ToLowerInvariant()).ToArray();
				}
				else
				{
					this._ExtensionsLastValue = null;
				}
			}
			this.ProcessValueChanged(FileHandlingSettingsSchema.Attributes.LimitOnTheTypesOfFiles.Tag, this._ExtensionsInitializeValue, this._ExtensionsLastValue);
			this._UpdateExtLabel();
		}

		#endregion
	}
}
