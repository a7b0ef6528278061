/*
 * Collects a data file path, the path of its detached p7s signature and the signer in a dialog,
 * and exposes them through read-only properties. Browsing for a data file also looks for a
 * signature next to it and fills in the second box. Every edit to either path, to the author
 * editor or to the signer radio buttons runs _UpdateOKButtonState. That method marks the first
 * invalid field with the shared ErrorProvider and enables OK only when the inputs pass. The author
 * editor is bound to an employee dictionary attribute found through the session's category manager
 * and starts on the session's acting user.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using static Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.HumanResources;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
	public class ImportDigitallySignedFileForm : Form
	{
		/// <summary>
		/// Shared by both path boxes; _UpdateOKButtonState clears a box's error just before it
		/// checks that box again.
		/// </summary>
		private ErrorProvider _ErrorProvider = new ErrorProvider();
		/// <summary>
		/// Written without a dot because Path.ChangeExtension adds one; validation only checks that
		/// the lowercased extension contains this text.
		/// </summary>
		private const string _P7S_EXT = "p7s";

		private IContainer components;
		private Label _FilePathLabel;
		private TextBox _FilePathTextBox;
		private Button _OpenFilePathButton;
		private Button _OpenP7sButton;
		private TextBox _P7sPathTextBox;
		private Label label1;
		private Label _AuthorLabel;
		private ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl _Author;
		private Button _CancelButton;
		private Button _OkButton;
		private RadioButton _UserThisSystemRadioButton;
		private RadioButton _ThirdPartySignerRadioButton;

		/// <summary>
		/// Supplies the category manager used to find the author attribute, and the acting user's
		/// OID used as the default author.
		/// </summary>
		private JalmeZo.ObjectModel.Data.IJalmeZoSession _JalmeZoSession;

		public ImportDigitallySignedFileForm( JalmeZo.ObjectModel.Data.IJalmeZoSession jalmeZoSession)
		{
			InitializeComponent();
			FontApplier.ApplyFont(this);
			_JalmeZoSession = jalmeZoSession;

			// Handlers are wired only after InitializeComponent has created the controls; the
			// radio buttons are wired inside InitializeComponent instead.
			_FilePathTextBox.TextChanged += new EventHandler( _FilePathTextBox_TextChanged );

			_P7sPathTextBox.TextChanged += new EventHandler( _P7sPathTextBox_TextChanged );

			_Author.OnValueChanged += new EventHandler( _Author_OnValueChanged );

			_OpenFilePathButton.Click += new EventHandler( _OpenFilePathButton_Click );
			_OpenP7sButton.Click += new EventHandler( _OpenP7sButton_Click );

			IAttributeDescriptionHolder employeeDictionaryAttribute = CategoryEmployeeDictionary
				[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.EmployeeDictionary.Attributes.Employees.Tag];

			_Author.Attribute = employeeDictionaryAttribute;
			_Author.UseObjectModelForm = true;
			_Author.DictionaryOID = UserDictionary.OID;
			// The explicit call below sets the starting OK state even if assigning Value raises no
			// OnValueChanged.
			_Author.Value = _JalmeZoSession.ActAsUserOID;

			_UpdateOKButtonState();
		}

		private ICategoryDescriptionHolder _CategoryEmployeeDictionary;
		/// <summary>
		/// Looked up once by full category name and cached; if the lookup returns nothing or more
		/// than one match, null is returned and nothing is cached, so the next read searches again.
		/// </summary>
		private ICategoryDescriptionHolder CategoryEmployeeDictionary
		{
			get
			{
				if (_CategoryEmployeeDictionary == null)
				{
					ICategoryDescriptionHolder[] categoryHolders = _JalmeZoSession.CategoriesManager.FindCategories(
						new string[] {"JalmeZo.Business logic.Employee dictionary"} );

					if (categoryHolders == null || categoryHolders.Length != 1)
					{
						return null;
					}

					_CategoryEmployeeDictionary = categoryHolders[0];
				}
				return _CategoryEmployeeDictionary;
			}
		}
		
		/// <summary>
		/// Only sets the signature box; canceling leaves it unchanged, and a new path is
		/// revalidated through the TextChanged handler.
		/// </summary>
		private void _OpenP7sButton_Click( object sender, EventArgs e )
		{
			using( OpenFileDialog openFileDialog = new OpenFileDialog() )
			{
				openFileDialog.Multiselect = false;
				openFileDialog.Filter = Resource.P7sFilter;
				openFileDialog.FilterIndex = 1;
				
				if( DialogResult.Cancel == openFileDialog.ShowDialog( this ) )
				{
					return;
				}

				string selectedFileName = openFileDialog.FileName;
				_P7sPathTextBox.Text = selectedFileName;
			}
		}

		/// <summary>
		/// Picks the data file and guesses its signature: first the same name with its extension
		/// replaced (report.pdf gives report.p7s), then the full name with .p7s appended
		/// (report.pdf.p7s). Canceling changes nothing.
		/// </summary>
		private void _OpenFilePathButton_Click( object sender, EventArgs e )
		{
			using( OpenFileDialog openFileDialog = new OpenFileDialog() )
			{
				openFileDialog.Multiselect = false;

				if( DialogResult.Cancel == openFileDialog.ShowDialog( this ) )
				{
					return;
				}

				string selectedFileName = openFileDialog.FileName;
				// IF user has selected again the same file
				if( String.Compare( _FilePathTextBox.Text, selectedFileName ) == 0 )
				{
					// IF no p7s file has been chosen yet
					if( String.IsNullOrEmpty( _P7sPathTextBox.Text ) )
					{
						// Re-selecting the same file only fills an empty signature box and tries
						// only the replaced-extension name, so a signature picked by hand is kept.
						string p7sFilePath = Path.ChangeExtension( selectedFileName, _P7S_EXT );
						if( File.Exists( p7sFilePath ) )
						{
							_P7sPathTextBox.Text = p7sFilePath;
						}
					}
					
					return;
				}
				
				// Cleared before the new path is set, so a signature matched to the previous file
				// does not stay paired with the new one when no match is found.
				_P7sPathTextBox.Text = String.Empty;
				
				_FilePathTextBox.Text = selectedFileName;

				string pasibleP7sFilePath = Path.ChangeExtension( selectedFileName, _P7S_EXT );
				if( File.Exists( pasibleP7sFilePath ) )
				{
					_P7sPathTextBox.Text = pasibleP7sFilePath;
				}
				else
				{
					pasibleP7sFilePath = selectedFileName + ".p7s";
					if( File.Exists( pasibleP7sFilePath ) )
					{
						_P7sPathTextBox.Text = pasibleP7sFilePath;
					}
				}
			}
		}

		public string P7sFilePath
		{
			get
			{
				return _P7sPathTextBox.Text;
			}
		}
		
		private void _P7sPathTextBox_TextChanged(object sender, EventArgs e)
		{
			_UpdateOKButtonState();
		}
		
		/// <summary>
		/// Checks run in order: the data file exists and is not itself a signature, then the
		/// signature file exists and has a p7s extension. The first failure sets its error and
		/// returns with OK still disabled. The data path is checked only when filled, so OK depends
		/// on a non-empty, valid signature path and, for an in-system signer, a chosen author.
		/// </summary>
		private void _UpdateOKButtonState()
		{
			_OkButton.Enabled = false;

			string filePath = _FilePathTextBox.Text;

			_ErrorProvider.SetError( _FilePathTextBox, String.Empty );
			if (!String.IsNullOrEmpty(filePath))
			{
				if( !File.Exists( filePath ) )
				{
					// Negative padding draws the error icon over the text box's edge instead of
					// beside it.
					_ErrorProvider.SetIconPadding( _FilePathTextBox, -20 );
					_ErrorProvider.SetError( _FilePathTextBox, Resource.FileNotFoundErrorText );
					return;
				}

				// The test lowercases the extension and checks whether it contains p7s, so both
				// report.P7S and x.p7s are rejected as data files.
				if( Path.GetExtension( filePath ).ToLower().Contains( _P7S_EXT ) )
				{
					_ErrorProvider.SetIconPadding( _FilePathTextBox, -20 );
					_ErrorProvider.SetError( _FilePathTextBox, Resource.SelectOriginalFileErrorText );
					return;
				}
			}

			_ErrorProvider.SetError( _P7sPathTextBox, String.Empty );
			if( !String.IsNullOrEmpty( _P7sPathTextBox.Text ) )
			{
				if( !File.Exists( _P7sPathTextBox.Text ) )
				{
					_ErrorProvider.SetIconPadding( _P7sPathTextBox, -20 );
					_ErrorProvider.SetError( _P7sPathTextBox, Resource.FileNotFoundErrorText );
					return;
				}

				if( !( Path.GetExtension( _P7sPathTextBox.Text ).ToLower().Contains( _P7S_EXT ) ) )
				{
					_ErrorProvider.SetIconPadding( _P7sPathTextBox, -20 );
					_ErrorProvider.SetError( _P7sPathTextBox, Resource.Notp7sFileErrorText );
					return;
				}
			}
			
			// A third-party signer needs no author, matching the author editor being disabled for
			// that choice.
			if( String.IsNullOrEmpty( _P7sPathTextBox.Text ) || 
				( _UserThisSystemRadioButton.Checked && _Author.Value == null ) )
			{
				return;
			}

			_OkButton.Enabled = true;
		}

		public DS.OID AuthorOID
		{
			get
			{
				return ( DS.OID ) _Author.Value;
			}
		}

		private void _Author_OnValueChanged( object sender, EventArgs e )
		{
			_UpdateOKButtonState();
		}

		public string FilePath
		{
			get
			{
				return _FilePathTextBox.Text;
			}
		}

		private void _FilePathTextBox_TextChanged(object sender, EventArgs e)
		{
			_UpdateOKButtonState();
		}

		public bool IsUserThisSystem
		{
			get
			{
				return _UserThisSystemRadioButton.Checked;
			}
		}

		private void _UserThisSystemRadioButton_CheckedChanged( object sender, EventArgs e )
		{
			_UpdateSignerControlsState();
		}

		public bool IsThirdPartySigner
		{
			get
			{
				return _ThirdPartySignerRadioButton.Checked;
			}
		}

		private void _ThirdPartySignerRadioButton_CheckedChanged( object sender, EventArgs e )
		{
			_UpdateSignerControlsState();
		}

		/// <summary>
		/// Switching signers fires CheckedChanged on both radio buttons, so this runs twice with
		/// the same result. The OK state is rechecked because the author requirement depends on
		/// which button is checked.
		/// </summary>
		private void _UpdateSignerControlsState()
		{
			if( _UserThisSystemRadioButton.Checked )
			{
				_Author.Enabled = true;
			}

			if( _ThirdPartySignerRadioButton.Checked )
			{
				_Author.Enabled = false;
			}

			_UpdateOKButtonState();
		}

		private void _ThirdPartySignerTextBox_TextChanged( object sender, EventArgs e )
		{
			_UpdateOKButtonState();
		}

		private void ImportDigitallySignedFileForm_FormClosing( object sender, FormClosingEventArgs e )
		{
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportDigitallySignedFileForm));
			this._FilePathLabel = new System.Windows.Forms.Label();
			this._FilePathTextBox = new System.Windows.Forms.TextBox();
			this._OpenFilePathButton = new System.Windows.Forms.Button();
			this._OpenP7sButton = new System.Windows.Forms.Button();
			this._P7sPathTextBox = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._AuthorLabel = new System.Windows.Forms.Label();
			this._CancelButton = new System.Windows.Forms.Button();
			this._OkButton = new System.Windows.Forms.Button();
			this._UserThisSystemRadioButton = new System.Windows.Forms.RadioButton();
			this._ThirdPartySignerRadioButton = new System.Windows.Forms.RadioButton();
			this._Author = new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectPropertyValueEditControl.ObjectReferenceValueEditorControl();
			this.SuspendLayout();
			// 
			// _FilePathLabel
			// 
			resources.ApplyResources(this._FilePathLabel, "_FilePathLabel");
			this._FilePathLabel.Name = "_FilePathLabel";
			// 
			// _FilePathTextBox
			// 
			resources.ApplyResources(this._FilePathTextBox, "_FilePathTextBox");
			this._FilePathTextBox.Name = "_FilePathTextBox";
			// 
			// _OpenFilePathButton
			// 
			resources.ApplyResources(this._OpenFilePathButton, "_OpenFilePathButton");
			this._OpenFilePathButton.Name = "_OpenFilePathButton";
			this._OpenFilePathButton.UseVisualStyleBackColor = true;
			// 
			// _OpenP7sButton
			// 
			resources.ApplyResources(this._OpenP7sButton, "_OpenP7sButton");
			this._OpenP7sButton.Name = "_OpenP7sButton";
			this._OpenP7sButton.UseVisualStyleBackColor = true;
			// 
			// _P7sPathTextBox
			// 
			resources.ApplyResources(this._P7sPathTextBox, "_P7sPathTextBox");
			this._P7sPathTextBox.Name = "_P7sPathTextBox";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// _AuthorLabel
			// 
			resources.ApplyResources(this._AuthorLabel, "_AuthorLabel");
			this._AuthorLabel.Name = "_AuthorLabel";
			// 
			// _CancelButton
			// 
			resources.ApplyResources(this._CancelButton, "_CancelButton");
			this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this._CancelButton.Name = "_CancelButton";
			this._CancelButton.UseVisualStyleBackColor = true;
			// 
			// _OkButton
			// 
			resources.ApplyResources(this._OkButton, "_OkButton");
			this._OkButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this._OkButton.Name = "_OkButton";
			this._OkButton.UseVisualStyleBackColor = true;
			// 
			// _UserThisSystemRadioButton
			// 
			resources.ApplyResources(this._UserThisSystemRadioButton, "_UserThisSystemRadioButton");
			this._UserThisSystemRadioButton.Checked = true;
			this._UserThisSystemRadioButton.Name = "_UserThisSystemRadioButton";
			this._UserThisSystemRadioButton.TabStop = true;
			this._UserThisSystemRadioButton.UseVisualStyleBackColor = true;
			this._UserThisSystemRadioButton.CheckedChanged += new System.EventHandler(this._UserThisSystemRadioButton_CheckedChanged);
			// 
			// _ThirdPartySignerRadioButton
			// 
			resources.ApplyResources(this._ThirdPartySignerRadioButton, "_ThirdPartySignerRadioButton");
			this._ThirdPartySignerRadioButton.Name = "_ThirdPartySignerRadioButton";
			this._ThirdPartySignerRadioButton.UseVisualStyleBackColor = true;
			this._ThirdPartySignerRadioButton.CheckedChanged += new System.EventHandler(this._ThirdPartySignerRadioButton_CheckedChanged);
			// 
			// _Author
			// 
			resources.ApplyResources(this._Author, "_Author");
			this._Author.Autocomplete = false;
			this._Author.DisableAutoselect = false;
			this._Author.DisplayAttributeTag = null;
			this._Author.FormManager = null;
			this._Author.Name = "_Author";
			this._Author.ReadOnly = false;
			this._Author.RecursiveDictionaryQuery = false;
			this._Author.SelectButtonOnly = false;
			this._Author.SelectIfContentMatched = false;
			// 
			// ImportDigitallySignedFileForm
			// 
			this.AcceptButton = this._OkButton;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this._CancelButton;
			this.Controls.Add(this._ThirdPartySignerRadioButton);
			this.Controls.Add(this._UserThisSystemRadioButton);
			this.Controls.Add(this._OkButton);
			this.Controls.Add(this._CancelButton);
			this.Controls.Add(this._Author);
			this.Controls.Add(this._AuthorLabel);
			this.Controls.Add(this._OpenP7sButton);
			this.Controls.Add(this._P7sPathTextBox);
			this.Controls.Add(this.label1);
			this.Controls.Add(this._OpenFilePathButton);
			this.Controls.Add(this._FilePathTextBox);
			this.Controls.Add(this._FilePathLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ImportDigitallySignedFileForm";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImportDigitallySignedFileForm_FormClosing);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
