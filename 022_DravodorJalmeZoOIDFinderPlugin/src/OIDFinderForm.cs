using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.FUIS.ErrorUI;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectBrowser;

namespace Dravodor.JalmeZo.OIDFinder.Plugin {
    /// <summary>
    /// Finds an object by its id: shows its name and lets the user open it in a window, delete it, or list
    /// all its stored properties, hidden ones included. The ids looked for are kept in Settings.OIDs.
    /// </summary>
    internal class OIDFinderForm : Form {
        private readonly IJalmeZoSession _Session;
        private readonly IBrowserForm _BrowserForm;
        private readonly IViewSite _ViewSite;
        private readonly ComboBox _OIDComboBox = new ComboBox { Dock = DockStyle.Fill };
        private readonly TextBox _NameTextBox = new TextBox { Dock = DockStyle.Fill, ReadOnly = true };
        private readonly Button _SearchButton = new Button { Image = Resource.Search, AutoSize = true };
        private readonly Button _OpenButton = new Button { Text = Resource.Open, AutoSize = true, Enabled = false };
        private readonly Button _PropertiesButton = new Button { Text = Resource.Properties, Image = Resource.Props, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true, Enabled = false };
        private readonly Button _DeleteButton = new Button { Text = Resource.Delete, Image = Resource.delete2, ImageAlign = ContentAlignment.MiddleLeft, TextImageRelation = TextImageRelation.ImageBeforeText, AutoSize = true, Enabled = false };
        private readonly ListView _PropertiesListView = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, Visible = false };
        private DS.OID _FoundOID;

        public OIDFinderForm(IJalmeZoSession session, IBrowserForm browserForm, IViewSite viewSite) {
            _Session = session;
            _BrowserForm = browserForm;
            _ViewSite = viewSite;

            Text = Resource.Caption;
            Size = new Size(560, 420);
            var top = new TableLayoutPanel { Dock = DockStyle.Top, AutoSize = true, ColumnCount = 3 };
            top.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            top.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            top.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            top.Controls.Add(new Label { Text = "OID", AutoSize = true, Anchor = AnchorStyles.Left }, 0, 0);
            top.Controls.Add(_OIDComboBox, 1, 0);
            top.Controls.Add(_SearchButton, 2, 0);
            top.Controls.Add(new Label { Text = Resource.Name, AutoSize = true, Anchor = AnchorStyles.Left }, 0, 1);
            top.Controls.Add(_NameTextBox, 1, 1);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            buttons.Controls.AddRange(new Control[] { _OpenButton, _PropertiesButton, _DeleteButton });
            _PropertiesListView.Columns.Add(Resource.Name, 220);
            _PropertiesListView.Columns.Add(string.Empty, 300);
            Controls.Add(_PropertiesListView);
            Controls.Add(buttons);
            Controls.Add(top);

            if (Settings.Default.OIDs != null)
                foreach (var oid in Settings.Default.OIDs)
                    _OIDComboBox.Items.Add(oid);

            AcceptButton = _SearchButton;
            _SearchButton.Click += (s, e) => _Find();
            _OpenButton.Click += (s, e) => _BrowserForm.FormManager.OpenForm(_Session, null, _FoundOID, null, true);
            _PropertiesButton.Click += (s, e) => _ShowProperties();
            _DeleteButton.Click += (s, e) => _Delete();
        }

        /// <summary>The id to look for.</summary>
        public DS.OID OID {
            set { _OIDComboBox.Text = DS.OIDExtensions.ToStringRepresentation(value); }
        }

        /// <summary>Looks the id up, lists all the object's properties and shows the form.</summary>
        public DialogResult ShowDialogInPropsMode() {
            if (_Find())
                _ShowProperties();
            return ShowDialog();
        }

        private bool _Find() {
            _OpenButton.Enabled = _PropertiesButton.Enabled = _DeleteButton.Enabled = false;
            _PropertiesListView.Visible = false;
            _NameTextBox.Text = string.Empty;
            var text = _OIDComboBox.Text.Trim();
            DS.OID oid;
            try {
                oid = ApplicationServer.Converters.OID.FromString(text);
            }
            catch (Exception) {
                MessageBox.Show(this, Resource.ObjectNotExistsDesc, Resource.ObjectNotExists, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (!_Session.ObjectDataManager.GetExistance(oid)) {
                MessageBox.Show(this, Resource.ObjectNotExistsDesc, Resource.ObjectNotExists, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            try {
                _NameTextBox.Text = _Session.GetObjectDisplayName(oid);
            }
            catch (Exception) {
                MessageBox.Show(this, Resource.AccessDeniedMessage, Resource.AccessDenied, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            _FoundOID = oid;
            _OpenButton.Enabled = _PropertiesButton.Enabled = _DeleteButton.Enabled = true;
            if (Settings.Default.OIDs == null)
                Settings.Default.OIDs = new System.Collections.Specialized.StringCollection();
            if (!Settings.Default.OIDs.Contains(text)) {
                Settings.Default.OIDs.Add(text);
                _OIDComboBox.Items.Add(text);
                Settings.Default.Save();
            }
            return true;
        }

        private void _ShowProperties() {
            _PropertiesListView.Items.Clear();
            var tags = _Session.ObjectDataManager.GetAllPropertiesTags(_FoundOID)[0];
            var properties = _Session.ObjectDataManager.GetProperties(_FoundOID, tags);
            ICategoryDescriptionHolder category = null;
            using (var holder = _Session.OpenObject(_FoundOID))
                category = holder.Category;
            for (int i = 0; i < properties.Length; i++) {
                var attribute = category == null ? null : category[properties[i].PropertyTag];
                var name = DS.TPropertyTagExtensions.ToStringRepresentation(properties[i].PropertyTag);
                if (attribute != null)
                    name = attribute.DisplayName + " (" + name + ")";
                _PropertiesListView.Items.Add(new ListViewItem(new[] { name, _FormatValue(properties[i].Value) }));
            }
            _PropertiesListView.Visible = true;
        }

        private static string _FormatValue(DS.PropertyValue value) {
            object result;
            try {
                result = Properties.PropertyValueHelper.ToObject(value);
            }
            catch (Exception) {
                return value.Discriminator.ToString();
            }
            if (result is byte[])
                return Resource.ByteArray;
            if (result is DS.OID[])
                return Resource.MvOID;
            if (result is DS.OID)
                return DS.OIDExtensions.ToStringRepresentation((DS.OID)result);
            return result == null ? string.Empty : result.ToString();
        }

        private void _Delete() {
            bool deleted;
            string error = string.Empty;
            try {
                deleted = _Session.ObjectDataManager.DeleteObjects(_FoundOID)[0];
            }
            catch (Exception exc) {
                deleted = false;
                error = exc.Message;
            }
            if (!deleted) {
                ExceptionForm.ShowException(string.Format(Resource.Unabletodelete, error), error, Resource.Caption);
                return;
            }
            _OpenButton.Enabled = _PropertiesButton.Enabled = _DeleteButton.Enabled = false;
            _PropertiesListView.Visible = false;
        }
    }
}
