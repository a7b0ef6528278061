/*
 * Shows a dialog that adds a new channel to a shared list or edits an existing one, checking each
 * field as the user types and again when the form closes with OK. Before showing the form, the
 * caller sets Channels, index (-1 for a new channel, otherwise the position of the channel to
 * edit), Path and PFXfiles. Each TextChanged handler clears its control's error icon, checks the
 * text and sets one of the validate* flags. FormClosing reruns every handler and test-opens the
 * certificate when SSL is on. Only if all flags are true does it write the channel back, and it
 * queues a newly chosen certificate's full path in PFXfiles while the channel keeps just the file
 * name.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace Dravodor.JalmeZo.ApplicationServer.Host.Configurator.ЭкземплярыСервера
{
    public partial class EditChannel : Form
    {
        /// <summary>
        /// Collects full paths of .pfx files picked in this dialog. FormClosing appends to it when
        /// SSL is on, so it must be assigned before the dialog closes with OK.
        /// </summary>
        public List<string> PFXfiles
        {
            set;
            get;
        }
        /// <summary>
        /// Shared list that the handlers read for duplicate checks and that FormClosing adds to or
        /// updates in place. It must be set before Load runs.
        /// </summary>
        public List<Channel> Channels
        {
            set;
            get;
        }
        /// <summary>
        /// -1 means a new channel is being added; any other value selects Channels[index] to
        /// prefill and overwrite. The property defaults to 0, so the caller must set -1 explicitly
        /// for a new channel.
        /// </summary>
        public int index
        {
            set;
            get;
        }
        /// <summary>
        /// Folder that SSL_checked combines with the certificate text when an existing channel's
        /// certificate or password has changed.
        /// </summary>
        public string Path
        {
            set;
            get;
        } 
        public EditChannel()
        {
            InitializeComponent();
        }
        private void EditChannal_Load(object sender, EventArgs e)
        {
            // Only IPv4 addresses of this host are offered as binding choices.
            IPAddress[] addresses = Dns.GetHostAddresses(Dns.GetHostName());
            foreach (IPAddress address in addresses)
                if (address.AddressFamily == AddressFamily.InterNetwork)
                {
                    IPaddressСomboBox.Items.Add(address);
                }
            // Assigning each Text here raises that control's TextChanged handler, so validation
            // runs on load. The stored name and port pass their checks because each handler
            // exempts the channel's own values.
            if (index != -1)
            {
                NameTextBox.Text = Channels[index].name;
                PortTextBox.Text = Channels[index].port.ToString();
                IPaddressСomboBox.Text = Channels[index].bindTo;
                MachineNameTextBox.Text = Channels[index].machineName;
                SSLConnectCheckBox.Checked =Channels[index].protection;
                SSLPathTextBox.Text=Channels[index].SSLServerCertificatePath;
                SSLPasswordTextBox.Text = Channels[index].SSLServerCertificatePassword;
                groupBox1.Enabled = true;
                // Checked was set to false, which is already the default, so CheckedChanged does
                // not fire and the certificate controls have to be disabled here.
                if (!Channels[index].protection)
                {
                    SSLPathTextBox.Enabled = false;
                    SSLPasswordTextBox.Enabled = false;
                    CertificateLabel.Enabled = false;
                    PasswordLabel.Enabled = false;
                    _DirButton.Enabled = false;
                    SSLConnectCheckBox.Checked = false;
                    groupBox1.Enabled = false;
                }
            }
            else
            {
                // A new channel starts with SSL off and the certificate controls disabled.
                SSLPathTextBox.Enabled = false;
                SSLPasswordTextBox.Enabled = false;
                CertificateLabel.Enabled = false;
                PasswordLabel.Enabled = false;
                _DirButton.Enabled = false;
                SSLConnectCheckBox.Checked = false;
                groupBox1.Enabled = false;
            }
            // Moves the error icon for the path box 32 pixels further away from the box.
            errorProvider1.SetIconPadding(SSLPathTextBox, 32);
        }
        /// <summary>
        /// Switches the certificate controls on or off with the check box.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (SSLConnectCheckBox.Checked)
            {
                SSLPathTextBox.Enabled = true;
                SSLPasswordTextBox.Enabled = true;
                CertificateLabel.Enabled = true;
                PasswordLabel.Enabled = true;
                _DirButton.Enabled = true;
                groupBox1.Enabled = true;
            }
            else
            {
                SSLPathTextBox.Enabled = false;
                SSLPasswordTextBox.Enabled = false;
                CertificateLabel.Enabled = false;
                PasswordLabel.Enabled = false;
                _DirButton.Enabled = false;
                groupBox1.Enabled = false;
                // Clearing the text fires the path and password handlers, which flag empty fields.
                // The error icons are therefore cleared after these assignments, not before them.
                SSLPathTextBox.Text = "";
                SSLPasswordTextBox.Text = "";
                errorProvider1.SetError(SSLPathTextBox, null);
                errorProvider1.SetError(SSLPasswordTextBox, null);
            }

        }
        private void _DirButton_Click(object sender, EventArgs e)
        {
            // Assigning the chosen file to SSLPathTextBox.Text fires its TextChanged handler, so
            // the path is checked at once.
            using (OpenFileDialog open_f = new OpenFileDialog())
            {
                open_f.Filter = "file certificate (*.pfx)|*.pfx";
                if (open_f.ShowDialog(this) == DialogResult.OK)
                {
                    SSLPathTextBox.Text = open_f.FileName;
                }
            }
        }        
        private void EditChannal_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only an OK close validates and saves. Cancel or the close box leaves Channels
            // untouched.
            if (DialogResult == DialogResult.OK)
            {
                // The flags start false, so every handler is rerun to cover fields the user never
                // edited. For example, pressing OK at once on a new channel leaves the name empty,
                // validateName false, and the close is cancelled.
                NameTextBox_TextChanged(sender, e);
                PortTextBox_TextChanged(sender, e);
                IPaddressСomboBox_TextChanged(sender, e);
                MachineNameTextBox_TextChanged(sender, e);
                if (SSLConnectCheckBox.Checked)
                {
                    SSLPathTextBox_TextChanged(sender, e);
                    SSLPasswordTextBox_TextChanged(sender, e);
                    SSL_checked();
                }
                else
                {
                    // With SSL off the certificate flags are forced true so they cannot block
                    // saving.
                    validateSSL = true;
                    validateSSLPath = true;
                    validateSSLPassword = true;
                }
                if (validateName && validatePort && validateIPaddress && validateMachineName && validateSSLPath && validateSSLPassword && validateSSL)
                {
                    // New channel: the list entry keeps only the file name from GetFileName, which
                    // is an empty string when SSL is off. The field port holds the value last
                    // parsed by PortTextBox_TextChanged.
                    if (index == -1)
                    {
                        if (SSLConnectCheckBox.Checked)
                        {
                            PFXfiles.Add(SSLPathTextBox.Text);
                        }
                        Channels.Add(new Channel(NameTextBox.Text, port, IPaddressСomboBox.Text, MachineNameTextBox.Text, System.IO.Path.GetFileName(SSLPathTextBox.Text), SSLPasswordTextBox.Text, SSLConnectCheckBox.Checked));
                        Channels[Channels.Count - 1].status = true;
                    }
                    else
                    {
                        // Only a path that differs from the stored name is queued. For example, a
                        // stored "srv.pfx" left unchanged is not added, while browsing to
                        // C:\certs\new.pfx queues the full path and stores "new.pfx".
                        if (Channels[index].SSLServerCertificatePath != SSLPathTextBox.Text && SSLConnectCheckBox.Checked)
                        {
                            PFXfiles.Add(SSLPathTextBox.Text);
                        }
                        Channels[index].name = NameTextBox.Text;
                        Channels[index].port = port;
                        Channels[index].bindTo = IPaddressСomboBox.Text;
                        Channels[index].machineName = MachineNameTextBox.Text;
                        if (SSLConnectCheckBox.Checked)
                        {
                            Channels[index].SSLServerCertificatePath = System.IO.Path.GetFileName(SSLPathTextBox.Text);
                            Channels[index].SSLServerCertificatePassword = SSLPasswordTextBox.Text;
                            Channels[index].protection = true;
                        }
                        else 
                        {
                            Channels[index].SSLServerCertificatePath = "";
                            Channels[index].SSLServerCertificatePassword = "";
                            Channels[index].protection = false;
                        }
                        Channels[index].status = true;
                    }
                }
                else
                {
                    // Any false flag keeps the dialog open with its error icons showing.
                    e.Cancel = true;
                }
            }
        }       
        /// <summary>
        /// Proves that the certificate opens with the given password by importing it into a
        /// throwaway collection. Any exception becomes an error on the password box.
        /// </summary>
        private void SSL_checked()
        {          
            if (index == -1)
            {
                try
                {
                    X509Certificate2Collection collection = new X509Certificate2Collection();
                    collection.Import(SSLPathTextBox.Text, SSLPasswordTextBox.Text, X509KeyStorageFlags.PersistKeySet);
                    validateSSL = true;
                }
                catch
                {
                    errorProvider1.SetError(SSLPasswordTextBox, Resource.SSLError);
                    validateSSL = false;  
                }
            }
            else
            {
                // Editing: the import runs only if the path or password differs from the stored
                // values. Path.Combine returns the second argument when it is rooted, so a browsed
                // absolute path is used as is, while the stored bare file name is resolved under
                // Path.
                if (Channels[index].SSLServerCertificatePath != SSLPathTextBox.Text || Channels[index].SSLServerCertificatePassword != SSLPasswordTextBox.Text)
                {
                    try
                    {
                        X509Certificate2Collection collection = new X509Certificate2Collection();
                        collection.Import(System.IO.Path.Combine(Path,SSLPathTextBox.Text), SSLPasswordTextBox.Text, X509KeyStorageFlags.PersistKeySet);
                        validateSSL = true;
                    }
                    catch
                    {
                        errorProvider1.SetError(SSLPasswordTextBox, Resource.SSLError);
                        validateSSL = false;
                    }

                }
                else
                {
                    validateSSL = true; 
                }
                
            }
        }
        /// <summary>
        /// A name must be non-blank, contain no FORBIDDEN_CHARS and be unique in Channels.
        /// </summary>
        private void NameTextBox_TextChanged(object sender, EventArgs e)
        {
            errorProvider1.SetError(NameTextBox, null);
            if (String.IsNullOrWhiteSpace(NameTextBox.Text))
            {
                validateName = false;
                errorProvider1.SetError(NameTextBox, Resource.EmptyStringError);
            }
            else if (NameTextBox.Text.IndexOfAny(FORBIDDEN_CHARS.ToCharArray()) != -1)
            {
                // This local index is a character position and shadows the property only inside
                // this branch. The message shows the text from the first forbidden character
                // onward, e.g. "main#1" shows "#1".
                int index = NameTextBox.Text.IndexOfAny(FORBIDDEN_CHARS.ToCharArray());
                validateName = false;
                errorProvider1.SetError(NameTextBox, String.Format(Resource.ForbiddenChars, NameTextBox.Text.Substring(index)));
            }
            else
            {
                if (index == -1)
                {
                    if (Channels.FindAll(x => x.name == NameTextBox.Text).Count > 0)
                    {
                        validateName = false;
                        errorProvider1.SetError(NameTextBox, Resource.ChannelNameError);
                    }
                    else
                    {
                        validateName = true;
                    }
                }
                else
                {
                    // When editing, a name equal to the channel's own current name passes, even
                    // though FindAll finds that very entry.
                    if (Channels.FindAll(x => x.name == NameTextBox.Text).Count > 0 && Channels[index].name != NameTextBox.Text)
                    {
                        validateName = false;
                        errorProvider1.SetError(NameTextBox, Resource.ChannelNameError);
                    }
                    else
                    {
                        validateName = true;
                    }
                }
            }
        }
        private void PortTextBox_TextChanged(object sender, EventArgs e)
        {
            errorProvider1.SetError(PortTextBox, null);
            // TryParse writes the field port, which FormClosing later saves, and leaves it 0 on
            // failure.
            if (int.TryParse(PortTextBox.Text, out port))
            {
                if ((int.Parse(PortTextBox.Text) < MIN_PORT) || (int.Parse(PortTextBox.Text) > MAX_PORT))
                {
                    validatePort = false;
                    errorProvider1.SetError(PortTextBox, Resource.PortIsNotInRangeError);
                }
                else
                {
                    if (index == -1)
                    {
                        foreach (Channel column in Channels)
                        {
                            if (int.Parse(PortTextBox.Text) == column.port && column.bindTo==IPaddressСomboBox.Text)
                            {
                                validatePort = false;
                                errorProvider1.SetError(PortTextBox, Resource.UsedPort);
                                return;
                            }
                        }
                    }
                    else
                    {
                        if (Channels[index].port != int.Parse(PortTextBox.Text) || Channels[index].bindTo != IPaddressСomboBox.Text)
                        {
                            foreach (Channel column in Channels)
                            {
                                if (int.Parse(PortTextBox.Text) == column.port && column.bindTo == IPaddressСomboBox.Text)
                                {
                                    validatePort = false;
                                    errorProvider1.SetError(PortTextBox, Resource.UsedPort);
                                    return;
                                }
                            }
                        }
                    }
                    validatePort = true;
                }
            }
            else
            {
                validatePort = false;
                errorProvider1.SetError(PortTextBox, Resource.InvalidPortError);
            }
            
        }
        /// <summary>
        /// The address may be empty; otherwise it must parse as an IPAddress. Port uniqueness
        /// depends on the address, so a valid or empty address rechecks the port.
        /// </summary>
        private void IPaddressСomboBox_TextChanged(object sender, EventArgs e)
        {
            errorProvider1.SetError(IPaddressСomboBox, null);
            if (IPaddressСomboBox.Text != String.Empty)
            {
                IPAddress IP;
                if (!IPAddress.TryParse(IPaddressСomboBox.Text, out IP))
                {
                    validateIPaddress = false;
                    errorProvider1.SetError(IPaddressСomboBox, Resource.InvalidIPaddressError);
                }
                else
                {
                    PortTextBox_TextChanged(sender, e); 
                    validateIPaddress = true;
                }

            }
            else
            {
                PortTextBox_TextChanged(sender, e);
                validateIPaddress = true;
            }
        }
        /// <summary>
        /// The machine name is optional: empty text passes, whitespace-only text fails, and it may
        /// not contain FORBIDDEN_CHARS. There is no uniqueness check.
        /// </summary>
        private void MachineNameTextBox_TextChanged(object sender, EventArgs e)
        {
            errorProvider1.SetError(MachineNameTextBox, null);
            if (MachineNameTextBox.Text != String.Empty)
            {
                if (String.IsNullOrWhiteSpace(MachineNameTextBox.Text))
                {
                    validateMachineName = false;
                    errorProvider1.SetError(MachineNameTextBox, Resource.EmptyStringError);
                }
                else if (MachineNameTextBox.Text.IndexOfAny(FORBIDDEN_CHARS.ToCharArray()) != -1)
                {
                    int index = MachineNameTextBox.Text.IndexOfAny(FORBIDDEN_CHARS.ToCharArray());
                    validateMachineName = false;
                    errorProvider1.SetError(MachineNameTextBox, String.Format(Resource.ForbiddenChars, MachineNameTextBox.Text.Substring(index)));
                }
                else
                {
                    validateMachineName = true;
                }
            }
            else
            {
                validateMachineName = true;
            }

        }
        private void SSLPathTextBox_TextChanged(object sender, EventArgs e)
        {
            errorProvider1.SetError(SSLPathTextBox, null);
            // New channel: the path must be non-blank, name an existing file and end in exactly
            // ".pfx". The comparison is case-sensitive, so "cert.PFX" fails.
            if (index == -1)
            {
                if (!String.IsNullOrWhiteSpace(SSLPathTextBox.Text))
                {
                    if (System.IO.File.Exists(SSLPathTextBox.Text))
                    {
                        if (System.IO.Path.GetExtension(SSLPathTextBox.Text) != CERTIFICATE_FILE_TYPE)
                        {
                            errorProvider1.SetError(SSLPathTextBox, Resource.NotPFXfileError);
                            validateSSLPath = false;
                        }
                        else
                        {
                            validateSSLPath = true;
                        }
                    }
                    else
                    {
                        errorProvider1.SetError(SSLPathTextBox, Resource.ReadingFileError);
                        validateSSLPath = false;
                    }
                }
                else
                {
                    errorProvider1.SetError(SSLPathTextBox, Resource.DirError);
                    validateSSLPath = false;
                }
            }
            else
            {
                // Editing: text equal to the stored file name passes without a disk check, since
                // the stored value is only a name and not a full path.
                if (Channels[index].SSLServerCertificatePath != SSLPathTextBox.Text)
                {
                    if (!String.IsNullOrWhiteSpace(SSLPathTextBox.Text))
                    {
                        if (System.IO.File.Exists(SSLPathTextBox.Text))
                        {
                            if (System.IO.Path.GetExtension(SSLPathTextBox.Text) != CERTIFICATE_FILE_TYPE)
                            {
                                errorProvider1.SetError(SSLPathTextBox, Resource.NotPFXfileError);
                                validateSSLPath = false;
                            }
                            else
                            {
                                validateSSLPath = true;
                            }
                        }
                        else
                        {
                            errorProvider1.SetError(SSLPathTextBox, Resource.ReadingFileError);
                            validateSSLPath = false;
                        }
                    }
                    else
                    {
                        errorProvider1.SetError(SSLPathTextBox, Resource.DirError);
                        validateSSLPath = false;
                    }
                }
                else { validateSSLPath = true; }
            }
        }
        /// <summary>
        /// Checks only that the password is non-blank. SSL_checked tests whether it actually opens
        /// the certificate.
        /// </summary>
        private void SSLPasswordTextBox_TextChanged(object sender, EventArgs e)
        {
            errorProvider1.SetError(SSLPasswordTextBox, null);
            if (String.IsNullOrWhiteSpace(SSLPasswordTextBox.Text))
            {
                errorProvider1.SetError(SSLPasswordTextBox, Resource.KeyError);
                validateSSLPassword = false;
            }
            else
            {
                validateSSLPassword = true;
            }
        }
        private int port;
        /// <summary>
        /// These flags start false so that a field no handler has checked fails on OK.
        /// </summary>
        private bool validateName = false;
        private bool validatePort = false;
        private bool validateIPaddress = false;
        private bool validateMachineName = false;
        private bool validateSSLPath = false;
        private bool validateSSLPassword = false;
        private bool validateSSL = false;
        /// <summary>
        /// The port range is inclusive at both ends.
        /// </summary>
        private const int MIN_PORT=1024;
        private const int MAX_PORT=65535;
        private const string CERTIFICATE_FILE_TYPE = ".pfx";
        /// <summary>
        /// Characters barred in channel names and machine names; IndexOfAny matches any single one
        /// of them.
        /// </summary>
        private const string FORBIDDEN_CHARS = "~`!@#$%^&*()_+=|\\?><:;\"/";
    }
}
