/*
 * A dialog that loads a mail server's attributes from an IObjectHolder into its controls, lets the
 * user edit them, and writes back only the values that changed. The holder constructor fetches the
 * attributes, keeps each starting value in a FirstValue field, fills the controls, and only then
 * attaches the change handlers. The logging mode is kept as one integer in
 * _TypeOfLoggingProtocolLastValue, rebuilt whenever the mode list or the message-body box changes.
 * OK first checks the folder path, then compares every control with its starting value and saves
 * the holder once if anything differs.
 */
#region Using Directives

using Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Logger;
using MailServer = Dravodor.JalmeZo.ExternalModules.InternetMail.Transport.Schema.MailServer;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System;
using System.IO;
using System.Windows.Forms;
using DS;

#endregion

namespace Dravodor.JalmeZo.InternetMail.Plugin.ServerSettings.SettingsForm
{
  public partial class SettingsForm : Form
  {
    /// <summary>
    /// Starting values read from the holder; _SaveChanges compares the controls against these to
    /// decide which attributes to write.
    /// </summary>
    private bool _EnabledFirstValue;
    private string _AlternatePathFirstValue = String.Empty;
    private int _TypeOfLoggingProtocolFirstValue;
    /// <summary>
    /// Current logging mode as edited in the dialog; starts equal to the first value and is updated
    /// only by _ChangeLoggingProtocolValue.
    /// </summary>
    private int _TypeOfLoggingProtocolLastValue;
    private bool _AllowDelegatedMessageSendingFirstValue;
    private bool _DoNotStoreCopyOfMessagesFirstValue;
    private bool _UploadOnlyUnreadMessagesFirstValue;
    private IObjectHolder _ObjectHolder;
    /// <summary>
    /// The form's full type name, exposed as a static string.
    /// </summary>
    public static string UniqueName = typeof (SettingsForm).FullName;

    #region public SettingsForm()/SettingsForm(ObjectHolder objectHolder)

    /// <summary>
    /// Builds the controls and applies the shared font but loads no data; only the holder overload
    /// fills the form.
    /// </summary>
    public SettingsForm()
    {
      InitializeComponent();

      FontApplier.ApplyFont(this);
    }

    public SettingsForm(IObjectHolder objectHolder)
      : this()
    {
      _ObjectHolder = objectHolder;
      _ActivateRoutine();
    }

