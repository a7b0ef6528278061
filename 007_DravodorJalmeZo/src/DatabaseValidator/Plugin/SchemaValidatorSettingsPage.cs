/*
 * Wizard page that chooses what schema validation compares against: an XML schema file
 * deserialized into a SchemaInfo array, or a schema object picked from the server's schema tree.
 * The radio buttons in the second group box switch which input controls are enabled. Every input
 * path ends by setting Master.NextEnabled, so the wizard can advance only once the active source
 * is usable. File paths are checked by _TryOpenFile both when browsing and on every text change.
 * The chosen object is kept as the IObjectHolder in _ObjectTextBox.Tag, which SchemaObject reads
 * back.
 */
using System;
using Dravodor.FUIS.Wizard;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.Data;
using System.Xml.Serialization;
using System.IO;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;

namespace Dravodor.JalmeZo.DatabaseValidator.Plugin {
  internal partial class SchemaValidatorSettingsPage : Page
  {

    IJalmeZoSession _JalmeZoSession;

    /// <summary>
    /// Filled only by _TryOpenFile while from-file mode is on. It becomes null after a failed open
    /// or parse, and is left unchanged when a file is checked in object mode.
    /// </summary>
    public SchemaInfo[] SchemaInfo
    {
      get { return _SchemaInfo; }
    }

    public IObjectHolder SchemaObject
    {
      // Null until a schema object has been chosen through _SelectSchemaObject_Click.
      get { return _ObjectTextBox.Tag as IObjectHolder; }
    }

    public bool SchemaFromFile
    {
      get { return _FromFileRadioButton.Checked; }
    }

    public bool ValidateFile
    {
      get { return _ValidateSchemaFileRadioButton.Checked; }
    }

    public string SchemaDirectory
    {
      get { return Path.GetDirectoryName(_FileTextBox.Text); }
    }

    public string SchemaFile
    {
      get { return _FileTextBox.Text; }
    }


    SchemaInfo[] _SchemaInfo;

    public SchemaValidatorSettingsPage(IJalmeZoSession session)
    {
      _JalmeZoSession = session;
      InitializeComponent();
      // Must follow InitializeComponent, which creates errorProvider1. It shifts the error icon 16
      // pixels left of its default place beside the file box.
      errorProvider1.SetIconPadding(_FileTextBox, -16);
    }

    private void _OpenFileButton_Click(object sender, EventArgs e)
    {
      using (OpenFileDialog dialog = new OpenFileDialog()) {
        dialog.Filter = "Файлы схем|*.xml";
        dialog.Multiselect = false;
        // Cancelling keeps the current file and state.
        if (dialog.ShowDialog(this) != DialogResult.OK) {
          return;
        }
        // NextEnabled is assigned before Text so the chosen file's check sets it; the Text assignment
        // then raises TextChanged, which re-checks the path and sets NextEnabled again.
        Master.NextEnabled = _TryOpenFile(dialog.FileName);
        _FileTextBox.Text = dialog.FileName;
      }
    }

    /// <summary>
    /// Returns true when the file opens for reading. In from-file mode it must also deserialize as
    /// a SchemaInfo array, which is stored in _SchemaInfo. A failed open or parse clears
    /// _SchemaInfo.
    /// </summary>
    bool _TryOpenFile(string path)
    {
      Stream stream = null;

      try {
        stream = File.Open(path, FileMode.Open, FileAccess.Read);
        if (_FromFileRadioButton.Checked) {
          try {
            XmlSerializer _Serializer = new XmlSerializer(typeof(SchemaInfo[]));
            _SchemaInfo = (SchemaInfo[])_Serializer.Deserialize(stream);
          }
          catch {
            _SchemaInfo = null;
            errorProvider1.SetError(_FileTextBox, Resources.SCHEMAVALIDATOR_FILEINVALID);
            return false;
          }
        }
        errorProvider1.SetError(_FileTextBox, string.Empty);
        return true;
      }
      catch {
        _SchemaInfo = null;
        errorProvider1.SetError(_FileTextBox, Resources.SCHEMAVALIDATOR_FILEOPENERROR);
        return false;
      }
      finally {
        if(stream != null) {
          stream.Dispose();
        }
      }
    }

    private void SchemaValidatorSettingsPage_ShowPage(object sender, Page.ShowEventArgs e)
    {
      // Next starts disabled, and the source-state call below turns it back on if a parsed schema
      // or a chosen object already exists, for example when the user returns to this page.
      Master.NextEnabled = false;
      _ValidateValidationMethodSettingsEnableState();
      _ValidateValidationSourceSettingsEnableState();
    }

    private void _FileTextBox_TextChanged(object sender, EventArgs e)
    {
      // Runs on every edit, so typing a path reopens the file, and in from-file mode re-parses it,
      // once per keystroke. A partial path just shows the open-error icon.
      Master.NextEnabled = _TryOpenFile(_FileTextBox.Text);
    }

    private void _FromFileRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      // Switching between the two source buttons raises CheckedChanged on both, so this runs
      // twice. Each run reads the current Checked states, so the outcome is the same.
      _ValidateValidationSourceSettingsEnableState();
    }

    private void _FromObjectRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      _ValidateValidationSourceSettingsEnableState();
    }

    private void _ValidateServerSchemaRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      _ValidateValidationMethodSettingsEnableState();
    }

    private void _ValidateSchemaFileRadioButton_CheckedChanged(object sender, EventArgs e)
    {
      _ValidateValidationMethodSettingsEnableState();
    }

    void _ValidateValidationMethodSettingsEnableState()
    {
    }

    void _ValidateValidationSourceSettingsEnableState()
    {
      // Only the controls of the chosen source are enabled. In file mode Next then depends on the
      // last parse result rather than on re-reading the text box; otherwise it depends on the
      // chosen object.
      _FileTextBox.Enabled = _FromFileRadioButton.Checked;
      _OpenFileButton.Enabled = _FromFileRadioButton.Checked;
      _ObjectTextBox.Enabled = _FromObjectRadioButton.Checked;
      _SelectSchemaObject.Enabled = _FromObjectRadioButton.Checked;
      if(_FromFileRadioButton.Checked) {
        Master.NextEnabled = this._SchemaInfo != null;
      }
      else {
        Master.NextEnabled = this.SchemaObject != null;
      }
    }

    private void _SelectSchemaObject_Click(object sender, EventArgs e)
    {
      // The wait cursor covers both building the dialog, which opens the schema dictionary, and
      // the modal session.
      using (new SystemWaitCursor()) {
        using (SelectSchemaDialog chooser = new SelectSchemaDialog(_JalmeZoSession, true, false)) {
          chooser.Form.StartPosition = FormStartPosition.CenterParent;
          // Preselects the current choice so that reopening the chooser starts at it.
          if (_ObjectTextBox.Tag != null) {
            chooser.SelectedObject = (IObjectHolder)_ObjectTextBox.Tag;
          }
          try {
            // Cancel or an empty selection leaves the previous object in place.
            if (chooser.ShowModal(this) != DialogResult.OK || chooser.SelectedObject == null) {
              return;
            }
            _ObjectTextBox.Tag = chooser.SelectedObject;
            _ObjectTextBox.Text = chooser.SelectedObject.DisplayName;
          }
          finally {
            // Runs on every exit, including cancel and exceptions, so Next always matches whatever
            // object the Tag holds afterwards.
            Master.NextEnabled = this.SchemaObject != null;
          }
        }
      }
    }

  }
}
