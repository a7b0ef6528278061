/*
 * Shows and edits three access-control settings of one object: whether it inherits permissions
 * from its parent, its owner, and its parent. Load reads the stored values from the two server
 * managers. After that, the checkbox, the owner chooser and the parent text box only record
 * pending values in fields, and each edit calls _UpdateButtonsState, which enables Save while any
 * pending value differs from the stored one. Save writes the pending changes in the order owner,
 * inheritance, parent, then updates the stored fields so the same changes are not sent twice. OK
 * runs Save and closes the dialog, and ReloadInheritedActors tells the caller whether an
 * inheritance change was saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.FUIS;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.FUIS.ErrorUI;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
  /// <summary>
  ///   Formular der Berechtigungen und Besitztümer verwaltet
  /// </summary>
  internal class AdvancedACLForm : Form
  {
    /// <summary>
    ///   AccessControlManager-Schnittstelle des Applikationsservers
    /// </summary>
    private Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager _ObjectAccessControlManager;
    /// <summary>
    /// OID alter Besitzer
    /// </summary>
    private DS.OID _OldObjectOwnerOID = OID.Unspecified;
    /// <summary>
    /// OID neuer Besitzer
    /// </summary>
    private DS.OID _NewObjectOwnerOID = OID.Unspecified;
    /// <summary>
    /// Used here only for user lookups: login names for the owner box and the account options of
    /// the current owner.
    /// </summary>
    private Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager _AccessControlManager;
    /// <summary>
    /// Objekt, dessen Berechtigungsoptionen dieses Formular anzeigt und verwaltet
    /// </summary>
    private IObjectHolder _Object;

    /// <summary>
    /// Parent as stored on the server. It is set when the form loads and after a successful
    /// SetParent, and the typed text is compared with it to decide whether the parent changed.
    /// </summary>
    private DS.OID _ParentOID;

    /// <summary>
    ///   Aktuelle Vererbungsoption des Objekts
    /// </summary>
    private InheritanceModificationFlags _CurrentInheritanceModificationFlags;
    /// <summary>
    ///   Ein Wert, der angibt, wie die Vererbungsoption geändert wird
    /// </summary>
    private InheritanceModificationFlags _NewInheritanceModificationFlags;
    /// <summary>
    /// Set to true once an inheritance change has been saved and never reset here, so it stays true
    /// even if a later save changes the flags back.
    /// </summary>
    private bool _ReloadACLList;

    /// <summary>
    ///   Synonym für <see cref="_NewInheritanceModificationFlags"/>
    /// </summary>
    private InheritanceModificationFlags NewInheritanceFlags
    {
      get
      {
        return _NewInheritanceModificationFlags;
      }
    }

    /// <summary>
    ///   Ein Wert, der angibt, ob die Vererbungsoption geändert wurde
    /// </summary>
    private bool InheritanceFlagsChanged
    {
      get
      {
        // After Load both values are equal, and a successful save copies the pending flag into the
        // stored one, so this turns false again.
        return _NewInheritanceModificationFlags != _CurrentInheritanceModificationFlags;
      }
    }

    #region Public
    public AdvancedACLForm()
    {
      InitializeComponent();
      FontApplier.ApplyFont(this);
      // Runs before Load with all fields at their defaults: no owner pending, equal flags and a
      // read-only parent box, so Save starts disabled.
      _UpdateButtonsState();
    }

    /// <summary>
    /// Öffentliches Property, das im Falle einer wahren Rückgabe des Wertes auf aussen dazu auffordert die Ansicht 
    /// der vererbten Berechtigungen neu zu laden.
    /// </summary>
    public bool ReloadInheritedActors
    {
      get { return this._ReloadACLList; }
    }

    /// <summary>
    /// Must be called before the form is shown, since every handler dereferences the object and the
    /// two managers stored here.
    /// </summary>
    public void Load(IObjectHolder objectHolder, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.IManager objectAccessControlManager, Dravodor.JalmeZo.ApplicationServer.AccessControl.IManager accessControlManager)
    {
      _Object = objectHolder;
      _ObjectAccessControlManager = objectAccessControlManager;
      _AccessControlManager = accessControlManager;

      bool InheritanceFlagsValue = objectAccessControlManager.GetInheritance(objectHolder.Id);
      // Inherited maps to Set, otherwise Reset. ResetAndCopy never comes from the server, only from the
      // user's choice when unchecking.
      _NewInheritanceModificationFlags = _CurrentInheritanceModificationFlags = InheritanceFlagsValue ? 
                                          InheritanceModificationFlags.Set : 
                                          InheritanceModificationFlags.Reset;
      // Setting Checked fires CheckedChanged only when the value changes. With true the handler
      // sets Set, which equals the flags just assigned, so nothing counts as changed.
      _InheritACLFromParentCheckBox.Checked = InheritanceFlagsValue;

      _ReLoadPotentialOwnerList();
    }
    #endregion //Public

    #region Private
    private void _ReLoadPotentialOwnerList()
    {
      // Reads owner and parent from the server, so the boxes show stored values.
      _OldObjectOwnerOID = _ObjectAccessControlManager.GetOwner(_Object.Id);
      _ParentOID = (_ObjectAccessControlManager.GetParent(_Object.Id));
      _FillParent(_ParentOID);
      _FillCurrentOwnerTextBox(_OldObjectOwnerOID);
    }

    private void _FillParent(DS.OID parentID)
    {
      string displayName = _Object.Session.ObjectDataManager.GetObjectDisplayName(_ParentOID);
      _TextBoxParent.Text = displayName;
    }

    private void _FillCurrentOwnerTextBox(DS.OID objectOwnerOID)
    {
      // Requests info for exactly one OID and shows the login of the first result. It serves both
      // the stored owner and a newly chosen, unsaved one.
      UserInfo[] infos = _AccessControlManager.UserManagment.GetUserInfos(new DS.OID[1] { objectOwnerOID });
      _CurrentOwnerTextBox.Text = infos[0].Login;
    }

    /// <summary>
    /// Aktualisiert die Enabled Zustände der einzelnen Buttons der Berechtigungen
    /// </summary>
    private void _UpdateButtonsState()
    {
      DS.OID resultParentOID = OID.Unspecified;
      // Save is enabled if any of three changes is pending: differing inheritance flags, a chosen
      // owner that is set and not the stored one, or parseable parent text that differs from
      // _ParentOID. The out value is not used here, and a failing parse shows its error dialog
      // during this check.
      _ButtonSaveChanges.Enabled = InheritanceFlagsChanged || (!_NewObjectOwnerOID.IsEmptyOrUnspecified() && !_NewObjectOwnerOID.IsEquals(_OldObjectOwnerOID)) ||
        _ChangedParentOID(out resultParentOID);
    }

    private void _InheritACLFromParentCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      if (_InheritACLFromParentCheckBox.Checked)
      {
        _NewInheritanceModificationFlags = InheritanceModificationFlags.Set;
      }
      else
      {
        // Unchecking asks how to leave inheritance: Copy returns Yes and maps to ResetAndCopy,
        // Remove returns No and maps to Reset. Example: stored Set, the user unchecks and picks
        // Copy, the pending value becomes ResetAndCopy, InheritanceFlagsChanged is true and Save
        // is enabled.
        using (InheritanceChangeForm inheritanceChangeForm = new InheritanceChangeForm())
        {
          switch (inheritanceChangeForm.ShowDialog())
          {
            case DialogResult.Yes:
              _NewInheritanceModificationFlags = InheritanceModificationFlags.ResetAndCopy;
              break;
            case DialogResult.No:
              _NewInheritanceModificationFlags = InheritanceModificationFlags.Reset;
              break;
            case DialogResult.Cancel:
              // Re-checking re-enters this handler with Checked true, which sets Set and
              // updates the buttons. The return skips a second update.
              _InheritACLFromParentCheckBox.Checked = true;
              return;
          }
        }
      }
      _UpdateButtonsState();
    }

    private void _PotentialOwnerList_SelectionChanged(object sender, EventArgs e)
    {
      _UpdateButtonsState();
    }

    private void _ButtonOK_Click(object sender, EventArgs e)
    {
      _ButtonSaveChanges_Click(sender, e);
      // Setting DialogResult closes the modal form. Save catches and shows its own errors, so the
      // form closes with OK even when a save step threw.
      this.DialogResult = DialogResult.OK;
    }

    private void _ButtonSaveChanges_Click(object sender, EventArgs e)
    {
      try
      {
        // Steps run in the order owner, inheritance, parent. An exception skips the remaining
        // steps while the earlier ones stay applied on the server, and the catch below only shows
        // it.
        using (new SystemWaitCursor())
        {
          if (!_NewObjectOwnerOID.IsEmptyOrUnspecified() && !_NewObjectOwnerOID.IsEquals(_OldObjectOwnerOID))
          {
            _ObjectAccessControlManager.SetOwner(_Object.Id, _NewObjectOwnerOID);
            _OldObjectOwnerOID = _NewObjectOwnerOID;
            // Clears the pending owner and reads the owner back from the server, so the box shows
            // the stored login rather than the chosen one.
            _NewObjectOwnerOID = OID.Unspecified;
            _OldObjectOwnerOID = _ObjectAccessControlManager.GetOwner(_Object.Id);
            _FillCurrentOwnerTextBox(_OldObjectOwnerOID);
          }
          if (InheritanceFlagsChanged)
          {
            _ObjectAccessControlManager.ChangeInheritance(
                                             _Object.Id,
                                             _NewInheritanceModificationFlags);
            // Copying the pending flags into the stored ones makes InheritanceFlagsChanged false,
            // so a second Save does not repeat ChangeInheritance.
            _CurrentInheritanceModificationFlags = _NewInheritanceModificationFlags;
            this._ReloadACLList = true;
          }

          DS.OID resultParentOID = OID.Unspecified;
          if (_ChangedParentOID(out resultParentOID) && (!resultParentOID.IsEquals(_ParentOID)))
          {
            _ObjectAccessControlManager.SetParent(_Object.Id, resultParentOID);

            // Making the box read-only again and refilling it with the display name ends editing,
            // and _ChangedParentOID then returns false at once.
            _TextBoxParent.ReadOnly = true;
            _ParentOID = resultParentOID;
            _FillParent(resultParentOID);
          }

          // Recomputed after the stored fields were updated; with nothing left pending, Save is
          // disabled.
          _UpdateButtonsState();
        }
      }
      catch (Exception exc)
      {
        ExceptionForm.ShowException(this, exc.Message, exc.ToString(), Properties.Resources.ACLManagmentMessageBoxCaption);
      }
    }

    private void _ChangeOwnerButton_Click(object sender, EventArgs e)
    {
      using (new SystemWaitCursor())
      {
        using (ChooseActorsForm chooseActorsForm = new ChooseActorsForm())
        {
          // Only users can be chosen, one at a time, and the administrator account is listed too;
          // only the first selected OID is used below.
          chooseActorsForm.ActorsListEx.SelectionProvider.SelectionMode = SelectionModeEnum.SingleSelect;

          chooseActorsForm.ActorsListEx.ActorsVisibility = ActorsListEx.ActorsVisibilityEnum.User;
          chooseActorsForm.ActorsListEx.HideAdministrator = false;
          chooseActorsForm.ActorsListEx.Load(this._Object.Session);

          UserInfo[] infos = _AccessControlManager.UserManagment.GetUserInfos(new DS.OID[1] { _OldObjectOwnerOID });
          // If the current owner's account is disabled, or has no account options at all, disabled
          // users are shown so that the stored owner appears in the list and can be preselected
          // below.
          if (((infos[0].AccountOptions & AccountOptions.Disabled) != 0) || infos[0].AccountOptions == AccountOptions.None)
          {
            chooseActorsForm.ActorsListEx.ShowDisabledUsers = true;
            chooseActorsForm.ActorsListEx.SetShowDisabledUsersCheckState(true);
          }
          else
          {
            chooseActorsForm.ActorsListEx.ShowDisabledUsers = false;
            chooseActorsForm.ActorsListEx.SetShowDisabledUsersCheckState(false);
          }

          chooseActorsForm.ActorsListEx.SelectionProvider.SetSelection(new DS.OID[] { _OldObjectOwnerOID });

          // Cancel or closing the chooser leaves the pending owner unchanged.
          if (chooseActorsForm.ShowDialog(this) != DialogResult.OK) return;

          List<DS.OID> selectedOwnerOID = SelectionProviderHelper.GetSelectedOIDs(chooseActorsForm.ActorsListEx.SelectionProvider);
          //obwohl das Formular mit einem gültigen Wert geschlossen wurde, ist es sicherer nachzuprüfen ob eine gültige Selection vorliegt
          if (selectedOwnerOID.Count == 0) return;

          // Only records the choice and shows its login; SetOwner is called on Save.
          _NewObjectOwnerOID = selectedOwnerOID[0];
          _FillCurrentOwnerTextBox(_NewObjectOwnerOID);
          _UpdateButtonsState();
        }
      }
    }

    private void _ButtonChangeParent_Click(object sender, EventArgs e)
    {
      // Replaces the display name with the OID's string form for editing. Setting Text fires
      // TextChanged while the box is still read-only, so _ChangedParentOID returns false. After
      // unlocking, the text equals _ParentOID and counts as unchanged until the user edits it.
      string parentRT = _ParentOID.ToStringRepresentation();
      _TextBoxParent.Text = parentRT;
      _TextBoxParent.ReadOnly = false;
    }

    private bool _ChangedParentOID(out DS.OID resultParentOID)
    {
      resultParentOID = OID.Unspecified;
      // A read-only box means no parent edit is in progress.
      if (_TextBoxParent.ReadOnly) return false;

      string oidString = _TextBoxParent.Text;
      // Only non-blank text of exactly 40 characters is parsed. Shorter or longer text, as while
      // typing, yields false without an error dialog.
      if (!string.IsNullOrWhiteSpace(oidString) && oidString.Length == 40)
      {
        try
        {
          DS.OID newOID = OID.FromString(oidString);
          // Text equal to the stored parent is not a change.
          if (this._ParentOID.IsEquals(newOID)) return false;

          resultParentOID = newOID;
          return true;
        }
        catch (Exception exc)
        {
          // Parse errors are shown and treated as no change, leaving resultParentOID at
          // Unspecified.
          ExceptionForm.ShowException(exc);
          return false;
        }
      }
      else
      {
        return false;
      }
    }

    private void _TextBoxParent_TextChanged(object sender, EventArgs e)
    {
      // Each keystroke re-evaluates whether the typed parent differs from the stored one.
      _UpdateButtonsState();
    }
    #endregion

    #region Designer
    private IContainer components;
    private Button _ButtonSaveChanges;
    private Button _ButtonCancel;
    private Button _ButtonOK;
    private GroupBox _PermissionsGroupBox;
    private CheckBox _InheritACLFromParentCheckBox;
    private Button _ChangeOwnerButton;
    private TextBox _CurrentOwnerTextBox;
    private Label _CurrentOwnerObjectLabel;
    private Label _LabelParent;
    private TextBox _TextBoxParent;
    private Button _ButtonChangeParent;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// _TextBoxParent starts read-only, which _ChangedParentOID relies on to ignore the box until
    /// Change Parent is clicked. _ButtonCancel closes through its DialogResult without saving,
    /// while _ButtonOK closes only through its handler.
    /// </summary>
    private void InitializeComponent()
    {
      ComponentResourceManager resources = new ComponentResourceManager(typeof(AdvancedACLForm));
      this._ButtonSaveChanges = new Button();
      this._ButtonCancel = new Button();
      this._ButtonOK = new Button();
      this._PermissionsGroupBox = new GroupBox();
      this._ButtonChangeParent = new Button();
      this._LabelParent = new Label();
      this._TextBoxParent = new TextBox();
      this._ChangeOwnerButton = new Button();
      this._CurrentOwnerTextBox = new TextBox();
      this._CurrentOwnerObjectLabel = new Label();
      this._InheritACLFromParentCheckBox = new CheckBox();
      this._PermissionsGroupBox.SuspendLayout();
      this.SuspendLayout();
      // 
      // _ButtonSaveChanges
      // 
      resources.ApplyResources(this._ButtonSaveChanges, "_ButtonSaveChanges");
      this._ButtonSaveChanges.Name = "_ButtonSaveChanges";
      this._ButtonSaveChanges.UseVisualStyleBackColor = true;
      this._ButtonSaveChanges.Click += new EventHandler(this._ButtonSaveChanges_Click);
      // 
      // _ButtonCancel
      // 
      resources.ApplyResources(this._ButtonCancel, "_ButtonCancel");
      this._ButtonCancel.DialogResult = DialogResult.Cancel;
      this._ButtonCancel.Name = "_ButtonCancel";
      this._ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // _ButtonOK
      // 
      resources.ApplyResources(this._ButtonOK, "_ButtonOK");
      this._ButtonOK.Name = "_ButtonOK";
      this._ButtonOK.UseVisualStyleBackColor = true;
      this._ButtonOK.Click += new EventHandler(this._ButtonOK_Click);
      // 
      // _PermissionsGroupBox
      // 
      resources.ApplyResources(this._PermissionsGroupBox, "_PermissionsGroupBox");
      this._PermissionsGroupBox.Controls.Add(this._ButtonChangeParent);
      this._PermissionsGroupBox.Controls.Add(this._LabelParent);
      this._PermissionsGroupBox.Controls.Add(this._TextBoxParent);
      this._PermissionsGroupBox.Controls.Add(this._ChangeOwnerButton);
      this._PermissionsGroupBox.Controls.Add(this._CurrentOwnerTextBox);
      this._PermissionsGroupBox.Controls.Add(this._CurrentOwnerObjectLabel);
      this._PermissionsGroupBox.Controls.Add(this._InheritACLFromParentCheckBox);
      this._PermissionsGroupBox.Name = "_PermissionsGroupBox";
      this._PermissionsGroupBox.TabStop = false;
      // 
      // _ButtonChangeParent
      // 
      resources.ApplyResources(this._ButtonChangeParent, "_ButtonChangeParent");
      this._ButtonChangeParent.Name = "_ButtonChangeParent";
      this._ButtonChangeParent.UseVisualStyleBackColor = true;
      this._ButtonChangeParent.Click += new EventHandler(this._ButtonChangeParent_Click);
      // 
      // _LabelParent
      // 
      resources.ApplyResources(this._LabelParent, "_LabelParent");
      this._LabelParent.Name = "_LabelParent";
      // 
      // _TextBoxParent
      // 
      resources.ApplyResources(this._TextBoxParent, "_TextBoxParent");
      this._TextBoxParent.Name = "_TextBoxParent";
      this._TextBoxParent.ReadOnly = true;
      this._TextBoxParent.TextChanged += new EventHandler(this._TextBoxParent_TextChanged);
      // 
      // _ChangeOwnerButton
      // 
      resources.ApplyResources(this._ChangeOwnerButton, "_ChangeOwnerButton");
      this._ChangeOwnerButton.Name = "_ChangeOwnerButton";
      this._ChangeOwnerButton.UseVisualStyleBackColor = true;
      this._ChangeOwnerButton.Click += new EventHandler(this._ChangeOwnerButton_Click);
      // 
      // _CurrentOwnerTextBox
      // 
      resources.ApplyResources(this._CurrentOwnerTextBox, "_CurrentOwnerTextBox");
      this._CurrentOwnerTextBox.Name = "_CurrentOwnerTextBox";
      this._CurrentOwnerTextBox.ReadOnly = true;
      // 
      // _CurrentOwnerObjectLabel
      // 
      resources.ApplyResources(this._CurrentOwnerObjectLabel, "_CurrentOwnerObjectLabel");
      this._CurrentOwnerObjectLabel.Name = "_CurrentOwnerObjectLabel";
      // 
      // _InheritACLFromParentCheckBox
      // 
      resources.ApplyResources(this._InheritACLFromParentCheckBox, "_InheritACLFromParentCheckBox");
      this._InheritACLFromParentCheckBox.Name = "_InheritACLFromParentCheckBox";
      this._InheritACLFromParentCheckBox.UseVisualStyleBackColor = true;
      this._InheritACLFromParentCheckBox.CheckedChanged += new EventHandler(this._InheritACLFromParentCheckBox_CheckedChanged);
      // 
      // AdvancedACLForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this._PermissionsGroupBox);
      this.Controls.Add(this._ButtonSaveChanges);
      this.Controls.Add(this._ButtonCancel);
      this.Controls.Add(this._ButtonOK);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "AdvancedACLForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this._PermissionsGroupBox.ResumeLayout(false);
      this._PermissionsGroupBox.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
