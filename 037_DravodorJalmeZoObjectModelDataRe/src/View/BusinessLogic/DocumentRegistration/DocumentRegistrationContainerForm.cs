/*
 * Shows a document's registration records in a grid and lets the user register the document.
 * CreateObject runs RegisterDocument. It first checks whether a record already exists for the
 * acting user's registration department. If not, it opens a modal form for a new record that is
 * linked to the document. Subscribers to DocumentRegistered are kept in _documentRegistered and
 * attached to a registration form in one of two ways: to an inplace one when the container
 * activates, or to the modal one before it is shown. Shutdown detaches them, removes the grid key
 * handler and clears the cached group check.
 */
using System;
using System.Windows.Forms;
using DS;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.PreviewInplaceContainerForm;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using SourceGrid;
using Schema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DocumentRegistration
{
  public class DocumentRegistrationContainerForm : PreviewInplaceContainerForm,
    IDocumentRegistrationContainerForm
  {
    /// <summary>
    /// Module name passed to RegistrationManager's InterfaceHolder, together with the interface's
    /// full type name, to locate IRegistrationManager.
    /// </summary>
    protected const string BusinessLogicExternalModuleName = "Бизнес-логика";
    public static readonly string UniqueName = typeof(DocumentRegistrationContainerForm).ToString();
    private System.ComponentModel.IContainer components;
    #region IPluginComponent Modification
    /// <summary>
    /// Designer components are released only on an explicit Dispose, not from a finalizer, before
    /// the base class cleans up.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion
    #region Designer

    private void InitializeComponent()
    {
      this.SuspendLayout();
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "DocumentRegistrationContainerForm";
      this.Size = new System.Drawing.Size(483, 408);
      this.ResumeLayout(false);
    }

    #endregion

    #region Constructors

    public DocumentRegistrationContainerForm()
    {
      InitializeComponent();
    }

    #endregion  

    #region IObjectContainer Members

    public override IAttributeDescriptionHolder ContainerAttribute
    {
      get
      {
        // Null while no document is loaded; otherwise the document's RegistrationRecords
        // attribute, which RegisterDocument passes as the parent attribute of the new record form.
        return ObjectHolder == null ? null : ObjectHolder[Schema.Document.Attributes.RegistrationRecords.Tag].Attribute;
      }
    }
    #endregion //IObjectContainer Members

    #region Private Members

    /// <summary>
    /// Null means not yet queried. Shutdown resets it, so the next use asks the access control
    /// manager again.
    /// </summary>
    private bool? _isUserRegistrator;
    private bool IsUserRegistrator
    {
      get
      {
        if (_isUserRegistrator.HasValue)
          return _isUserRegistrator.Value;

        // Only one group is asked about, so result[0] is the answer. This needs a loaded
        // ObjectHolder.
        bool[] result = ObjectHolder.Session.AccessControlManager.UserManagment.IsUserInGroups(
          ObjectHolder.Session.ActAsUserOID, new OID[] { Schema.Groups.Registrators });

        _isUserRegistrator = result[0];

        return _isUserRegistrator.Value;
      }
    }

    private InterfaceHolder<IRegistrationManager> _RegistrationManager;
    private InterfaceHolder<IRegistrationManager> RegistrationManager
    {
      get
      {
        if (_RegistrationManager == null)
        {
          // Created once and bound to the session current at first use; the session is not
          // reassigned later.
          _RegistrationManager = new InterfaceHolder<IRegistrationManager>(
            BusinessLogicExternalModuleName, typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.IRegistrationManager).FullName);
          _RegistrationManager.Session = ObjectHolder.Session;
        }
        return _RegistrationManager;
      }
    }

    private IRegistrationManager _RegistrationManagerInterface;
    private IRegistrationManager RegistrationManagerInterface
    {
      get
      {
        if (_RegistrationManagerInterface == null)
          _RegistrationManagerInterface = RegistrationManager.Interface;

        return _RegistrationManagerInterface;
      }
    }
    protected override string FormUniqueName
    {
      get
      {
        return DocumentRegistrationContainerForm.UniqueName;
      }
    }
    private IDocumentRegistrationForm _DocumentRegistrationForm;
    private IDocumentRegistrationForm DocumentRegistrationForm
    {
      get
      {
        if (_DocumentRegistrationForm != null)
          return _DocumentRegistrationForm;

        // The loop does not break, so the last inplace form whose control implements
        // IDocumentRegistrationForm wins. The result is cached only when found, so later calls
        // retry while it is null.
        if (ObjectContainerControl != null && ObjectContainerControl.FormsSupport != null && ObjectContainerControl.FormsSupport.CurrentInplaceForm != null)
        {
          IDocumentRegistrationForm doc = null;
          foreach (IInplaceFormView inplaceFormView in ObjectContainerControl.FormsSupport.CurrentInplaceForm)
          {
            doc = inplaceFormView.InplaceForm.Control as IDocumentRegistrationForm;
            if (doc != null)
              _DocumentRegistrationForm = doc;
          }
        }
        return _DocumentRegistrationForm;
      }
    }

    private DocumentRegisteredEventHandler _documentRegistered;
    #endregion Private Members

    #region Protected Methods
    public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
    {
      base.InstallInContainerComplete(inplaceFormView);
    }
    /// <summary>
    /// Finds the first inplace form of the window that implements IDocumentRegistrationForm. It
    /// throws when the window is not an IDefaultWindowForm or holds no such form. Stored
    /// subscribers are then forwarded so events from the modal form reach this container's
    /// listeners.
    /// </summary>
    protected override void BeforeFormShowModal(IWindowForm windowForm)
    {
      IDocumentRegistrationForm rf = null;
      IDefaultWindowForm dwf = windowForm as IDefaultWindowForm;
      if (dwf != null)
        foreach (IInplaceFormView formView in dwf.InplaceFormCollectionContainer)
        {
          rf = formView.InplaceForm as IDocumentRegistrationForm;
          if (rf != null) break;
        }

      if (rf == null)
        throw new InvalidOperationException("Opened form not supports IDocumentRegisterForm interface.");

      if (_documentRegistered != null)
        rf.DocumentRegistered += _documentRegistered;

    }
    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();
      // Added on each activation and removed in Shutdown with an equal delegate of the same
      // method.
      ObjectContainerControl.DataGridView.KeyDown += new KeyEventHandler(DataGridView_KeyDown);

      // An unsaved document gets no event wiring to an inplace registration form.
      if (IsNew)
        return;      

      if (DocumentRegistrationForm != null && _documentRegistered != null)
      {
        DocumentRegistrationForm.DocumentRegistered += _documentRegistered;
      }
    }

    void DataGridView_KeyDown(object sender, KeyEventArgs e)
    {
      // The Delete key in the grid goes straight to the reference-deletion action.
      if (e.KeyCode == Keys.Delete)
        ActionDeleteObjectsReferences_Perform();      
    }

    protected override void InitializeActionsButtons()
    {
      base.InitializeActionsButtons();

      // The inherited create and open actions get registration-specific text and images from
      // Resource.
      _ActionCreateObject.Text = 
        Resource._ActionAdd_Text;
      _ActionCreateObject.Description = 
        Resource._ActionAdd_Text;
      _ActionCreateObject.Image = 
        Resource.ImageЗарегистрировать_документ;

      _ActionOpenObject.Text = 
        Resource._ActionWritingInAffair_Text;
      _ActionOpenObject.Description = 
        Resource._ActionWritingInAffair_Text;
      _ActionOpenObject.Image = 
        Resource.ImageИзменить_регистрационный_номер;      
    }

    protected override void UpdateActionsButtons()
    {
      base.UpdateActionsButtons();

      // The delete-reference action is always hidden. Create is enabled only on saved documents
      // whose acting user is in the Registrators group; new documents keep the base state.
      _ActionDeleteReference.Visible = false;

      if (IsNew)
        return;

      _ActionCreateObject.Enabled = IsUserRegistrator; 
    }  

    public override void Shutdown()
    {
      base.Shutdown();       
      // Unsubscribes a handler that is equal to the one added in ActivateRoutine.
      ObjectContainerControl.DataGridView.KeyDown -= new KeyEventHandler(DataGridView_KeyDown);
      if (_DocumentRegistrationForm != null && _documentRegistered != null)
        _DocumentRegistrationForm.DocumentRegistered -= _documentRegistered;
      // Forces a fresh group membership query after the next activation.
      _isUserRegistrator = null;
    }    
    public override Control Control
    {
      get
      {
        return this;
      }
    }

    /// <summary>
    /// Counts registration records of the current document whose department equals departmentOID.
    /// Example: three records, two in that department, give recordsCount 2 and true. Null or empty
    /// info gives 0 and false.
    /// </summary>
    private bool _IsRegRecordExists(OID departmentOID, out int recordsCount)
    {
      recordsCount = 0;
      IRegistrationManager regManager = RegistrationManager.Interface;
      // One document OID and one combined field mask are requested, so only infos[0] is examined.
      RegistrationInfo[] infos = regManager.GetDocumentRegistrationInfo(new OID[] { ObjectHolder.Id },
        new RegistrationInfoFields[] { RegistrationInfoFields.LinkedDocument | RegistrationInfoFields.RegistrationRecordInfo });
      if (infos == null || infos.Length == 0 || infos[0] == null 
        || infos[0].RegistrationRecordInfo == null || infos[0].RegistrationRecordInfo.Length == 0)
        return false;
      for (int i = 0; i < infos[0].RegistrationRecordInfo.Length; i++)
      {
        if (Dravodor.JalmeZo.ApplicationServer.Converters.OID.Equals(departmentOID, infos[0].RegistrationRecordInfo[i].DepartmentOID))
          recordsCount++;
      }

      if (recordsCount > 0)
        return true;

      return false;
    }

    /// <summary>
    /// The success flag from RegisterDocument is discarded here.
    /// </summary>
    public override void CreateObject()
    {
      RegisterDocument();
    }    

    /// <summary>
    /// Returns true only when the modal form saved the new record. It returns false in three cases:
    /// no document is loaded, the user's department already has a record, or the form closes
    /// without saving.
    /// </summary>
    public bool RegisterDocument()
    {

      if (ObjectHolder == null)
      {
        MessageBox.Show(
          Resource.ReferenceToDocumentNotSet_Msg,
          Resource.DocumentRegistrationContainerForm_Name,
          MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
        return false;
      }

      // The duplicate check is skipped, and registration goes ahead, when the acting user has no
      // RegDepartment value.
      OID userOID = ObjectHolder.Session.AccessControlManager.RoleManager.ActAsUserOID;

      // The user holder is disposed as soon as the duplicate check ends.
      using (IObjectHolder userHolder = ObjectHolder.Session.OpenObject(userOID))
      {
        if (userHolder != null)
        {
          IObjectPropertyHolder oph = userHolder[Schema.RegistrationRecord.Attributes.RegDepartment.Tag];
          if (oph != null && oph.Exists)
          {
            int regCount;
            bool res = _IsRegRecordExists(oph.OID, out regCount);
            if (res)
            {
              MessageBox.Show(
                Resource.DocumentAlreadyRegistered_Msg,
                Resource.DocumentRegistrationContainerForm_Name,
                MessageBoxButtons.OK,
                MessageBoxIcon.Information); 
              return false;
            }
          }        
        }
      }

      IObjectHolder newObjectHolder;
      // One category is requested, so index 0 is its description.
      ICategoryDescriptionHolder categoryDescriptionHolder = ObjectHolder.Session.CategoriesManager.GetCategories(
        new OID[] { Schema.RegistrationRecord.Category.OID })[0];

      IWindowForm windowForm = FormManager.CreateNewForm(
        ObjectHolder,
        ContainerAttribute,
        categoryDescriptionHolder,
        this,
        false,
        out newObjectHolder);
      try
      {
        if (windowForm == null)
          throw new InvalidOperationException("Opened form not supports IWindowForm interface.");

        // Subscribers must be attached before ShowModal, because registration happens inside the
        // modal loop. It throws if the window has no registration form.
        BeforeFormShowModal(windowForm);

        // Links the new record to this document before the user sees it.
        newObjectHolder[Schema.RegistrationRecord.Attributes.LinkedDocument.Tag].OID = ObjectHolder.Id;

        System.Configuration.IPersistComponentSettings persistableComponentSettings =
          windowForm as System.Configuration.IPersistComponentSettings;

        if (persistableComponentSettings != null)
        {
          // Window settings are stored under this container's type name, so every form opened from
          // it shares one saved layout.
          persistableComponentSettings.SettingsKey = this.GetType().FullName;
          persistableComponentSettings.LoadComponentSettings();
        }

        windowForm.ShowModal();

        if (persistableComponentSettings != null)
          persistableComponentSettings.SaveComponentSettings();

        // IsNew turning false after the modal closes means the record was saved.
        return !newObjectHolder.IsNew;
      }
      finally
      {
        // In finally, so the window is disposed even when BeforeFormShowModal or the linking step
        // throws.
        if(windowForm != null) ((IDisposable)windowForm).Dispose();
      }
    }  

    protected override string DeleteObjectsMessageBoxText
    {
      get
      {
        // Plural text when more than one row is selected.
        if (ObjectContainerControl.Selection.GetSelectedRowCount() > 1)
          return Resource.DeleteRegistrations;
        
        return Resource.DeleteRegistration;        
      }
    }

    protected override string DeleteObjectsMessageBoxCaption
    {
      get
      {
        return Resource.DocumentRegistrationContainerForm_Name; 
      }
    }



    /// <summary>
    /// Synchronized accessors lock on the instance. Handlers are copied onto registration forms
    /// only in ActivateRoutine or BeforeFormShowModal, so adding one later does not reach a form
    /// that is already wired.
    /// </summary>
    public event DocumentRegisteredEventHandler DocumentRegistered
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      add
      {
        _documentRegistered += value;
      }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
      remove
      {
        _documentRegistered -= value;
      }
    }



    /// <summary>
    /// Has an event-handler signature, so a button's Click can be bound directly to the inherited
    /// create action.
    /// </summary>
    public void DoRegisterDocument(object sender, EventArgs e)
    {
      ActionCreateObject_Perform();
    }

    #endregion //Protected Methods   

  }
}
