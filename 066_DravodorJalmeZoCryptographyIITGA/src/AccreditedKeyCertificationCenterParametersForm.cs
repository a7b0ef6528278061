/*
 * Shows and edits the signing library's settings for the certificate file storage and for the TSP,
 * OCSP and CMP services. On Load the form reads each group from IEUSignCP, puts the values into
 * the controls and keeps a copy of each as an initial value, and only then attaches the change
 * handlers. Each handler compares its control with the initial value and raises the dirty flag of
 * its group, so a caller can see which groups changed and read the values through the read-only
 * properties. A link fills the three service groups from a CAs.json file in the storage folder,
 * chosen through SelectCAForm.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Newtonsoft.Json;

using EUSignCP;

namespace Dravodor.JalmeZo.Cryptography.IIT.GARRANIA
{
  public partial class AccreditedKeyCertificationCenterParametersForm : Form
  {
    #region Implementation
    /// <summary>
    /// Values read in Load, kept so the change handlers can tell whether a control now differs from
    /// what the library reported. A field stays at its default (false or 0) when its read fails or
    /// its protocol is off.
    /// </summary>
    private bool _InitialAutomaticallyReread;
    private bool _InitialSaveCertificates;
    private int _InitialValidatedCertificateTime;
    private bool _InitialCheckCRLs;
    private bool _InitialGetTimestamp;
    private decimal _InitialTSPPort;
    private bool _InitialUseOCSP;
    private decimal _InitialOCSPPort;
    private bool _InitialCheckBeforeCheckingInStorage;
    private bool _InitialUseAccessPointsOCSPServers;
    private bool _InitialUseCMP;
    private decimal _InitialCMPPort;
    
    /// <summary>
    /// One flag per settings group. Handlers only ever set them to true, so a flag stays raised
    /// even if the user later puts the value back to its initial one.
    /// </summary>
    private bool _FileStorageParametersDirty;
    private bool _TSPDirty;
    private bool _OCSPDirty;
    private bool _CMPDirty;

    /// <summary>
    /// Start empty so the text comparisons have a value when Load leaves them unset. For example,
    /// if TSP was off at load, _InitialTSPServer stays empty, so typing any server address marks
    /// TSP dirty.
    /// </summary>
    private string _InitialPath = string.Empty;
    private string _InitialTSPServer = string.Empty;
    private string _InitialOCSPServer = string.Empty;
    private string _InitialCMPServer = string.Empty;
    #endregion

    #region Constructor
    public AccreditedKeyCertificationCenterParametersForm()
    {
      InitializeComponent();
    }
    #endregion
    
    #region Properties
    /// <summary>
    /// True once a path, reread, save-certificates, validated-time or CRL value differs from its
    /// value at load. Set from outside as well as by the handlers.
    /// </summary>
    public bool FileStorageParametersDirty
    {
      get { return _FileStorageParametersDirty; }
      set { _FileStorageParametersDirty = value; }
    }

    public bool TSPDirty
    {
      get { return _TSPDirty; }
      set { _TSPDirty = value; }
    }

    public bool OCSPDirty
    {
      get { return _OCSPDirty; }
      set { _OCSPDirty = value; }
    }

    public bool CMPDirty
    {
      get { return _CMPDirty; }
      set { _CMPDirty = value; }
    }

    #endregion
    
    #region FileStorageParameters Properties
    /// <summary>
    /// These getters read the controls directly, so they give the current values at the moment they
    /// are called, not a copy taken at OK.
    /// </summary>
    public string PathCAs
    {
      get { return _PathTextBox.Text; }
    }

    public bool AutomaticallyReread
    {
      get { return _AutomaticallyRereadCheckBox.Checked; }
    }

    public bool SaveCertificates
    {
      get { return _SaveCertificatesСheckBox.Checked; }
    }

    public int ValidatedCertificateTime
    {
      // The control allows 1 to 86400 and sets no decimal places, so the cast keeps the whole
      // value.
      get { return (int) _ValidatedCertificateTimeNum.Value; }
    }  

    public bool CheckCRLs
    {
      get { return _CheckCRLsCheckBox.Checked; }
    }
    #endregion

    #region TSP Properties
    public bool GetTimestamp
    {
      get { return _GetTimestampCheckBox.Checked; }
    }

    public string TSPServer
    {
      get { return _TSPServerTextBox.Text; }
    }

    /// <summary>
    /// The port is exposed as the decimal held by the control (1 to 65535), not as the string the
    /// library returned.
    /// </summary>
    public decimal TSPPort
    {
      get { return _TSPPortNum.Value; }
    }
    #endregion

    #region OCSP Properties
    public bool OCSPUse
    {
      get { return _OCSPUseCheckBox.Checked; }
    }

    public string OCSPServer
    {
      get { return _OCSPServerTextBox.Text; }
    }

    public decimal OCSPPort
    {
      get { return _OCSPPortNum.Value; }
    }

    public bool CheckBeforeCheckingInStorage
    {
      get { return _CheckBeforeCheckingInStorageCheckBox.Checked; }
    }

    public bool UseAccessPointsOCSPServers
    {
      get { return _UseAccessPointsOCSPServersCheckBox.Checked; }
    }
    #endregion

    #region CMP Properties
    public bool CMPUse
    {
      get { return _CMPUseCheckBox.Checked; }
    }

    public string CMPServer
    {
      get { return _CMPServerTextBox.Text; }
    }

    public decimal CMPPort
    {
      get { return _CMPPortNum.Value; }
    }
    #endregion

    #region Event’s handlers
    /// <summary>
    /// Fills the controls from the library group by group; a group whose read does not return
    /// EU_ERROR_NONE keeps its designer defaults and, for the services, has its fields disabled.
    /// </summary>
    private void AccreditedKeyCertificationCenterParametersForm_Load(object sender, EventArgs e)
    {
      try
      {
        // Turned off for the reads and turned back on in finally, so an exception during loading
        // still restores it.
        IEUSignCP.SetUIMode(false);

        string sPath;
        bool bAutomaticallyReread;
        bool bСheckCRLs;
        // These three values are read because the call requires them, but the form does not show
        // them.
        bool bOwnCRLsOnly;
        bool bFullAndDeltaCRLs;
        bool bAutoDownloadCRLs;
        bool bSaveCertificates;
        int nValidatedCertificateTime;
        if (IEUSignCP.GetFileStoreSettings(out sPath, out bСheckCRLs, out bAutomaticallyReread, out bOwnCRLsOnly, out bFullAndDeltaCRLs, out bAutoDownloadCRLs, out bSaveCertificates, out nValidatedCertificateTime) == IEUSignCP.EU_ERROR_NONE)
        {
          // Each chained assignment stores the value in both the initial field and the control; no
          // handlers are attached yet, so these assignments do not raise dirty flags.
          _PathTextBox.Text = _InitialPath = sPath;
          _AutomaticallyRereadCheckBox.Checked = _InitialAutomaticallyReread = bAutomaticallyReread;
          _SaveCertificatesСheckBox.Checked = _InitialSaveCertificates = bSaveCertificates;
          // The int widens to decimal; the control throws if the value lies outside its 1 to 86400
          // range.
          _ValidatedCertificateTimeNum.Value = _InitialValidatedCertificateTime = nValidatedCertificateTime;
          _CheckCRLsCheckBox.Checked = _InitialCheckCRLs = bСheckCRLs;
        }

        bool bGetStamps;
        string sServer;
        string sPort;
        if (IEUSignCP.GetTSPSettings(out bGetStamps, out sServer, out sPort) == IEUSignCP.EU_ERROR_NONE)
        {
          _GetTimestampCheckBox.Checked = _InitialGetTimestamp = bGetStamps;
          // With timestamps off, the server and port are not copied, so their initial fields stay
          // empty and 0.
          if (!bGetStamps)
          {
            _TSPServerTextBox.Enabled = false;
            _TSPPortNum.Enabled = false;
          }
          else
          {
            _TSPServerTextBox.Text = _InitialTSPServer = sServer;
            decimal nPort;
            // A port string that does not parse leaves both the control and _InitialTSPPort
            // unchanged. A parsed value must fall in 1 to 65535, because NumericUpDown.Value
            // rejects values outside Minimum and Maximum.
            if (decimal.TryParse(sPort, out nPort))
              _TSPPortNum.Value = _InitialTSPPort = nPort;
          }
        }
        else
        {
          // A failed read leaves the checkbox unchecked, so the disabled fields match it.
          _TSPServerTextBox.Enabled = false;
          _TSPPortNum.Enabled = false;
        }

        bool bUseOCSP;
        bool bBeforeFromOCSP;
        string sOCSPServer;
        string sOCSPPort;
        if (IEUSignCP.GetOCSPSettings(out bUseOCSP, out bBeforeFromOCSP, out sOCSPServer, out sOCSPPort) == IEUSignCP.EU_ERROR_NONE)
        {
          _OCSPUseCheckBox.Checked = _InitialUseOCSP = bUseOCSP;
          if (bUseOCSP)
          {
            _OCSPServerTextBox.Text = _InitialOCSPServer = sOCSPServer;
            decimal nOCSPPort;
            if (decimal.TryParse(sOCSPPort, out nOCSPPort))
              _OCSPPortNum.Value = _InitialOCSPPort = nOCSPPort;
            // The before-storage flag and the access-point mode are only shown when OCSP is on;
            // otherwise their initial fields stay false.
            _CheckBeforeCheckingInStorageCheckBox.Checked = _InitialCheckBeforeCheckingInStorage = bBeforeFromOCSP;
            bool bUseAccessPointsOCSPServers;
            // A separate library call; if it fails, the access-point checkbox keeps its default
            // and its initial value stays false.
            if (IEUSignCP.GetOCSPAccessInfoModeSettings(out bUseAccessPointsOCSPServers) == IEUSignCP.EU_ERROR_NONE)
            {
              _UseAccessPointsOCSPServersCheckBox.Checked = _InitialUseAccessPointsOCSPServers = bUseAccessPointsOCSPServers;
            }
          }
          else
          {
            _CheckBeforeCheckingInStorageCheckBox.Enabled = _UseAccessPointsOCSPServersCheckBox.Enabled = _OCSPServerTextBox.Enabled = _OCSPPortNum.Enabled = false;
          }
        }
        else
        {
          _CheckBeforeCheckingInStorageCheckBox.Enabled = _UseAccessPointsOCSPServersCheckBox.Enabled = _OCSPServerTextBox.Enabled = _OCSPPortNum.Enabled = false;
        }

        bool bUseCMP;
        string sCMPServer;
        string sCMPPort;
        // The common name is read but not shown.
        string sCMPCommonName;
        if (IEUSignCP.GetCMPSettings(out bUseCMP, out sCMPServer, out sCMPPort, out sCMPCommonName) == IEUSignCP.EU_ERROR_NONE)
        {
          _CMPUseCheckBox.Checked = _InitialUseCMP = bUseCMP;
          if (bUseCMP)
          {
            _CMPServerTextBox.Text = _InitialCMPServer = sCMPServer;
            decimal nCMPPort;
            if (decimal.TryParse(sCMPPort, out nCMPPort))
              _CMPPortNum.Value = _InitialCMPPort = nCMPPort;
          }
          else
            _CMPServerTextBox.Enabled = _CMPPortNum.Enabled = false;
        }
        else
          _CMPServerTextBox.Enabled = _CMPPortNum.Enabled = false;

        // Attached after all controls hold their loaded values, so filling them does not fire the
        // handlers and mark every group dirty.
        _AdviseOnEvents();
      }
      finally
      {
        IEUSignCP.SetUIMode(true);
      }
    }
    #endregion

    #region Обработчики событий

    #region кнопки
    /// <summary>
    /// Checks that a server address is filled for the first enabled protocol, in the order TSP,
    /// OCSP, CMP. The OK button has already set DialogResult, so a missing address resets it to keep
    /// the dialog open.
    /// </summary>
    private void _OKButton_Click(object sender, EventArgs e)
    {
      // The else-if chain means that with TSP on, OCSP and CMP addresses are not checked even when
      // those protocols are on.
      if (_GetTimestampCheckBox.Checked)
      {
        if (string.IsNullOrEmpty(_TSPServerTextBox.Text))
        {
          MessageBox.Show(Resources.MustFillTSPServerText, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          DialogResult = DialogResult.None;
          return;
        }
      }
      else if (_OCSPUseCheckBox.Checked)
      {
        if (string.IsNullOrEmpty(_OCSPServerTextBox.Text))
        {
          MessageBox.Show(Resources.MustFillOCSPServerText, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          DialogResult = DialogResult.None;
          return;
        }
      }
      else if (_CMPUseCheckBox.Checked)
      {
        if (string.IsNullOrEmpty(_CMPServerTextBox.Text))
        {
          MessageBox.Show(Resources.MustFillCMPServerText, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
          DialogResult = DialogResult.None;
          return;
        }
      }

      // Reached when the first enabled protocol has an address, or when no protocol is enabled.
      DialogResult = DialogResult.OK;
      this.Close();
    }

    /// <summary>
    /// Lets the user pick the storage folder; the text box is read-only, so this and the CAs.json
    /// link are the only places the path is read from.
    /// </summary>
    private void _ChangePathButton_Click(object sender, EventArgs e)
    {
      using (FolderBrowserDialog ofd = new FolderBrowserDialog())
      {
        ofd.SelectedPath = _PathTextBox.Text;
        // Cancelling the folder dialog leaves the path and the dirty flag unchanged.
        if (ofd.ShowDialog() != DialogResult.OK)
          return;
        string sPath = ofd.SelectedPath;
        _PathTextBox.Text = sPath;
        // string.Compare is case-sensitive here, so choosing the same folder spelled with
        // different letter case still counts as a change.
        if (string.Compare(_InitialPath, sPath) != 0)
          FileStorageParametersDirty = true;
      }
    }
    #endregion

    #region Флаг изменения настроек папки ЦСК

    private void _AutomaticallyRereadCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (!_InitialAutomaticallyReread.Equals(_AutomaticallyRereadCheckBox.Checked))
        FileStorageParametersDirty = true;
    }

    private void _SaveCertificatesСheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (!_InitialSaveCertificates.Equals(_SaveCertificatesСheckBox.Checked))
        FileStorageParametersDirty = true;
    }

    private void _ValidatedCertificateTimeNum_ValueChanged(object sender, EventArgs e)
    {
      // The decimal value is cast to int before it is compared with the int kept at load.
      if (_InitialValidatedCertificateTime != (int)_ValidatedCertificateTimeNum.Value)
        FileStorageParametersDirty = true;
    }

    private void _CheckCRLsCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (!_InitialCheckCRLs.Equals(_CheckCRLsCheckBox.Checked))
        FileStorageParametersDirty = true;
    }
    #endregion

    #region Флаг изменения параметров протокола TSP

    /// <summary>
    /// Besides the dirty check, the server and port fields are enabled only while the checkbox is
    /// ticked, as in Load.
    /// </summary>
    private void _GetTimestampCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (!_InitialGetTimestamp.Equals(_GetTimestampCheckBox.Checked))
        TSPDirty = true;

      if (_GetTimestampCheckBox.Checked)
      {
        _TSPServerTextBox.Enabled = true;
        _TSPPortNum.Enabled = true;
      }
      else
      {
        _TSPServerTextBox.Enabled = false;
        _TSPPortNum.Enabled = false;
      }
    }

    private void _TSPServerTextBox_TextChanged(object sender, EventArgs e)
    {
      if (string.Compare(_InitialTSPServer, _TSPServerTextBox.Text) != 0)
        TSPDirty = true;
    }

    private void _TSPPortNum_ValueChanged(object sender, EventArgs e)
    {
      // Compared with the decimal kept at load; when TSP was off at load that is 0, which is below
      // the control's minimum, so any later change of the port marks TSP dirty.
      if (_InitialTSPPort != _TSPPortNum.Value)
        TSPDirty = true;
    }
    #endregion

    #region Флаг изменения параметров протокола OCSP

    private void _OCSPUseCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // Writes the field directly rather than through OCSPDirty; both reach the same flag.
      if (!_InitialUseOCSP.Equals(_OCSPUseCheckBox.Checked))
        _OCSPDirty = true;
      if (_OCSPUseCheckBox.Checked)
      {
        // All four OCSP controls are switched together, matching the state Load sets for them.
        _CheckBeforeCheckingInStorageCheckBox.Enabled = _UseAccessPointsOCSPServersCheckBox.Enabled = _OCSPServerTextBox.Enabled = _OCSPPortNum.Enabled = true;
      }
      else
      {
        _CheckBeforeCheckingInStorageCheckBox.Enabled = _UseAccessPointsOCSPServersCheckBox.Enabled = _OCSPServerTextBox.Enabled = _OCSPPortNum.Enabled = false;
      }
    }

    private void _OCSPServerTextBox_TextChanged(object sender, EventArgs e)
    {
      if (string.Compare(_InitialOCSPServer, _OCSPServerTextBox.Text) != 0)
        _OCSPDirty = true;
    }

    private void _OCSPPortNum_ValueChanged(object sender, EventArgs e)
    {
      if (_InitialOCSPPort != _OCSPPortNum.Value)
        _OCSPDirty = true;
    }

    private void _CheckBeforeCheckingInStorageCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (!_InitialCheckBeforeCheckingInStorage.Equals(_CheckBeforeCheckingInStorageCheckBox.Checked))
        _OCSPDirty = true;
    }

    private void _UseAccessPointsOCSPServersCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (!_InitialUseAccessPointsOCSPServers.Equals(_UseAccessPointsOCSPServersCheckBox.Checked))
        _OCSPDirty = true;
    }
    #endregion

    #region Флаг изменения параметров протокола CMP

    private void _CMPUseCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (!_InitialUseCMP.Equals(_CMPUseCheckBox.Checked))
        _CMPDirty = true;

      // Only the server and port depend on the CMP checkbox; CMP has no further options.
      if (_CMPUseCheckBox.Checked)
        _CMPServerTextBox.Enabled = _CMPPortNum.Enabled = true;
      else
        _CMPServerTextBox.Enabled = _CMPPortNum.Enabled = false;
    }

    private void _CMPServerTextBox_TextChanged(object sender, EventArgs e)
    {
      if (string.Compare(_InitialCMPServer, _CMPServerTextBox.Text) != 0)
        _CMPDirty = true;
    }

    private void _CMPPortNum_ValueChanged(object sender, EventArgs e)
    {
      if (_InitialCMPPort != _CMPPortNum.Value)
        _CMPDirty = true;
    }
    #endregion

    #endregion

    #region Implementation

    /// <summary>
    /// Attaches every change handler in one place; Load calls it once, and calling it again would
    /// attach each handler a second time.
    /// </summary>
    private void _AdviseOnEvents()
    {
      _OKButton.Click += _OKButton_Click;
      _ChangePathButton.Click += _ChangePathButton_Click;
      _AutomaticallyRereadCheckBox.CheckedChanged += _AutomaticallyRereadCheckBox_CheckedChanged;
      _SaveCertificatesСheckBox.CheckedChanged += _SaveCertificatesСheckBox_CheckedChanged;
      _ValidatedCertificateTimeNum.ValueChanged += _ValidatedCertificateTimeNum_ValueChanged;
      _CheckCRLsCheckBox.CheckedChanged += _CheckCRLsCheckBox_CheckedChanged;
      _GetTimestampCheckBox.CheckedChanged += _GetTimestampCheckBox_CheckedChanged;
      _TSPServerTextBox.TextChanged += _TSPServerTextBox_TextChanged;
      _TSPPortNum.ValueChanged += _TSPPortNum_ValueChanged;
      _OCSPUseCheckBox.CheckedChanged += _OCSPUseCheckBox_CheckedChanged;
      _OCSPServerTextBox.TextChanged += _OCSPServerTextBox_TextChanged;
      _OCSPPortNum.ValueChanged += _OCSPPortNum_ValueChanged;
      _CheckBeforeCheckingInStorageCheckBox.CheckedChanged += _CheckBeforeCheckingInStorageCheckBox_CheckedChanged;
      _UseAccessPointsOCSPServersCheckBox.CheckedChanged += _UseAccessPointsOCSPServersCheckBox_CheckedChanged;
      _CMPUseCheckBox.CheckedChanged += _CMPUseCheckBox_CheckedChanged;
      _CMPServerTextBox.TextChanged += _CMPServerTextBox_TextChanged;
      _CMPPortNum.ValueChanged += _CMPPortNum_ValueChanged;
      _SelectCenterAndLoadParamsLinkLabel.LinkClicked += _SelectCenterAndLoadParamsLinkLabel_LinkClicked;

    }

    private void _SelectCenterAndLoadParamsLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      // The file is looked for only directly inside the folder now shown in the path box.
      string sPath = Path.Combine(_PathTextBox.Text, "CAs.json");
      if (!File.Exists(sPath))
      {
        MessageBox.Show(Resources.NotCAsFileInPathText, _SelectCenterAndLoadParamsLinkLabel.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      // The JSON is read as a list of CA objects; the fields used below are the TSP, OCSP and CMP
      // addresses and the TSP and OCSP port strings.
      List<CA> cas = JsonConvert.DeserializeObject<List<CA>>(File.ReadAllText(sPath));

      CA foncurrentCA = null;
      using (SelectCAForm selectCAForm = new SelectCAForm(cas.ToArray()))
      {
        // Closing the selection dialog without OK leaves every field as it was.
        if (selectCAForm.ShowDialog() != DialogResult.OK)
          return;
        foncurrentCA = selectCAForm.SelectedCA;
      }

      // Ticking the checkbox fires its handler, which enables the fields and may mark TSP dirty;
      // the text and port assignments below then go through their own handlers.
      _GetTimestampCheckBox.Checked = true;
      _TSPServerTextBox.Text = foncurrentCA.tspAddress;
      // A port string that does not parse keeps the current port value.
      if (decimal.TryParse(foncurrentCA.tspAddressPort, out decimal nPort))
        _TSPPortNum.Value = nPort;

      _OCSPUseCheckBox.Checked = true;
      _OCSPServerTextBox.Text = foncurrentCA.ocspAccessPointAddress;
      if (decimal.TryParse(foncurrentCA.ocspAccessPointPort, out decimal nOCSPPort))
        _OCSPPortNum.Value = nOCSPPort;

      _CMPUseCheckBox.Checked = true;
      _CMPServerTextBox.Text = foncurrentCA.cmpAddress;
      // The CMP port is always set to 80, because the CA entry supplies no CMP port here.
      _CMPPortNum.Value = 80;
    }
    
    #endregion
  }
}