    private void _ActivateRoutine()
    {
      // The attributes to be read below are fetched again from the holder, so the form shows
      // current values.
      _ObjectHolder.ReSetFetchedAttributes(
          MailServer.Attributes.Enabled.Tag,
          MailServer.Attributes.AlternatePathToServiceFolder.Tag,
          MailServer.Attributes.TypeOfLoggingProtocol.Tag,
          MailServer.Attributes.AllowDelegatedSendingMessages.Tag,
          MailServer.Attributes.DoNotSaveCopyOfInboundMessages.Tag
        );

      var enabledPropertyHolder = _ObjectHolder[MailServer.Attributes.Enabled.Tag];
      
      if (enabledPropertyHolder.Exists)
      {
        _EnabledCheckBox.Checked = _EnabledFirstValue = enabledPropertyHolder.BoolValue;
        // The picture and caption are set only when the attribute exists; otherwise they keep
        // their designer values.
        _UpdateEnableState(_EnabledFirstValue);
      }
      else
      {
        _EnabledCheckBox.Checked = _EnabledFirstValue = false;
      }

      if (_ObjectHolder[MailServer.Attributes.AlternatePathToServiceFolder.Tag].Exists)
      {
        _AlternatePathServiceFolderTextBox.Text = _AlternatePathFirstValue =
                   _ObjectHolder[MailServer.Attributes.AlternatePathToServiceFolder.Tag].StringValue;
      }

      // An empty path means no alternate folder and is not checked; a non-empty path that is not
      // an existing directory is flagged at once.
      if (!string.IsNullOrEmpty(_AlternatePathFirstValue) && !Directory.Exists(_AlternatePathFirstValue))
      {
        _ErrorProvider.SetError(_AlternatePathServiceFolderTextBox, Resources.NoSuchFolder);
        // Negative padding draws the error icon over the text box's right edge rather than beside
        // it.
        _ErrorProvider.SetIconPadding(_AlternatePathServiceFolderTextBox, -20);
      }

      // The three items must be added before _RefreshLogsControls sets SelectedIndex 0 to 2.
      _FillTypeLoggingProtocolComboBox();
      
      if (_ObjectHolder[MailServer.Attributes.TypeOfLoggingProtocol.Tag].Exists)
      {
        _TypeOfLoggingProtocolLastValue = 
            _TypeOfLoggingProtocolFirstValue = _ObjectHolder[MailServer.Attributes.TypeOfLoggingProtocol.Tag].IntValue;
      }
      else
      {
        _TypeOfLoggingProtocolLastValue =
            _TypeOfLoggingProtocolFirstValue = (int) LoggerModeEnum.None;
      }

       // Runs before _AdviseOnControlEvents, so setting the index and checkbox here does not
       // trigger _ChangeLoggingProtocolValue.
       _RefreshLogsControls((LoggerModeEnum) _TypeOfLoggingProtocolFirstValue);

       if (_ObjectHolder[MailServer.Attributes.AllowDelegatedSendingMessages.Tag].Exists)
       {
         _AllowDelegatedMessageSendingFirstValue =
             _ObjectHolder[MailServer.Attributes.AllowDelegatedSendingMessages.Tag].BoolValue;
       }
       else
       {
         _AllowDelegatedMessageSendingFirstValue = false;
       }

       _CheckBoxDekegatedSending.Checked = _AllowDelegatedMessageSendingFirstValue;

       if (_ObjectHolder[MailServer.Attributes.UploadOnlyUnreaded.Tag].Exists)
       {
           _UploadOnlyUnreadMessagesFirstValue =
               _ObjectHolder[MailServer.Attributes.UploadOnlyUnreaded.Tag].BoolValue;
       }
       else
       {
           _UploadOnlyUnreadMessagesFirstValue = false;
       }

       _UploadOnlyUnreadMessagesCheckBox.Checked = _UploadOnlyUnreadMessagesFirstValue;

       if (_ObjectHolder[MailServer.Attributes.DoNotSaveCopyOfInboundMessages.Tag].Exists)
       {
           _DoNotStoreCopyOfMessagesFirstValue =
               _ObjectHolder[MailServer.Attributes.DoNotSaveCopyOfInboundMessages.Tag].BoolValue;
       }

       // If the attribute is absent, the first value stays at its default false.
       _CheckBoxDoNotSaveCopiesOfMessages.Checked = _DoNotStoreCopyOfMessagesFirstValue;

       _UpdateControlState(_EnabledFirstValue);
       // Handlers are attached last so the loading above is not treated as user edits.
       _AdviseOnControlEvents();
    }

    private void _UpdateEnableState( bool enable )
    {
      if (enable)
      {
        _PictureBox.Image = Resources.Image_Enabled;
        _EnabledCheckBox.Text = Resources.EnabledText;
      }
      else 
      {
        _PictureBox.Image = Resources.Image_Disabled;
        _EnabledCheckBox.Text = Resources.DisabledText;
      }
    }

    private void _UpdateControlState( bool enabled)
    {
      _LoggingGroupBox.Enabled = _MessagesGroupBox.Enabled = _GeneralSettingsGroupBox.Enabled = enabled;
    }

    /// <summary>
    /// Maps a stored mode to the controls: None selects index 0 and disables the body box; a
    /// SingleFile flag selects 1; otherwise a FilePerSession flag selects 2. The body box is then
    /// checked from the IncludeMessegeData flag alone.
    /// </summary>
    private void _RefreshLogsControls( LoggerModeEnum loggerMode )
    {
      if (loggerMode == LoggerModeEnum.None)
      {
        _TypeLoggingProtocolComboBox.SelectedIndex = 0; 
        _LoggingMessageBodyCheckBox.Checked = _LoggingMessageBodyCheckBox.Enabled = false;
      }
      else if ((loggerMode & LoggerModeEnum.SingleFile) != 0)
      {
         _TypeLoggingProtocolComboBox.SelectedIndex = 1;
      }
      else if ((loggerMode & LoggerModeEnum.FilePerSession) != 0)
      {
        _TypeLoggingProtocolComboBox.SelectedIndex = 2;
      }

      _LoggingMessageBodyCheckBox.Checked = (loggerMode & LoggerModeEnum.IncludeMessegeData) != 0;
    }

