/*
 * A modal dialog that edits one object's access-control list through an embedded ACL management
 * control, which it drives only through that control's IPersistObject interface. Callers must call
 * Load with the object holder first and then ShowModal, which hands the object to the control,
 * raises OnBeforeShow and shows the dialog. The control's dirty flag keeps the Save Changes button
 * in step. SaveObject writes only pending edits and sets WasSaved after any save that did not
 * fail.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.Data;
using DS;
using Dravodor.FUIS;
using System.ComponentModel;
using Dravodor.FUIS.ErrorUI;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl
{
  public partial class SetupObjectACLForm : Form,
    ISetupObjectACLForm, IObjectSite
  {
    /// <summary>
    /// Persistence view of the embedded ACL control, resolved once in the constructor; SaveObject
    /// and the dirty handler rely on it being non-null.
    /// </summary>
    IPersistObject _ObjectACLManagmentPersist;
    /// <summary>
    /// Object whose ACL is edited; set once by Load, and while it is null ShowModal throws and the
    /// clipboard button does nothing.
    /// </summary>
    IObjectHolder _ObjectToSetupALC = null;


    public SetupObjectACLForm()
    {
      InitializeComponent();
      View.FontApplier.ApplyFont(this);

      // The constructor throws if the control lacks IPersistObject, so later uses of this field
      // need no null check.
      _ObjectACLManagmentPersist = _ObjectACLManagment as IPersistObject;
      if (_ObjectACLManagmentPersist == null)
      {
        throw new ApplicationException("Component ObjectACLManagment did'n supported IPersistObject interface");
      }

      _ObjectACLManagmentPersist.DirtyChanged += new EventHandler(_ObjectACLManagmentPersist_DirtyChanged);
    }

    void _ObjectACLManagmentPersist_DirtyChanged(object sender, EventArgs e)
    {
      // Save Changes is enabled only while the control holds unsaved edits.
      _ButtonSaveChanges.Enabled = _ObjectACLManagmentPersist.Dirty;
    }

    #region ISetupObjectACLForm Members
    /// <summary>
    /// Becomes true after any save in this dialog that did not return Failed; nothing here sets it
    /// back to false.
    /// </summary>
    public bool WasSaved { get; protected set; }
    #endregion

    #region IWindowForm Members

    public Icon FormIcon
    {
      get
      {
        // The form exposes no icon, and the setter discards any value.
        return null;
      }
      set
      {
        // Nothing 
      }
    }

    public void Load(IObjectHolder objectToSetupALC)
    {
      if (objectToSetupALC == null)
      {
        throw new ArgumentNullException("objectToSetupALC");
      }

      // A second Load on the same instance throws, so each form serves a single object.
      if (_ObjectToSetupALC != null)
        throw new InvalidOperationException();

      _ObjectToSetupALC = objectToSetupALC;

      Text = string.Format(Resource.PermissonsSettings, _ObjectToSetupALC.DisplayName);
      // Calls the dirty handler directly so the Save Changes button matches the control's current
      // state before the dialog opens.
      _ObjectACLManagmentPersist_DirtyChanged(this, EventArgs.Empty);
    }

    void Plugins.Forms.IWindowForm.Show()
    {
      base.Show();
    }

    void Plugins.Forms.IWindowForm.Show(IWin32Window parent)
    {
      Show(parent);
    }

    void Plugins.Forms.IWindowForm.Activate()
    {
      Activate();
    }
    #endregion


    #region IForm Members

    public DialogResult ShowModal()
    {
      return ShowModal(null);
    }

    public DialogResult ShowModal(IWin32Window parent)
    {
      if (_ObjectToSetupALC == null)
      {
        throw new InvalidOperationException("Call ISetupObjectACLForm.Load before you call IForm.ShowModal");
      }

      // The object is passed to the ACL control here, not in Load, so its data is loaded just
      // before display, with this form as the site.
      _ObjectACLManagmentPersist.LoadObject(_ObjectToSetupALC, null, this);

      _ToolTip.SetToolTip(_ButtonCopyToClipboard,  Resource.ACLInformationClipboardCopyHint);

      _RiseOnBeforeShow();
      // Blocks until the dialog closes; Cancel closes through the DialogResult set on its button,
      // OK through _ButtonOK_Click.
      return ShowDialog(parent);
    }

    public event System.EventHandler OnBeforeShow;
    void _RiseOnBeforeShow()
    {
      if (OnBeforeShow != null)
      {
        OnBeforeShow(this, EventArgs.Empty);
      }
    }

    public Form Form
    {
      get
      {
        return this;
      }
    }

    #endregion

    #region IObjectSite Members

    public void SetSite(IViewSite formSite)
    {
    }
    #endregion

    #region IObjectShutdownService Members

    public void Shutdown()
    {
      // nothing
    }

    public Plugins.Forms.ShutdownStatus QueryShutdown(Plugins.Forms.ShutdownMode shutdownMode)
    {
      return Plugins.Forms.ShutdownStatus.Done;
    }

    #endregion

    #region IObjectShutdownServiceClient Members

    public event CancelEventHandler OnBeforeShutdown
    {
      // Both accessors discard the handler, so subscribers are never called.
      add { }
      remove { }
    }

    public event EventHandler OnAfterShutdown
    {
      add { }
      remove { }
    }


    #endregion




    #region ISaveObject Members

    /// <summary>
    /// Тут удалять некого :(
    /// </summary>
    public ActionStatus DeleteObject()
    {
      return ActionStatus.Done;
    }


    public ActionStatus SaveObject()
    {
      // With no pending edits the save counts as Done, so OK closes without touching storage.
      if (! _ObjectACLManagmentPersist.Dirty)
        return ActionStatus.Done;

      ActionStatus result = ActionStatus.Failed;

      using (new Dravodor.FUIS.SystemWaitCursor())
      {
        var persist = _ObjectACLManagment as IPersistObject;
        if (persist != null)
        {
          result = persist.Save();
          // Any result other than Failed counts as success, so SaveCompleted runs and WasSaved is
          // set.
          if (result != ActionStatus.Failed)
          {
            persist.SaveCompleted();
            WasSaved = true;
          }
        }

        return result;
      }
    }

    #endregion

    /// <summary>
    /// Кнопка OK
    /// </summary>
    private void _ButtonOK_Click(object sender, EventArgs e)
    {
      // Setting DialogResult back to None keeps the modal dialog open after a failed save, so the
      // user can retry or cancel.
      if (SaveObject() == ActionStatus.Failed)
      {
        DialogResult = DialogResult.None;
        return;
      }
      DialogResult = DialogResult.OK;
    }

    private void _ButtonSaveChanges_Click(object sender, EventArgs e)
    {
      // The result is ignored and the dialog stays open either way.
      SaveObject();
    }

    public void SelectActor(OID actorOID)
    {
      _ObjectACLManagment.SelectActor(actorOID);
    }

    private void _ButtonCopyToClipboard_Click(object sender, EventArgs e)
    {
      try
      {
        if (_ObjectToSetupALC == null)
          return;

        var session = _ObjectToSetupALC.Session;
        // The gatherer reads from the session's object data and access control managers and builds
        // the text for the object's Id.
        ACLInfoGatherer aclGatherer = new ACLInfoGatherer(session.ObjectDataManager, session.AccessControlManager);

        Clipboard.SetText(aclGatherer.GetInformation(_ObjectToSetupALC.Id));
        MessageBox.Show(this, Resource.ACLInformationCopiedToClipboard,
            Resource.ACLInformationClipboardCopyHint, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch (Exception ex)
      {
        // Any failure, including a clipboard error, is shown in the error form instead of
        // propagating out of the click handler.
        ExceptionForm.ShowException(ex, Resource.ACLInformationClipboardCopyHint);
      }


    }


  }
}
