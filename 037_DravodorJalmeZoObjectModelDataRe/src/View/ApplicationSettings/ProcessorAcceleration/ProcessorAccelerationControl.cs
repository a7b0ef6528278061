/*
 * A settings page control that loads user and local settings into check boxes, a file-size
 * threshold picker, a text-size list and a logging option, marks itself dirty when the user edits
 * them, and writes them back in SaveChanges. Initialize must run first: it stores the session that
 * SaveChanges and the logging code read, fills the lists, and attaches the threshold handlers only
 * after their values are loaded. The logging group is shown, and its state saved, only for a user
 * outside the administrators group who acts as themselves; its flag lives as a property on that
 * user object and its files in a folder under the temp path. A diagnostics link walks the client
 * folder and, when one is found through the registry, a server folder, records each file's MD5
 * hash and write time into XML files, and opens the folder holding them. A small info class
 * describes the page to the settings host and creates new instances.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.GlobalSettings;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Windows.Forms;
using Dravodor.JalmeZo.ThreadManagement;
using Dravodor.JalmeZo.ApplicationServer.Converters;

using DS;

using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using static Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects;

using System.IO;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.TemplateLibrary.IO;



using Dravodor.JalmeZo.ApplicationServer;
using System.Security.Cryptography;
using System.Diagnostics;
using Dravodor.FUIS;
using OID = DS.OID;


#endregion Using


namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration
{
    /// <summary>
    /// State flows from the session and _Settings into the controls in Initialize, and back out of
    /// the controls in SaveChanges.
    /// </summary>
    public class ProcessorAccelerationControl : BaseGlobalSettingsControl, System.Configuration.IPersistComponentSettings
    {
        /// <summary>
        /// Tag of the per-user object property that holds the logging flag as a boolean; Initialize
        /// reads it, SaveChanges creates it when logging is turned on and deletes it when logging
        /// is turned off.
        /// </summary>
        public static TPropertyTag _EnabledLoggingTag = PropertyTag.FromString("0xBD00000B");

        #region fields

        /// <summary>
        /// Logging state as last read from the user property or last saved. The open-folder button
        /// is enabled only while this and the check box are both true, because _LogPath is filled
        /// only when logging was on at load or at save.
        /// </summary>
        private bool _InitialEnabledLogging = false;

        private System.ComponentModel.IContainer components = null;

        private GroupBox _MultiprocessingGroupBox;

        private PictureBox _MultiprocessingPictureBox;

        private Label _MultiprocessingInformationLabel;

        private CheckBox _MultiprocessingCheckBox;
        
        /// <summary>
        /// Local settings store for multiprocessing, category disk cache and text size; its values
        /// are assigned only in SaveChanges, followed by one Save call.
        /// </summary>
        private readonly Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings _Settings = 
                                new Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Settings();
        
        private GroupBox _SettingsDocumentCardGroupBox;
        
        private CheckBox _EnablePreviewFileCheckBox;
        
        private CheckBox _EnableCategoriesDiskCache;
        
        private GroupBox _TextSizeElementsGroupBox;
        
        private ComboBox _TextSizeComboBox;

        private Label _TextSizeInfoLabel;
                
        private Label _NoteLabel;

        private ComboBox _SizeComboBox;
        
        private NumericUpDown _ValueNumericUpDown;

        private CheckBox _RequestPermissionCheckBox;
        
        private GroupBox _LoggingGroupBox;

        /// <summary>
        /// Log folder path. It stays empty until _GetLogPathAndCreateIfNeed runs and is cleared
        /// again when logging is turned off; the open button is enabled only on the paths that set
        /// it.
        /// </summary>
        private string _LogPath = string.Empty;
        
        private Button _OpenPathButton;
        
        private ToolTip _ToolTip;

        private CheckBox _EnabledLoggingCheckBox;
        private Label label1;
        private GroupBox _DiagnosticsGroupBox;
        private LinkLabel _DiagnosticsLinkLabel;

        #endregion

        #region Interfaces and classes

        /// <summary>
        /// List entry for _TextSizeComboBox that pairs the displayed text with the size value to
        /// save; a TextSize of 0 marks the default entry.
        /// </summary>
        private class InterfaceElementsSize
        {
            #region Constructors

            public InterfaceElementsSize(string text, int textSize)
            {
                this.TextName = text;
                this.TextSize = textSize;
            }

            #endregion

            #region Properties
            
            public string TextName
            {
                get;
                set;
            }

            public int TextSize
            {
                get;
                set;
            }
            #endregion Properties

            #region method override

            /// <summary>
            /// The combo box shows each item through ToString, so the list displays TextName.
            /// </summary>
            public override string ToString()
            {
                return this.TextName;
            }

            #endregion method override
        }

        #endregion Interfaces and classes

        #region Methods and Delegates Area

        public ProcessorAccelerationControl()
        {
            this.InitializeComponent();
            // Applied after InitializeComponent, when the child controls already exist.
            FontApplier.ApplyFont(this);
        }

        /// <summary>
        /// Edit handlers like this one only set Dirty and raise the dirty notification; values are
        /// read from the controls in SaveChanges.
        /// </summary>
        private void _MultiprocessingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.Dirty = true;
            this._FireDirtyChanged();
        }

        #region System.Configuration.IPersistComponentSettings Members

        public void LoadComponentSettings()
        {
          
        }

        public void ResetComponentSettings()
        {
        }

        public void SaveComponentSettings()
        {
        }

        #endregion

        public override void Initialize(IJalmeZoSession jalmeZoSession)
        {
            // Stored before base.Initialize runs; SaveChanges and the logging code use this
            // session later, so SaveChanges must not be called on an instance that was never
            // initialized.
            this._JalmeZoSession = jalmeZoSession;
            
            base.Initialize(jalmeZoSession);

            // Adds KB, MB and GB at indices 0 to 2 so the conversion below can select a unit by
            // index.
            this._InitializeSizeComboBox();

            this._MultiprocessingCheckBox.Checked = MonitoredThreadPoolLocalized.Enabled;
            this._EnablePreviewFileCheckBox.Checked = this._JalmeZoSession.UserSettingsManager.Settings.EnablePreviewFile;
            this._EnableCategoriesDiskCache.Checked = this._Settings.EnableCategoryDiskCache;

            this._RequestPermissionCheckBox.Checked = this._JalmeZoSession.UserSettingsManager.Settings.
                                                       RequestPermissionToPreviewFile;
            
            // Called directly because the permission handler is not attached yet; it enables the
            // unit list and number box only when the permission box is checked.
            this._SetControlState();

            if (this._RequestPermissionCheckBox.Checked)
            {
                // MinimumFileSize is in bytes. It is divided by 1024 until it fits the number
                // box's 1 to 1024 range, and the number of divisions picks the unit. Example:
                // 5,242,880 bytes gives 5120 KB, which is over 1024, so it becomes 5 with index 1
                // (MB). Division truncates, so 1,500,000 bytes shows as 1 MB and is saved back as
                // 1,048,576.
                long bytes = (this._JalmeZoSession.UserSettingsManager.Settings.MinimumFileSize / 1024);

                if (bytes <= 1024)
                {
                    this._ValueNumericUpDown.Value = bytes;
                    this._SizeComboBox.SelectedIndex = 0; 
                }
                else
                {
                    bytes = bytes / 1024;
                    if (bytes <= 1024)
                    {
                        this._ValueNumericUpDown.Value = bytes;
                        this._SizeComboBox.SelectedIndex = 1;
                    }
                    else
                    {
                        // A value above 1024 GB leaves the number box and unit at 1 and KB, as set
                        // by the designer and _InitializeSizeComboBox.
                        bytes = bytes / 1024;
                        if (bytes <= 1024)
                        {
                            this._ValueNumericUpDown.Value = bytes;
                            this._SizeComboBox.SelectedIndex = 2;
                        }
                    }
                }
            }

            // Attached only after the values above are set, so loading does not raise Dirty
            // through these three handlers.
            this._RequestPermissionCheckBox.CheckedChanged += new EventHandler(this._RequestPermissionCheckBox_CheckedChanged);
            this._ValueNumericUpDown.ValueChanged += new EventHandler(this._ValueNumericUpDown_ValueChanged);
            this._SizeComboBox.SelectedValueChanged += new EventHandler(this._SizeComboBox_SelectedValueChanged);

            // Index 0 is the default entry with size 0, followed by sizes 9 through 12 at indices
            // 1 to 4. A stored size outside 0 and 9–12 selects nothing, and SaveChanges then keeps
            // the stored size.
            int textSize = this._Settings.InterfaceElementsTextSize;

            InterfaceElementsSize defaultTextContainer = new InterfaceElementsSize(Resources.DefaultText, 0);
            this._TextSizeComboBox.Items.Add(defaultTextContainer);
            if (textSize == 0)
            {
                this._TextSizeComboBox.SelectedIndex = 0;
            }

            for (int size = 9; size < 13; size++)
            {
                InterfaceElementsSize intervalContainer = new InterfaceElementsSize(size.ToString(), size);
                int index = this._TextSizeComboBox.Items.Add(intervalContainer);

                if (textSize == size)
                {
                    this._TextSizeComboBox.SelectedIndex = index;
                }
            }

            this._DiagnosticsLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(_DiagnosticsLinkLabel_LinkClicked);

            // The logging group is hidden for members of the administrators group and whenever the
            // acting user works as another user; SaveChanges checks the same condition before
            // touching logging state.
            if (this._JalmeZoSession.AccessControlManager.UserManagment.IsUserInGroup(this._JalmeZoSession.ActingUserOID, AdministratorsGroupOID)
                                || !this._JalmeZoSession.ActingUserOID.IsEquals(this._JalmeZoSession.ActAsUserOID))
            {
                this._LoggingGroupBox.Visible = false;
            }
            else
            {
                this._LoggingGroupBox.Visible = true;
                // Logging defaults to off; only a stored property with the matching tag turns it
                // on.
                this._OpenPathButton.Enabled = false;
                this._EnabledLoggingCheckBox.Checked = false;
                ObjectProperty[] properties = this._JalmeZoSession.ObjectDataManager.GetProperties(this._JalmeZoSession.ActingUserOID,
                                                                                                   _EnabledLoggingTag);
                // The first returned property must carry the requested tag before its boolean
                // value is used. When logging was on, the log folder is created now so the open
                // button has a path to open.
                if (properties != null && properties[0].PropertyTag.IsEquals(_EnabledLoggingTag))
                {
                    this._InitialEnabledLogging = properties[0].Value.GetbVal();
                    this._OpenPathButton.Enabled = this._InitialEnabledLogging;
                    this._EnabledLoggingCheckBox.Checked = this._InitialEnabledLogging;
                    this._GetLogPathAndCreateIfNeed();
                }

                // Attached after the initial state is set, so loading does not mark the page
                // dirty.
                this._EnabledLoggingCheckBox.CheckedChanged += new System.EventHandler(this._EnabledLoggingCheckBox_CheckedChanged);
                this._OpenPathButton.Click += new System.EventHandler(this._OpenPathButton_Click);
            }
        }

        /// <summary>
        /// Three parallel arrays indexed together: entry i gives the registry key, the value name
        /// holding the install folder, and the output file name pattern for a server found there.
        /// The order is the search order, and each native path is followed by its Wow6432Node
        /// counterpart, where 32-bit programs keep their keys on 64-bit Windows.
        /// </summary>
        private static readonly string[] _SERVER_REG_FOLDERS = new string[] 
                { @"HKEY_LOCAL_MACHINE\SOFTWARE\DRAVODOR\JalmeZo Application Server",  
                  @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\DRAVODOR\JalmeZo Application Server",
                  @"HKEY_LOCAL_MACHINE\SOFTWARE\DRAVODOR\RalteVan\Path",
                  @"HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\DRAVODOR\RalteVan\Path"};

        private static readonly string[] _SERVER_REG_KEYS = new string[] 
                { "InstallPath",  
                  "InstallPath", 
                  "RalteVan Application Server", 
                  "RalteVan Application Server" };

        /// <summary>
        /// Each pattern formats the current DateTime as day, month and year inside the file name.
        /// </summary>
        private static readonly string[] _SERVER_FILE_NAME_PATTERNS = new string[] 
                { "JalmeZo_ServerInfo_{0:dd_MM_yyyy}.xml",  
                  "JalmeZo_ServerInfo_{0:dd_MM_yyyy}.xml", 
                  "RalteVan_ServerInfo_{0:dd_MM_yyyy}.xml", 
                  "RalteVan_ServerInfo_{0:dd_MM_yyyy}.xml" };

        /// <summary>
        /// Writes one XML file for the client folder and at most one for a server into a new temp
        /// folder, lists the written file names in a message box, and opens the folder in the shell
        /// once the box is closed.
        /// </summary>
        private void _DiagnosticsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            StringBuilder sbResult = new StringBuilder();

            string diagFolderPath = TempFolder.CreateTempFolder("Dravodor-On-Line", "DIAGNOSTICS");

            // The wait cursor covers the hashing and writing, which read every file under the
            // scanned folders, and ends before the message box appears.
            using (new SystemWaitCursor())
            {

                // The client listing starts at the application base folder with an empty relative
                // prefix, so every recorded name is relative to that folder.
                string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
                List<AppFile> clientAppFiles = new List<AppFile>();

                this._GetFilesInfo(baseDirectory, string.Empty, clientAppFiles);

                Files clientFiles = new Files();
                clientFiles.AppFiles = clientAppFiles.ToArray();

                string clientFileName = string.Format("clientInfo_{0:dd_MM_yyyy}.xml", DateTime.Now);

                clientFiles.Serialize(Path.Combine(diagFolderPath, clientFileName));

                sbResult.AppendFormat("{0}{1}", Resources.DiagnosticResultText, System.Environment.NewLine);
                sbResult.AppendFormat("{0}{1}", clientFileName, System.Environment.NewLine);

                // Stops at the first registry entry that names an existing folder; if none does,
                // only the client file is written and listed.
                for (int i = 0; i < ProcessorAccelerationControl._SERVER_REG_FOLDERS.Length; i++)
                {
                    string regFolder = ProcessorAccelerationControl._SERVER_REG_FOLDERS[i];
                    string regValueKey = ProcessorAccelerationControl._SERVER_REG_KEYS[i];
                    string fileNamePattern = ProcessorAccelerationControl._SERVER_FILE_NAME_PATTERNS[i];

                    if (_TryGetDiagnosticsForServer(diagFolderPath, regFolder, regValueKey, fileNamePattern, sbResult))
                    {
                        break;
                    }
                }
            }

            MessageBox.Show(sbResult.ToString(),
                            Resources.ApplicationFilesDiagnosticsCaption, 
                            MessageBoxButtons.OK, 
                            MessageBoxIcon.Asterisk);
            
            System.Diagnostics.Process.Start(diagFolderPath);
        }

        /// <summary>
        /// Returns false without writing anything when the registry value is missing, is not a
        /// string, is empty, or names a folder that does not exist.
        /// </summary>
        private bool _TryGetDiagnosticsForServer(string directoryPath, 
                                                 string regFolder,
                                                 string regValueKey,
                                                 string fileNamePattern,
                                                 StringBuilder sbResult)
        {
            string serverPath = Microsoft.Win32.Registry.GetValue(regFolder, regValueKey, null) as string;
            if (!string.IsNullOrEmpty(serverPath) && Directory.Exists(serverPath))
            {
                List<AppFile> serverAppFiles = new List<AppFile>();

                // Skips a folder named Instances directly under the server folder; the recursive
                // calls pass no ignore names, so deeper folders with that name are still listed.
                this._GetFilesInfo(serverPath, string.Empty, serverAppFiles, "Instances");

                Files serverFiles = new Files();
                serverFiles.AppFiles = serverAppFiles.ToArray();

                string serverFileName = string.Format(fileNamePattern, DateTime.Now);
                
                serverFiles.Serialize(Path.Combine(directoryPath, serverFileName));

                sbResult.AppendFormat("{0}{1}", serverFileName, System.Environment.NewLine);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends one AppFile per file, depth first: the files of this folder, then each subfolder
        /// recursively, with Name built as the relative path from the starting folder. Example:
        /// x.dll under sub\a is recorded as sub\a\x.dll. The ignore list applies only to this
        /// call's direct subfolders.
        /// </summary>
        private void _GetFilesInfo(string folderPath, string directoryName, List<AppFile> files, params string[] ignoreFolderNames)
        {
            string[] clientDirectoryFiles = Directory.GetFiles(folderPath);
            if (clientDirectoryFiles != null && clientDirectoryFiles.Length > 0)
            {
                for (int i = 0; i < clientDirectoryFiles.Length; i++)
                {
                    string hash = string.Empty;
                    
                    // FileShare.ReadWrite lets the file be opened even while another process holds
                    // it open for writing.
                    using (FileStream fs = new FileStream(clientDirectoryFiles[i], 
                                                          FileMode.Open,
                                                          FileAccess.Read,
                                                          FileShare.ReadWrite))
                    {
                        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                        
                        // MD5 of the whole stream, 16 bytes, written below as 32 lowercase hex
                        // digits.
                        byte[] retVal = md5.ComputeHash(fs);
                        
                        fs.Close();

                        StringBuilder sb = new StringBuilder();
                        for (int j = 0; j < retVal.Length; j++)
                        {
                            sb.Append(retVal[j].ToString("x2"));
                        }

                        hash = sb.ToString();
                    }

                    AppFile appFile = new AppFile();
                    appFile.HashCode = hash;
                    // The write time is stored as text in the current culture's date format.
                    appFile.LastWriteTime = File.GetLastWriteTime(clientDirectoryFiles[i]).ToString();
                    
                    if (!string.IsNullOrEmpty(directoryName))
                    {
                        appFile.Name = Path.Combine(directoryName, Path.GetFileName(clientDirectoryFiles[i]));
                    }
                    else
                    {
                        appFile.Name = Path.GetFileName(clientDirectoryFiles[i]);
                    }

                    files.Add(appFile);
                }
            }

            string[] clientDirectoryFolders = Directory.GetDirectories(folderPath);
            if (clientDirectoryFolders != null && clientDirectoryFolders.Length > 0)
            {
                for (int i = 0; i < clientDirectoryFolders.Length; i++)
                {
                    string name = string.Empty;

                    // Trimming a trailing separator first makes GetFileName return the folder's
                    // own name instead of an empty string.
                    string folderName = Path.GetFileName(Path.GetFullPath(clientDirectoryFolders[i]).TrimEnd(Path.DirectorySeparatorChar));
                    if (ignoreFolderNames == null 
                        || ignoreFolderNames.Length == 0
                        || !ignoreFolderNames.Contains(folderName))
                    {
                        if (!string.IsNullOrEmpty(directoryName))
                        {
                            name = Path.Combine(directoryName, folderName);
                        }
                        else
                        {
                            name = folderName;
                        }

                        this._GetFilesInfo(clientDirectoryFolders[i], name, files);
                    }
                }
            }
        }

        /// <summary>
        /// Opens _LogPath in the shell; the button is enabled only after that path has been set.
        /// </summary>
        private void _OpenPathButton_Click(object sender, EventArgs e)
        {
            Process.Start(this._LogPath);
        }

        /// <summary>
        /// Any change marks the page dirty, but for a newly checked box the open button stays
        /// disabled until SaveChanges creates the folder and sets _LogPath.
        /// </summary>
        private void _EnabledLoggingCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.Dirty = true;
            this._FireDirtyChanged();
            this._OpenPathButton.Enabled = false;
            if (this._InitialEnabledLogging && this._EnabledLoggingCheckBox.Checked)
            {
                this._OpenPathButton.Enabled = true;
            }
        }

        /// <summary>
        /// Both threshold controls follow the permission check box together.
        /// </summary>
        private void _SetControlState()
        {
            this._SizeComboBox.Enabled =
                this._ValueNumericUpDown.Enabled = this._RequestPermissionCheckBox.Checked;
        }

        private void _SizeComboBox_SelectedValueChanged(object sender, EventArgs e)
        {
            this.Dirty = true;
            this._FireDirtyChanged();
        }

        private void _ValueNumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            this.Dirty = true;
            this._FireDirtyChanged();
        }

        /// <summary>
        /// Updates the enabled state first, so the threshold controls follow the box before the
        /// dirty notification goes out.
        /// </summary>
        private void _RequestPermissionCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this._SetControlState();
            this.Dirty = true;
            this._FireDirtyChanged();
        }

        /// <summary>
        /// This unit order must match the index cases in Initialize and SaveChanges: 0 for KB, 1
        /// for MB, 2 for GB.
        /// </summary>
        private void _InitializeSizeComboBox()
        {
            this._SizeComboBox.Items.Add(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Resources.KbText);
            this._SizeComboBox.Items.Add(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Resources.MbText);
            this._SizeComboBox.Items.Add(Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Resources.GbText);

            this._SizeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Setting the controls raises the change handlers attached so far, so the page becomes
        /// dirty and the threshold controls are disabled; nothing is stored until SaveChanges.
        /// </summary>
        public override void ResetToDefault()
        {
            base.ResetToDefault();

            this._MultiprocessingCheckBox.Checked = false;
            this._EnablePreviewFileCheckBox.Checked = false;
            this._EnableCategoriesDiskCache.Checked = false;
            this._RequestPermissionCheckBox.Checked = false;
            this._EnabledLoggingCheckBox.Checked = false;
            this._TextSizeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Writes in a fixed order: the multiprocessing flag to MonitoredThreadPoolLocalized and
        /// _Settings, one _Settings.Save, the session user settings followed by one SaveSettings,
        /// then logging, and base.SaveChanges last.
        /// </summary>
        public override void SaveChanges()
        {
            MonitoredThreadPoolLocalized.Enabled = this._MultiprocessingCheckBox.Checked;
            this._Settings.MultiprocessingEnable = this._MultiprocessingCheckBox.Checked;
            this._Settings.EnableCategoryDiskCache = this._EnableCategoriesDiskCache.Checked;

            // SelectedItem is null when no text size matched at load, and the stored size is then
            // left unchanged.
            InterfaceElementsSize textSizeElements = this._TextSizeComboBox.SelectedItem as InterfaceElementsSize;
            if (textSizeElements != null)
            {
                this._Settings.InterfaceElementsTextSize = textSizeElements.TextSize;
            }
            
            this._Settings.Save();

            this._JalmeZoSession.UserSettingsManager.Settings.EnablePreviewFile = this._EnablePreviewFileCheckBox.Checked;

            this._JalmeZoSession.UserSettingsManager.Settings.
                        RequestPermissionToPreviewFile = this._RequestPermissionCheckBox.Checked;
            
            // The threshold is rewritten only when the permission box is checked; otherwise the
            // stored size stays. Example: 5 with MB gives 5 × 1024 × 1024 = 5,242,880 bytes. The
            // GB case multiplies as long, since up to 1024 GB exceeds the int range, while 1024 MB
            // = 1,073,741,824 still fits.
            if (this._RequestPermissionCheckBox.Checked)
            {
                switch (this._SizeComboBox.SelectedIndex)
                {
                    case 0:
                        this._JalmeZoSession.UserSettingsManager.Settings.MinimumFileSize =  
                                             (int)this._ValueNumericUpDown.Value * 1024;
                        break;
                    case 1:
                        this._JalmeZoSession.UserSettingsManager.Settings.MinimumFileSize =
                          (int)this._ValueNumericUpDown.Value * 1024 * 1024;
                        break;
                    case 2:
                        this._JalmeZoSession.UserSettingsManager.Settings.MinimumFileSize =
                         (long)this._ValueNumericUpDown.Value * 1024 * 1024 * 1024;
                        break;
                    default:
                        break;
                }
            }
            this._JalmeZoSession.UserSettingsManager.SaveSettings();

            // Logging is saved only for a user outside AdministratorsGroupOID acting as themselves,
            // which matches the condition that shows the logging group.
            if (this._JalmeZoSession.ActingUserOID.IsEquals(this._JalmeZoSession.ActAsUserOID)
                && !this._JalmeZoSession.AccessControlManager.UserManagment.IsUserInGroup(this._JalmeZoSession.ActingUserOID, AdministratorsGroupOID))
            {
                if (this._EnabledLoggingCheckBox.Checked)
                {
                    // Only the change from off to on writes anything: the folder is created, the
                    // property is stored on the user, and the open button is enabled.
                    if (!this._InitialEnabledLogging)
                    {
                        this._InitialEnabledLogging = true;
                        this._GetLogPathAndCreateIfNeed();
                        this._JalmeZoSession.ObjectDataManager.SetProperties(this._JalmeZoSession.ActAsUserOID,
                                                                     ObjectPropertyBuilder.Create(this._InitialEnabledLogging,
                                                                     _EnabledLoggingTag));
                        this._OpenPathButton.Enabled = true;
                    }
                }
                else
                {
                    // Runs on every save while the box is unchecked: the property is deleted, the
                    // path cleared, and the log folder removed with its contents; any failure of
                    // the delete, such as a missing folder, is ignored.
                    this._InitialEnabledLogging = false;
                    this._LogPath = string.Empty;
                    this._JalmeZoSession.ObjectDataManager.DeleteProperties(new OID[] { this._JalmeZoSession.ActAsUserOID },
                                                        new TPropertyTag[][] { new TPropertyTag[] { _EnabledLoggingTag } });

                    try
                    {
                        Directory.Delete(Path.Combine(Path.Combine(Path.GetTempPath(), @"Dravodor-On-Line\JalmeZo_Client\Log")),
                                                      true);
                    }
                    catch { }
                }
            }

            base.SaveChanges();
        }

        /// <summary>
        /// This sets _LogPath to %TEMP%\Dravodor-On-Line\JalmeZo_Client\Log and creates each level
        /// that does not exist yet.
        /// </summary>
        private void _GetLogPathAndCreateIfNeed()
        {
            string generalPath = Path.Combine(Path.GetTempPath(), "Dravodor-On-Line");
            if (!Directory.Exists(generalPath))
            {
                Directory.CreateDirectory(generalPath);
            }

            string jalmezoClient = Path.Combine(generalPath, "JalmeZo_Client");
            if (!Directory.Exists(jalmezoClient))
            {
                Directory.CreateDirectory(jalmezoClient);
            }

            string logPath = Path.Combine(jalmezoClient, "Log");
            if (!Directory.Exists(logPath))
            {
                Directory.CreateDirectory(logPath);
            }

            this._LogPath = logPath;
        }

        /// <summary>
        /// The host receives this same instance as its control.
        /// </summary>
        public override Control SettingsControl
        {
            get { return this; }
        }

        #region Properties

        public bool SaveSettings
        {
            get;
            set;
        }
        
        /// <summary>
        /// Reads and writes _Settings.SettingsKey directly, with no copy kept here.
        /// </summary>
        public string SettingsKey
        {
            get
            {
                return this._Settings.SettingsKey;
            }
            set
            {
                this._Settings.SettingsKey = value;
            }
        }

        private void _EnablePreviewFileCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            this.Dirty = true;
            this._FireDirtyChanged();
        }

        private void _CheckBoxEnableMyAdvertising_CheckedChanged(object sender, EventArgs e)
        {
            this.Dirty = true;
            this._FireDirtyChanged();
        }

        private void _CheckBoxDisableAdvertisingForALL_CheckedChanged(object sender, EventArgs e)
        {
            this.Dirty = true;
            this._FireDirtyChanged();
        }

        private void _EnableCategoriesDiskCache_CheckedChanged(object sender, EventArgs e)
        {
            this.Dirty = true;
            this._FireDirtyChanged();
        }

        private void _TextSizeComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Dirty = true;
            this._FireDirtyChanged();
        }
        
        #endregion

        #endregion Methods and Delegates Area

        #region Dispose

        /// <summary>
        /// Disposes the designer container, which owns the tool tip; base.Dispose then handles the
        /// control and its children.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The number box is limited to 1 through 1024 and starts at 1, matching
        /// the 1024 cut-offs in Initialize, and both combo boxes are DropDownList so only listed
        /// items can be chosen. The threshold, logging, open-button and diagnostics handlers are
        /// attached in Initialize instead of here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProcessorAccelerationControl));
            this._MultiprocessingGroupBox = new System.Windows.Forms.GroupBox();
            this._MultiprocessingCheckBox = new System.Windows.Forms.CheckBox();
            this._MultiprocessingPictureBox = new System.Windows.Forms.PictureBox();
            this._MultiprocessingInformationLabel = new System.Windows.Forms.Label();
            this._SettingsDocumentCardGroupBox = new System.Windows.Forms.GroupBox();
            this._SizeComboBox = new System.Windows.Forms.ComboBox();
            this._ValueNumericUpDown = new System.Windows.Forms.NumericUpDown();
            this._RequestPermissionCheckBox = new System.Windows.Forms.CheckBox();
            this._EnableCategoriesDiskCache = new System.Windows.Forms.CheckBox();
            this._EnablePreviewFileCheckBox = new System.Windows.Forms.CheckBox();
            this._TextSizeElementsGroupBox = new System.Windows.Forms.GroupBox();
            this._NoteLabel = new System.Windows.Forms.Label();
            this._TextSizeComboBox = new System.Windows.Forms.ComboBox();
            this._TextSizeInfoLabel = new System.Windows.Forms.Label();
            this._LoggingGroupBox = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this._OpenPathButton = new System.Windows.Forms.Button();
            this._EnabledLoggingCheckBox = new System.Windows.Forms.CheckBox();
            this._ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this._DiagnosticsGroupBox = new System.Windows.Forms.GroupBox();
            this._DiagnosticsLinkLabel = new System.Windows.Forms.LinkLabel();
            this._MultiprocessingGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MultiprocessingPictureBox)).BeginInit();
            this._SettingsDocumentCardGroupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ValueNumericUpDown)).BeginInit();
            this._TextSizeElementsGroupBox.SuspendLayout();
            this._LoggingGroupBox.SuspendLayout();
            this._DiagnosticsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // _MultiprocessingGroupBox
            // 
            resources.ApplyResources(this._MultiprocessingGroupBox, "_MultiprocessingGroupBox");
            this._MultiprocessingGroupBox.Controls.Add(this._MultiprocessingCheckBox);
            this._MultiprocessingGroupBox.Controls.Add(this._MultiprocessingPictureBox);
            this._MultiprocessingGroupBox.Controls.Add(this._MultiprocessingInformationLabel);
            this._MultiprocessingGroupBox.Name = "_MultiprocessingGroupBox";
            this._MultiprocessingGroupBox.TabStop = false;
            // 
            // _MultiprocessingCheckBox
            // 
            resources.ApplyResources(this._MultiprocessingCheckBox, "_MultiprocessingCheckBox");
            this._MultiprocessingCheckBox.Name = "_MultiprocessingCheckBox";
            this._MultiprocessingCheckBox.UseVisualStyleBackColor = true;
            this._MultiprocessingCheckBox.CheckedChanged += new System.EventHandler(this._MultiprocessingCheckBox_CheckedChanged);
            // 
            // _MultiprocessingPictureBox
            // 
            resources.ApplyResources(this._MultiprocessingPictureBox, "_MultiprocessingPictureBox");
            this._MultiprocessingPictureBox.Name = "_MultiprocessingPictureBox";
            this._MultiprocessingPictureBox.TabStop = false;
            // 
            // _MultiprocessingInformationLabel
            // 
            resources.ApplyResources(this._MultiprocessingInformationLabel, "_MultiprocessingInformationLabel");
            this._MultiprocessingInformationLabel.Name = "_MultiprocessingInformationLabel";
            // 
            // _SettingsDocumentCardGroupBox
            // 
            resources.ApplyResources(this._SettingsDocumentCardGroupBox, "_SettingsDocumentCardGroupBox");
            this._SettingsDocumentCardGroupBox.Controls.Add(this._SizeComboBox);
            this._SettingsDocumentCardGroupBox.Controls.Add(this._ValueNumericUpDown);
            this._SettingsDocumentCardGroupBox.Controls.Add(this._RequestPermissionCheckBox);
            this._SettingsDocumentCardGroupBox.Controls.Add(this._EnableCategoriesDiskCache);
            this._SettingsDocumentCardGroupBox.Controls.Add(this._EnablePreviewFileCheckBox);
            this._SettingsDocumentCardGroupBox.Name = "_SettingsDocumentCardGroupBox";
            this._SettingsDocumentCardGroupBox.TabStop = false;
            // 
            // _SizeComboBox
            // 
            resources.ApplyResources(this._SizeComboBox, "_SizeComboBox");
            this._SizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._SizeComboBox.FormattingEnabled = true;
            this._SizeComboBox.Name = "_SizeComboBox";
            // 
            // _ValueNumericUpDown
            // 
            resources.ApplyResources(this._ValueNumericUpDown, "_ValueNumericUpDown");
            this._ValueNumericUpDown.Maximum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this._ValueNumericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this._ValueNumericUpDown.Name = "_ValueNumericUpDown";
            this._ValueNumericUpDown.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // _RequestPermissionCheckBox
            // 
            resources.ApplyResources(this._RequestPermissionCheckBox, "_RequestPermissionCheckBox");
            this._RequestPermissionCheckBox.Name = "_RequestPermissionCheckBox";
            this._RequestPermissionCheckBox.UseVisualStyleBackColor = true;
            // 
            // _EnableCategoriesDiskCache
            // 
            resources.ApplyResources(this._EnableCategoriesDiskCache, "_EnableCategoriesDiskCache");
            this._EnableCategoriesDiskCache.Name = "_EnableCategoriesDiskCache";
            this._EnableCategoriesDiskCache.UseVisualStyleBackColor = true;
            this._EnableCategoriesDiskCache.CheckedChanged += new System.EventHandler(this._EnableCategoriesDiskCache_CheckedChanged);
            // 
            // _EnablePreviewFileCheckBox
            // 
            resources.ApplyResources(this._EnablePreviewFileCheckBox, "_EnablePreviewFileCheckBox");
            this._EnablePreviewFileCheckBox.Name = "_EnablePreviewFileCheckBox";
            this._EnablePreviewFileCheckBox.UseVisualStyleBackColor = true;
            this._EnablePreviewFileCheckBox.CheckedChanged += new System.EventHandler(this._EnablePreviewFileCheckBox_CheckedChanged);
            // 
            // _TextSizeElementsGroupBox
            // 
            resources.ApplyResources(this._TextSizeElementsGroupBox, "_TextSizeElementsGroupBox");
            this._TextSizeElementsGroupBox.Controls.Add(this._NoteLabel);
            this._TextSizeElementsGroupBox.Controls.Add(this._TextSizeComboBox);
            this._TextSizeElementsGroupBox.Controls.Add(this._TextSizeInfoLabel);
            this._TextSizeElementsGroupBox.Name = "_TextSizeElementsGroupBox";
            this._TextSizeElementsGroupBox.TabStop = false;
            // 
            // _NoteLabel
            // 
            resources.ApplyResources(this._NoteLabel, "_NoteLabel");
            this._NoteLabel.Name = "_NoteLabel";
            // 
            // _TextSizeComboBox
            // 
            resources.ApplyResources(this._TextSizeComboBox, "_TextSizeComboBox");
            this._TextSizeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this._TextSizeComboBox.FormattingEnabled = true;
            this._TextSizeComboBox.Name = "_TextSizeComboBox";
            this._TextSizeComboBox.SelectedIndexChanged += new System.EventHandler(this._TextSizeComboBox_SelectedIndexChanged);
            // 
            // _TextSizeInfoLabel
            // 
            resources.ApplyResources(this._TextSizeInfoLabel, "_TextSizeInfoLabel");
            this._TextSizeInfoLabel.Name = "_TextSizeInfoLabel";
            // 
            // _LoggingGroupBox
            // 
            resources.ApplyResources(this._LoggingGroupBox, "_LoggingGroupBox");
            this._LoggingGroupBox.Controls.Add(this.label1);
            this._LoggingGroupBox.Controls.Add(this._OpenPathButton);
            this._LoggingGroupBox.Controls.Add(this._EnabledLoggingCheckBox);
            this._LoggingGroupBox.Name = "_LoggingGroupBox";
            this._LoggingGroupBox.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // _OpenPathButton
            // 
            resources.ApplyResources(this._OpenPathButton, "_OpenPathButton");
            this._OpenPathButton.Name = "_OpenPathButton";
            this._ToolTip.SetToolTip(this._OpenPathButton, resources.GetString("_OpenPathButton.ToolTip"));
            this._OpenPathButton.UseVisualStyleBackColor = true;
            // 
            // _EnabledLoggingCheckBox
            // 
            resources.ApplyResources(this._EnabledLoggingCheckBox, "_EnabledLoggingCheckBox");
            this._EnabledLoggingCheckBox.Name = "_EnabledLoggingCheckBox";
            this._EnabledLoggingCheckBox.UseVisualStyleBackColor = true;
            // 
            // _DiagnosticsGroupBox
            // 
            resources.ApplyResources(this._DiagnosticsGroupBox, "_DiagnosticsGroupBox");
            this._DiagnosticsGroupBox.Controls.Add(this._DiagnosticsLinkLabel);
            this._DiagnosticsGroupBox.Name = "_DiagnosticsGroupBox";
            this._DiagnosticsGroupBox.TabStop = false;
            // 
            // _DiagnosticsLinkLabel
            // 
            resources.ApplyResources(this._DiagnosticsLinkLabel, "_DiagnosticsLinkLabel");
            this._DiagnosticsLinkLabel.Name = "_DiagnosticsLinkLabel";
            this._DiagnosticsLinkLabel.TabStop = true;
            // 
            // ProcessorAccelerationControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._DiagnosticsGroupBox);
            this.Controls.Add(this._LoggingGroupBox);
            this.Controls.Add(this._TextSizeElementsGroupBox);
            this.Controls.Add(this._SettingsDocumentCardGroupBox);
            this.Controls.Add(this._MultiprocessingGroupBox);
            this.Name = "ProcessorAccelerationControl";
            this._MultiprocessingGroupBox.ResumeLayout(false);
            this._MultiprocessingGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._MultiprocessingPictureBox)).EndInit();
            this._SettingsDocumentCardGroupBox.ResumeLayout(false);
            this._SettingsDocumentCardGroupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._ValueNumericUpDown)).EndInit();
            this._TextSizeElementsGroupBox.ResumeLayout(false);
            this._TextSizeElementsGroupBox.PerformLayout();
            this._LoggingGroupBox.ResumeLayout(false);
            this._LoggingGroupBox.PerformLayout();
            this._DiagnosticsGroupBox.ResumeLayout(false);
            this._DiagnosticsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }

    #region internal class ProcessorAccelerationSettingsInfo : IGlobalSettingsInfo

    /// <summary>
    /// Describes this page to the settings host: its unique name is the control's full type name,
    /// display name and description share one resource string, and CreateInstance returns a new
    /// control on each call, which still needs Initialize before it can save.
    /// </summary>
    internal class ProcessorAccelerationSettingsInfo : IGlobalSettingsInfo
    {
        #region Global Setting Control Interface

        public string UniqueName
        {
            get
            {
                return typeof(ProcessorAccelerationControl).FullName;
            }
        }

        public string DisplayName
        {
            get
            {
                return Resources.General;
            }
        }

        public string Description
        {
            get
            {
                return Resources.General;
            }
        }

        public Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority Priority
        {
            get
            {
                return Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms.FormPriority.Normal;
            }
        }

        public System.Drawing.Image Image
        {
            get
            {
                return global::Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration.Resources.image_Wrench;
            }
        }

        public IGlobalSettingsControl CreateInstance()
        {
            return new ProcessorAccelerationControl();
        }

        #endregion

    }
    #endregion
} // namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ApplicationSettings.ProcessorAcceleration
