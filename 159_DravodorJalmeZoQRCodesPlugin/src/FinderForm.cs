/*
 * Lets the user pick a document by typing either a whole-number identifier or an object identifier
 * string, and returns the choice through ObjectOID with DialogResult.OK. Each text change restarts
 * a 400 ms timer, and its tick parses the text once typing pauses. A number only enables the Open
 * button, whose click resolves it through the session. A string is normalised, converted and
 * checked at once, and the form closes when it passes. Both paths share CheckDocumentOID, which
 * checks existence, read access and category.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;

namespace Dravodor.JalmeZo.QRCodes.Plugin {
	/// <summary>
	/// Объекты класса "Форма поиска по идентификатору документа".
	/// </summary>
	public class FinderForm : Form {
		private readonly IJalmeZoSession _Session;

		/// <summary>
		/// Идентификатор выбранного документа.
		/// </summary>
		public OID ObjectOID { get; set; }

		private readonly Timer _Timer;
		/// <summary>
		/// Set by each tick: the parsed number when the text is a whole number, otherwise -1 or 0
		/// as left by TryParse; _OpenButton_Click resolves this value.
		/// </summary>
		private int _DocumentIndex = -1;

		private IContainer components;
		private GroupBox groupBox1;
		private Button _ClearButton;
		private TextBox _OIDTextBox;
		private ErrorProvider errorProvider1;
		private Button _OpenButton;

		/// <summary>
		/// Инициализация нового экземпляра.
		/// </summary>
		/// <param name="session">Основной объект сессии.</param>
		public FinderForm(IJalmeZoSession session) {
			InitializeComponent();
			FontApplier.ApplyFont(this);
			errorProvider1.SetIconPadding(_OIDTextBox, -20);
			_Session = session;
			ObjectOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			// Owned by components, so Dispose releases it with the other parts.
			_Timer = new Timer(components);
			_Timer.Interval = 400;
			_Timer.Tick += _Timer_Tick;
			_ClearButton.Enabled = false;
		}

		/// <summary>
		/// Runs once per pause in typing and stops itself first, so it never repeats without a new
		/// text change. It clears the previous error and the Open state before judging the new
		/// text.
		/// </summary>
		private void _Timer_Tick(object sender, EventArgs e) {
			_Timer.Stop();
			_OpenButton.Enabled = false;
			_DocumentIndex = -1;
			errorProvider1.SetError(_OIDTextBox, null);
			string index = _OIDTextBox.Text;
			OID documentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.Unspecified;
			if (string.IsNullOrEmpty(index)) {
				errorProvider1.SetError(_OIDTextBox, null);
				return;
			}
			// A whole number such as "1234" only enables Open; the lookup and checks wait for the
			// button click.
			if (int.TryParse(index,out _DocumentIndex)) {
				_OpenButton.Enabled = true;
				return;
			}

			string oidString = string.Empty;
			// With semicolons only the last part is used, so "x;y;<id>" checks just "<id>"; text
			// without one is used whole.
			string[] tmpArray = index.Split(new char[]{';'});
			if (tmpArray != null && tmpArray.Length > 1) {
				string tmp = tmpArray[tmpArray.Length - 1];
				tmp = tmp.Trim().ToUpper();
				// Cyrillic Ф, И, С, В, У and А become Latin A to F, so text typed with those
				// letters gives the same string.
				tmp = tmp.Replace("Ф", "A");
				tmp = tmp.Replace("И", "B");
				tmp = tmp.Replace("С", "C");
				tmp = tmp.Replace("В", "D");
				tmp = tmp.Replace("У", "E");
				tmp = tmp.Replace("А", "F");
				// After trimming and the letter mapping the text must be exactly 40 characters;
				// any other length is rejected before conversion.
				if (tmp.Length != 40) {
					errorProvider1.SetError(_OIDTextBox, Resource.InvalidDocumentID);
					return;
				}
				oidString = tmp;
			} else {
				index = index.Trim().ToUpper();
				index = index.Replace("Ф", "A");
				index = index.Replace("И", "B");
				index = index.Replace("С", "C");
				index = index.Replace("В", "D");
				index = index.Replace("У", "E");
				index = index.Replace("А", "F");
				if (index.Length != 40) {
					errorProvider1.SetError(_OIDTextBox, Resource.InvalidDocumentID);
					return;
				}
				oidString = index;
			}
			try {
				documentOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromString(oidString);
			} catch {
				errorProvider1.SetError(_OIDTextBox, Resource.InvalidDocumentID);
				return;
			}
			if (documentOID.IsEmptyOrUnspecified()) {
				errorProvider1.SetError(_OIDTextBox, Resource.InvalidDocumentID);
				return;
			}

			// On failure CheckDocumentOID has already shown its own error or message box.
			if (!CheckDocumentOID(documentOID)) {
				return;
			}

			errorProvider1.SetError(_OIDTextBox, null);
			ObjectOID = documentOID;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Stopping and starting the timer pushes the tick 400 ms past the latest keystroke. Clear
		/// stays enabled only while the text has a non-whitespace character.
		/// </summary>
		private void _OIDTextBox_TextChanged(object sender, EventArgs e) {
			errorProvider1.SetError(_OIDTextBox, null);
			_OpenButton.Enabled = false;
			_Timer.Stop();
			_Timer.Start();
			_ClearButton.Enabled = true;
			if (string.IsNullOrWhiteSpace(_OIDTextBox.Text)) {
				_ClearButton.Enabled = false;
			}
		}

		private void _ClearButton_Click(object sender, EventArgs e) {
			errorProvider1.SetError(_OIDTextBox, null);
			// Setting Text raises TextChanged, which restarts the timer. The tick then finds the
			// empty text and returns without an error.
			_OIDTextBox.Text = string.Empty;
			_OpenButton.Enabled = false;
			_ClearButton.Enabled = false;
			_OIDTextBox.Focus();
		}

		private void _OpenButton_Click(object sender, EventArgs e) {
			// The button is enabled only after a tick parsed a whole number, so _DocumentIndex is
			// that number.
			OID documentOID = _Session.ObjectDataManager.GetOIDById(_DocumentIndex);
			if (!CheckDocumentOID(documentOID)) {
				return;
			}
			ObjectOID = documentOID;
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Checks run in order and stop at the first failure: existence, then read access, under a
		/// wait cursor; then the ObjectCategoryOID property must be returned and carry that tag;
		/// then the category must be or inherit from the Document or RoutePoint category.
		/// </summary>
		private bool CheckDocumentOID(OID documentOID) {
			using (new SystemWaitCursor()) {
				if (!_Session.ObjectDataManager.GetExistance(documentOID)) {
					errorProvider1.SetError(_OIDTextBox, Resource.NotFoundError);
					return false;
				}
				// Asks about a one-element array and reads the single result.
				if (!_Session.ObjectDataManager.AccessControlManager.CanIReadObjects(new[] { documentOID })[0]) {
					MessageBox.Show(Resource.AccessDeniedText, Resource.AccessDeniedTittle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
					return false;
				}
			}
			ObjectProperty[] objectCategoryOIDProperty = _Session.ObjectDataManager.GetProperties(documentOID, new[] { PropertyTags.ObjectCategoryOID });
			if (objectCategoryOIDProperty == null || objectCategoryOIDProperty.Length == 0) {
				MessageBox.Show(Resource.AccessDeniedText, Resource.AccessDeniedTittle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}
			if (!objectCategoryOIDProperty[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID)) {
				MessageBox.Show(Resource.ObjectDamagedText, Resource.OpenTitle, MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return false;
			}
			OID documentCategoryOID = objectCategoryOIDProperty[0].Value.GetoidVal();
			if (!_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(documentCategoryOID, Document.Category.OID)
				&& !_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(documentCategoryOID, RoutePoint.Category.OID)) {
				errorProvider1.SetError(_OIDTextBox, Resource.NotDocument);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Stops the timer so that no tick fires after the form has closed.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e) {
			_Timer.Stop();
			base.OnFormClosed(e);
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(FinderForm));
			this.groupBox1 = new GroupBox();
			this._OpenButton = new Button();
			this._ClearButton = new Button();
			this._OIDTextBox = new TextBox();
			this.errorProvider1 = new ErrorProvider(this.components);
			this.groupBox1.SuspendLayout();
			((ISupportInitialize)(this.errorProvider1)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Controls.Add(this._OpenButton);
			this.groupBox1.Controls.Add(this._ClearButton);
			this.groupBox1.Controls.Add(this._OIDTextBox);
			this.errorProvider1.SetError(this.groupBox1, resources.GetString("groupBox1.Error"));
			this.errorProvider1.SetIconAlignment(this.groupBox1, ((ErrorIconAlignment)(resources.GetObject("groupBox1.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this.groupBox1, ((int)(resources.GetObject("groupBox1.IconPadding"))));
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// _OpenButton
			// 
			resources.ApplyResources(this._OpenButton, "_OpenButton");
			this.errorProvider1.SetError(this._OpenButton, resources.GetString("_OpenButton.Error"));
			this.errorProvider1.SetIconAlignment(this._OpenButton, ((ErrorIconAlignment)(resources.GetObject("_OpenButton.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this._OpenButton, ((int)(resources.GetObject("_OpenButton.IconPadding"))));
			this._OpenButton.Name = "_OpenButton";
			this._OpenButton.UseVisualStyleBackColor = true;
			this._OpenButton.Click += new EventHandler(this._OpenButton_Click);
			// 
			// _ClearButton
			// 
			resources.ApplyResources(this._ClearButton, "_ClearButton");
			this.errorProvider1.SetError(this._ClearButton, resources.GetString("_ClearButton.Error"));
			this.errorProvider1.SetIconAlignment(this._ClearButton, ((ErrorIconAlignment)(resources.GetObject("_ClearButton.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this._ClearButton, ((int)(resources.GetObject("_ClearButton.IconPadding"))));
			this._ClearButton.Name = "_ClearButton";
			this._ClearButton.UseVisualStyleBackColor = true;
			this._ClearButton.Click += new EventHandler(this._ClearButton_Click);
			// 
			// _OIDTextBox
			// 
			resources.ApplyResources(this._OIDTextBox, "_OIDTextBox");
			this.errorProvider1.SetError(this._OIDTextBox, resources.GetString("_OIDTextBox.Error"));
			this.errorProvider1.SetIconAlignment(this._OIDTextBox, ((ErrorIconAlignment)(resources.GetObject("_OIDTextBox.IconAlignment"))));
			this.errorProvider1.SetIconPadding(this._OIDTextBox, ((int)(resources.GetObject("_OIDTextBox.IconPadding"))));
			this._OIDTextBox.Name = "_OIDTextBox";
			this._OIDTextBox.TextChanged += new EventHandler(this._OIDTextBox_TextChanged);
			// 
			// errorProvider1
			// 
			this.errorProvider1.ContainerControl = this;
			resources.ApplyResources(this.errorProvider1, "errorProvider1");
			// 
			// FinderForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FinderForm";
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((ISupportInitialize)(this.errorProvider1)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