    private void _AdviseOnControlEvents()
    {
      _TypeLoggingProtocolComboBox.SelectedValueChanged += _TypeLoggingProtocolComboBox_SelectedValueChanged;
      _LoggingMessageBodyCheckBox.CheckedChanged += _LoggingMessageBodyCheckBox_CheckedChanged;
      _OK_Button.Click += _OK_Button_Click;
      _EnabledCheckBox.CheckedChanged += _EnabledCheckBox_CheckedChanged;
      _CheckBoxDoNotSaveCopiesOfMessages.CheckedChanged += _CheckBoxDoNotSaveCopiesOfMessages_CheckedChanged;
      _AlternatePathServiceFolderTextBox.TextChanged += _AlternatePathServiceFolderTextBox_TextChanged;
    }

    #endregion

    private void _CheckBoxDoNotSaveCopiesOfMessages_CheckedChanged(object sender, EventArgs e)
    {
        _AlternatePathServiceFolderTextBox.TextChanged -= _AlternatePathServiceFolderTextBox_TextChanged;
        _AlternatePathServiceFolderTextBox.TextChanged += _AlternatePathServiceFolderTextBox_TextChanged;
    }

    private void _AlternatePathServiceFolderTextBox_TextChanged(object sender, EventArgs e)
    {
        // Any edit clears the folder error; the path is checked again only when OK is pressed.
        _ErrorProvider.SetError(_AlternatePathServiceFolderTextBox, String.Empty);
    }

    #region Event Handlers


    /// <summary>
    /// Only the folder path is validated; on failure the error is shown and the dialog stays open
    /// without saving.
    /// </summary>
    private void _OK_Button_Click(object sender, EventArgs e)
    {
        if (!string.IsNullOrEmpty(_AlternatePathServiceFolderTextBox.Text) &&
            !Directory.Exists(_AlternatePathServiceFolderTextBox.Text))
        {
            _ErrorProvider.SetError(_AlternatePathServiceFolderTextBox, Resources.NoSuchFolder);
            _ErrorProvider.SetIconPadding(_AlternatePathServiceFolderTextBox, -20);
            return;
        }

      _SaveChanges();
      // OK sets no DialogResult in the designer, so the dialog is closed here after saving.
      Close();
    }

    /// <summary>
    /// The item order defines the index values that _ChangeLoggingProtocolValue stores and
    /// _RefreshLogsControls selects.
    /// </summary>
    private void _FillTypeLoggingProtocolComboBox()
    {
      _TypeLoggingProtocolComboBox.Items.Add(Resources.DisabledText);
      _TypeLoggingProtocolComboBox.Items.Add(Resources.LoggingIntoSingleFileText);
      _TypeLoggingProtocolComboBox.Items.Add(Resources.LoggingIntoMultipleFilesText);
    }

    private void _EnabledCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      _UpdateControlState(_EnabledCheckBox.Checked);
      _UpdateEnableState(_EnabledCheckBox.Checked);
    }

    private void _TypeLoggingProtocolComboBox_SelectedValueChanged(object sender, EventArgs e)
    {
      _ChangeLoggingProtocolValue();
    }

