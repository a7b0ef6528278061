/*
 * Runs a modal dialog that connects to another server through the embedded connection control and,
 * on success, hands the caller a new server entry. The Connect handler refuses the connection in
 * two cases: when it logs in as the same user as the current session, or when its display name and
 * login match an entry in the array passed to the constructor. Otherwise it stores the connection
 * string and reads the two entry-point folder OIDs of the connected user. The caller should read
 * ServerURL, PublicFolderOID and PrivateFolderOID only after ShowDialog returns OK, because only
 * that path fills them together.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using Dravodor.JalmeZo.ApplicationServer.Connection.UI;
using Dravodor.JalmeZo.ApplicationServer.UserSettings.ArchiveServers;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.ArchiveServers.Plugin.GlobalSettings
{
	public class AddNewConnectionForm : Form
	{
        /// <summary>
        /// Session of the user who opened the dialog; its user OID is compared with the connected
        /// user's to block adding oneself.
        /// </summary>
        private ISession _CurrentSession;
        /// <summary>
        /// Existing entries used only for the duplicate check; may be null or empty, and then the
        /// check is skipped.
        /// </summary>
        private ArchiveServer[] _ArchiveServers;
        private string _ServerURL;
        private string _PublicFolderOID;
        private string _PrivateFolderOID;
        private System.Windows.Forms.Button _CancelButton;
        private System.Windows.Forms.Button _ConnectButton;
        private System.ComponentModel.IContainer components = null;

        public AddNewConnectionForm
                    (ISession currentSession,
                    ArchiveServer[] archiveServers)
        {
            InitializeComponent();
            FontApplier.ApplyFont(this);

            _ArchiveServers = archiveServers;
            _CurrentSession = currentSession;
        }

        public string ServerURL
        {
            get { return _ServerURL; }
        }

        /// <summary>
        /// Filled by the Connect handler only when the returned value's discriminator is not 10;
        /// otherwise it keeps its prior value, null unless the setter was used.
        /// </summary>
        public string PublicFolderOID
        {
            get { return _PublicFolderOID; }
            set { _PublicFolderOID = value; }
        }

        public string PrivateFolderOID
        {
            get { return _PrivateFolderOID; }
            set { _PrivateFolderOID = value; }
        }

        public global::Dravodor.JalmeZo.ApplicationServer.Connection.UI.Control _ConnectControl;

        #region Dispose
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Windows Form Designer generated code
        
        #region InitializeComponent
        /// <summary>
        /// The connect button is the AcceptButton, so Enter runs the Connect handler. The cancel
        /// button is the CancelButton and has DialogResult.Cancel, so Escape or a click closes the
        /// dialog with Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddNewConnectionForm));
            this._ConnectControl = new global::Dravodor.JalmeZo.ApplicationServer.Connection.UI.Control();
            this._CancelButton = new System.Windows.Forms.Button();
            this._ConnectButton = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // _ConnectControl
            // 
            this._ConnectControl.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this._ConnectControl, "_ConnectControl");
            this._ConnectControl.Name = "_ConnectControl";
            // 
            // _CancelButton
            // 
            this._CancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this._CancelButton, "_CancelButton");
            this._CancelButton.Name = "_CancelButton";
            this._CancelButton.UseVisualStyleBackColor = true;
            // 
            // _ConnectButton
            // 
            resources.ApplyResources(this._ConnectButton, "_ConnectButton");
            this._ConnectButton.Name = "_ConnectButton";
            this._ConnectButton.UseVisualStyleBackColor = true;
            this._ConnectButton.Click += new System.EventHandler(this._ConnectButton_Click);
            // 
            // AddNewConnectionForm
            // 
            this.AcceptButton = this._ConnectButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this._CancelButton;
            this.Controls.Add(this._ConnectButton);
            this.Controls.Add(this._CancelButton);
            this.Controls.Add(this._ConnectControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddNewConnectionForm";
            this.ResumeLayout(false);
        }
        #endregion

        #endregion

        #region Connect button event handler
        private void _ConnectButton_Click(object sender, System.EventArgs e)
        {
            // The using block disposes the cursor object on every exit: the two early returns,
            // success and the catch.
            using (new SystemWaitCursor())
            {
                try
                {
                    // A result that is not an ISession throws InvalidCastException here and goes
                    // to the catch below.
                    ISession clientSession = (ISession)_ConnectControl.Connect();

                    // Connecting as the current user is reported with its own message and keeps
                    // the dialog open; other exceptions in the try block end in the catch below.
                    if (_CurrentSession.AccessControlManager.CurrentUserOID.IsEquals(clientSession.AccessControlManager.CurrentUserOID))
                    {
                        System.Windows.Forms.MessageBox.Show(Resources.YouCanNotAddYourself, Resources.ConnectToServerCaptionText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        return;
                    }

                    string serverURL = _ConnectControl.ConnectionString;
                    StringDictionary nsc = ConnectionString.Parse(serverURL);

                    string sdn = nsc["ServerDisplayName"];
                    string login = nsc["Login"];

                    // Two connections count as duplicates only if both ServerDisplayName and Login
                    // compare equal with String.CompareTo, which is culture-sensitive and
                    // case-sensitive. For example, a new Main/admin matches an existing Main/admin
                    // but not Main/Admin.
                    if (_ArchiveServers != null &&
                        _ArchiveServers.Length > 0)
                    {
                        for (int i = 0; i < _ArchiveServers.Length; i++)
                        {
                            StringDictionary sc = ConnectionString.Parse(_ArchiveServers[i].ServerURL);

                            string s1 = sc["ServerDisplayName"];
                            string s2 = sc["Login"];

                            if (s1.CompareTo(sdn) == 0 &&
                                s2.CompareTo(login) == 0)
                            {
                                System.Windows.Forms.MessageBox.Show(
                                    string.Format(Resources.ServerRegistered, s1),
                                    Resources.ConnectToServerCaptionText,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                                return;
                            }
                        }
                    }

                    // Assigned only after both rejection checks pass, so a rejected attempt leaves
                    // ServerURL unchanged.
                    _ServerURL = serverURL;
                    
                    // Properties are requested for a single OID, so [0] is that user's row. Within
                    // it, index 0 and index 1 follow the order of the requested tags: public entry
                    // point, then private entry point.
                    ObjectProperty[] response = clientSession.ObjectDataManager.GetProperties(new OID[] { clientSession.AccessControlManager.CurrentUserOID },
                                                                                              new TPropertyTag[] { PropertyTags.UserEntryPoint, PropertyTags.UserPrivateEntryPoint })[0];

                    if (response[0].Value.Discriminator != 10)
                    {
                        _PublicFolderOID = response[0].Value.GetoidVal().ToStringRepresentation();
                    }
                    if (response[1].Value.Discriminator != 10)
                    {
                        _PrivateFolderOID = response[1].Value.GetoidVal().ToStringRepresentation();
                    }

                    // Reached only when the connection, both checks and the property read all
                    // succeed.
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show(Resources.ServerUnavailable, Resources.ConnectToServerCaptionText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
        #endregion
    }
}
