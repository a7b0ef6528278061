/*
 * Edits two groups of settings on the object in ObjectHolder: a size limit typed as a whole
 * number, and an on/off flag with a list of file extensions. ActivateRoutine loads each attribute
 * into a baseline field and the controls, then attaches handlers. Each handler reports its edit
 * against the baseline through ProcessValueChanged or ProcessValueDeleted. SaveCompleted makes the
 * latest edits the new baseline, and Shutdown detaches the handlers.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Text;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.TextEditorForm;
using LimitedSizeAttachedFile_ = Dravodor.JalmeZo.ExternalModules.BusinessLogic.LimitedSizeAttachedFile.Schema.LimitedSizeAttachedFile;
using Dravodor.JalmeZo.ApplicationServer.Messaging;
using System.Linq;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.LimitedSizeAttachedFile
{
	/// <summary>
	/// Control, which is used for editing  <see cref='LimitedSizeAttachedFileForm'>LimitedSizeAttachedFile</see>.
	/// </summary>
	[ToolboxItem(false)]
	[Browsable(false)]
	public partial class LimitedSizeAttachedFileForm : BasePropertiesControl
	{
		public static string UniqueName = typeof(LimitedSizeAttachedFileForm).FullName;

		/// <summary>
		/// Baseline size as loaded or last saved; _LastValue holds the latest accepted edit, which
		/// the text box falls back to when input is rejected.
		/// </summary>
		private long _InitializeValue;
		private long _LastValue;
		
		private bool _EnabledLimitInitializeValue;
		/// <summary>
		/// Baseline and current extension lists; either can be null, and after loading both refer
		/// to the same array until the dialog replaces the current one.
		/// </summary>
		private string[] _ExtensionsInitializeValue;
		private string[] _ExtensionsLastValue;


		/// <summary>
		/// Initializes a new instance of the <c>LimitedSizeAttachedFileForm</c> class.
		/// </summary>
		public LimitedSizeAttachedFileForm() : base()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Activates control.
		/// </summary>
		protected override void ActivateRoutine()
		{
			base.ActivateRoutine();

			// A missing attribute counts as 0.
			if (ObjectHolder[LimitedSizeAttachedFile_.Attributes.LimitedSizeAttachedFile.Tag].Exists)
			{
				_InitializeValue = ObjectHolder[LimitedSizeAttachedFile_.Attributes.LimitedSizeAttachedFile.Tag].LongValue;
			}
			else
			{
				_InitializeValue = 0;
			}

			_TextBox.Text = SizeConverter.ConvertKilobytesToMegabytes(_InitializeValue).ToString("0");
			_LastValue = _InitializeValue;

			if (ObjectHolder[LimitedSizeAttachedFile_.Attributes.EnabledLimitOnTheTypesOfFiles.Tag].Exists)
			{
				_EnabledLimitInitializeValue = ObjectHolder[LimitedSizeAttachedFile_.Attributes.EnabledLimitOnTheTypesOfFiles.Tag].BoolValue;

				// The configure button is enabled only while the limit is on; if the attribute is
				// absent, neither control nor flag field is touched here.
				_EnabledCheckBox.Checked = _ConfigureButton.Enabled = _EnabledLimitInitializeValue;
			}
			if (ObjectHolder[LimitedSizeAttachedFile_.Attributes.LimitOnTheTypesOfFiles.Tag].Exists)
			{
				_ExtensionsLastValue = _ExtensionsInitializeValue = ObjectHolder[LimitedSizeAttachedFile_.Attributes.LimitOnTheTypesOfFiles.Tag].StringValues;

				// Joins the extensions with ", " (exe and bat give "exe, bat") into the resource
				// format; a null or empty list leaves the label unchanged.
				if (_ExtensionsInitializeValue != null && _ExtensionsInitializeValue.Length > 0)
				{
					StringBuilder tempStr = new StringBuilder();

					for (int i = 0; i < _ExtensionsInitializeValue.Length; i++)
					{
						if (tempStr.Length > 0)
						{
							tempStr.Append(", ");
						}
						tempStr.Append(_ExtensionsInitializeValue[i]);
					}

					_ExtensionsLabel.Text = string.Format(Resource.ExtensionsText, tempStr.ToString());						
				}
			}

			// Handlers are attached only after the controls are filled, so the assignments above
			// report no changes.
			_AdviceEvents();
		}

		/// <summary>
		/// Shuts down control.
		/// </summary>
		public override void Shutdown()
		{
			_UnadviceEvents();

			base.Shutdown();
		}


		#region Events

		private void _AdviceEvents()
		{
			_TextBox.TextChanged += new EventHandler(_TextBox_TextChanged);
			_EnabledCheckBox.CheckedChanged += new EventHandler(_EnabledCheckBox_CheckedChanged);
			_ConfigureButton.Click += new EventHandler(_ConfigureButton_Click);
		}

		private void _UnadviceEvents()
		{
			_TextBox.TextChanged -= new EventHandler(_TextBox_TextChanged);
			_EnabledCheckBox.CheckedChanged -= new EventHandler(_EnabledCheckBox_CheckedChanged);
			_ConfigureButton.Click -= new EventHandler(_ConfigureButton_Click);
		}


		/// <summary>
		/// Handles TextChanged event.
		/// </summary>
		private void _TextBox_TextChanged(object sender, EventArgs e)
		{
			// Writing the trimmed text raises TextChanged again, so this call returns and the
			// nested call handles the trimmed value.
			if (_TextBox.Text != _TextBox.Text.Trim())
			{
				_TextBox.Text = _TextBox.Text.Trim();
				return;
			}

			int value = 0;

			// Non-numeric text, or a number outside int range, fails TryParse and the last
			// accepted value is restored, which re-enters this handler; empty text skips parsing
			// and leaves value at 0.
			if (!string.IsNullOrEmpty(_TextBox.Text) && !int.TryParse(_TextBox.Text, out value))
			{
				_TextBox.Text = SizeConverter.ConvertKilobytesToMegabytes(_LastValue).ToString("0");
				return;
			}
			else if (value < 0)
			{
				// A negative number such as -5 parses but is reverted the same way.
				_TextBox.Text = SizeConverter.ConvertKilobytesToMegabytes(_LastValue).ToString("0");
				return;
			}

			_LastValue = SizeConverter.ConvertKilobytesToBytes(value);

			// A stored value of 0 removes the attribute instead of recording a change.
			if (_LastValue == 0)
			{
				ProcessValueDeleted(LimitedSizeAttachedFile_.Attributes.LimitedSizeAttachedFile.Tag);
			}
			else
			{
				ProcessValueChanged<long>(LimitedSizeAttachedFile_.Attributes.LimitedSizeAttachedFile.Tag, _InitializeValue, _LastValue);
			}			
		}

		public override void SaveCompleted()
		{
			base.SaveCompleted();

			// Later edits are compared with what was saved rather than with what was first loaded.
			_InitializeValue = _LastValue;
			_ExtensionsInitializeValue = _ExtensionsLastValue;

			_EnabledLimitInitializeValue = _EnabledCheckBox.Checked;

			_UpdateExtLabel();
		}

		private string _ComposeTextForLabel(string[] values)
		{
			if (values != null && values.Length > 0)
			{
				StringBuilder tempStr = new StringBuilder();

				for (int i = 0; i < values.Length; i++)
				{
					if (tempStr.Length > 0)
					{
						tempStr.Append(", ");
					}
					tempStr.Append(values[i]);
				}

				return tempStr.ToString();
			}
			else
			{
				return string.Empty;
			}

		}

		private void _UpdateExtLabel()
		{
			string tempStr = _ComposeTextForLabel(_ExtensionsLastValue);

			// Unlike loading, an empty list clears the label.
			if (!string.IsNullOrEmpty(tempStr))
				_ExtensionsLabel.Text = string.Format(Resource.ExtensionsText, tempStr);

			else
				_ExtensionsLabel.Text = string.Empty;
		}

		private void _EnabledCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			_ConfigureButton.Enabled = _EnabledCheckBox.Checked;

			ProcessValueChanged<bool>(LimitedSizeAttachedFile_.Attributes.EnabledLimitOnTheTypesOfFiles.Tag, _EnabledLimitInitializeValue, _EnabledCheckBox.Checked);
		}

		private void _ConfigureButton_Click(object sender, EventArgs e)
		{
			using (TextEditorForm.TextEditorForm form = new TextEditorForm.TextEditorForm(Resource.ListOfFileTypesFormText, Resource.InfoText, _ExtensionsLastValue, false))
			{
				// Cancelling keeps the current list and reports nothing.
				if (form.ShowDialog() == DialogResult.Cancel)
				{
					return;
				}

				string[] items = form.Values;

				// A null result clears the list; otherwise each entry is lower-cased with the
				// invariant culture, so "EXE" becomes "exe".
				if (items == null)
				{
					_ExtensionsLastValue = null;
				}
				else
				{
					_ExtensionsLastValue = items.Select(val => val.ToLowerInvariant()).ToArray();
				}
			}

			ProcessValueChanged<string>(LimitedSizeAttachedFile_.Attributes.LimitOnTheTypesOfFiles.Tag, _ExtensionsInitializeValue, _ExtensionsLastValue);

			_UpdateExtLabel();
		}


		#endregion

	}
}