    private void _LoggingMessageBodyCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      _ChangeLoggingProtocolValue();
    }

    /// <summary>
    /// The combo index is used as the mode value itself, with IncludeMessegeData added when the
    /// body box is checked: index 2 with the box checked stores (int)IncludeMessegeData + 2, and
    /// with it unchecked stores 2.
    /// </summary>
    private void _ChangeLoggingProtocolValue()
    {
      int selectedIndex = _TypeLoggingProtocolComboBox.SelectedIndex;
      
      if (selectedIndex != 0)
      {
        _LoggingMessageBodyCheckBox.Enabled = true;
        if (_LoggingMessageBodyCheckBox.Checked)
        {
          _TypeOfLoggingProtocolLastValue =
              (int) LoggerModeEnum.IncludeMessegeData + selectedIndex;
        }
        else
        {
          _TypeOfLoggingProtocolLastValue = selectedIndex;
        }
      }
      else
      {
        // Unchecking here raises CheckedChanged, which calls this method again; index 0 leads back
        // to this branch, giving the same result.
        _LoggingMessageBodyCheckBox.Checked = false;
        _LoggingMessageBodyCheckBox.Enabled = false;
        _TypeOfLoggingProtocolLastValue = selectedIndex;
      }
    }

    /// <summary>
    /// Each attribute is written only if its control differs from the starting value, and the
    /// holder is saved only when at least one was written.
    /// </summary>
    private void _SaveChanges()
    {
      var requireSave = false;

      if (_EnabledFirstValue != _EnabledCheckBox.Checked)
      {
        _ObjectHolder[MailServer.Attributes.Enabled.Tag].BoolValue = _EnabledCheckBox.Checked;
        if (!requireSave)
          requireSave = true;
      }

      // Compared ignoring case, so changing only the letter case of the path, such as from
      // "C:\Logs" to "c:\logs", is not written.
      if (string.Compare(_AlternatePathFirstValue,
           _AlternatePathServiceFolderTextBox.Text, StringComparison.OrdinalIgnoreCase) != 0)
      {
        _ObjectHolder[MailServer.Attributes.AlternatePathToServiceFolder.Tag].StringValue =
             _AlternatePathServiceFolderTextBox.Text;
        if ( !requireSave )
          requireSave = true;
      }

      // Compares the combined mode integer, so toggling the body box and back leaves the value
      // unchanged and nothing is written.
      if (_TypeOfLoggingProtocolFirstValue != _TypeOfLoggingProtocolLastValue)
      {
        _ObjectHolder[MailServer.Attributes.TypeOfLoggingProtocol.Tag].IntValue = _TypeOfLoggingProtocolLastValue;
        if (!requireSave)
          requireSave = true;
      }

      if ( _AllowDelegatedMessageSendingFirstValue != _CheckBoxDekegatedSending.Checked )
      {
        _ObjectHolder[MailServer.Attributes.AllowDelegatedSendingMessages.Tag].BoolValue = _CheckBoxDekegatedSending.Checked;
        if (!requireSave)
          requireSave = true;
      }

      if (_CheckBoxDoNotSaveCopiesOfMessages.Checked != _DoNotStoreCopyOfMessagesFirstValue)
      {
        _ObjectHolder[MailServer.Attributes.DoNotSaveCopyOfInboundMessages.Tag].BoolValue =
            _CheckBoxDoNotSaveCopiesOfMessages.Checked;

        if (!requireSave)
        {
            requireSave = true;
        }
      }

      if (_UploadOnlyUnreadMessagesCheckBox.Checked != _UploadOnlyUnreadMessagesFirstValue)
      {
          _ObjectHolder[MailServer.Attributes.UploadOnlyUnreaded.Tag].BoolValue =
              _UploadOnlyUnreadMessagesCheckBox.Checked;

          if (!requireSave)
          {
              requireSave = true;
          }
      }

      if (requireSave)
          _ObjectHolder.SaveChanges();
    }

    /// <summary>
    /// The picked folder goes into the text box, which raises TextChanged and clears any folder
    /// error; cancelling the browser leaves the text as it was.
    /// </summary>
    private void button1_Click(object sender, EventArgs e)
    {
        using (var folderBrowserDialog = new FolderBrowserDialog())
        {
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                return;

            _AlternatePathServiceFolderTextBox.Text = folderBrowserDialog.SelectedPath;
        }
    }
    #endregion

  }
}
