/*
 * Shows the digital signatures stored on an object and on the sub-objects chosen for verification
 * in a grid, and runs the sign, verify, export, import, delete and sign-attachment actions for
 * them. Init stores the session and object holder. The signatures container is opened lazily from
 * the root object plus its sub-objects, and the verifier is built lazily from that container's
 * object IDs. The verifier's events update CheckState and redraw the grid, and _AttachToGUI hands
 * the verifier's states to the column value provider. The container, verifier, CheckState and
 * FullCheckPerformed are shared through lock(this) because verifier handlers can run off the UI
 * thread, and Shutdown clears the cached fields before disposing everything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.AccessControl;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.Encryption.Schema;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.UserSettings;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.DigitalSignature.Plugin.Extract;
using Dravodor.JalmeZo.DigitalSignature.Plugin.Verification;
using Dravodor.JalmeZo.DigitalSignature.Sign;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DigitalSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Utils;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Mailing;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Views;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.AccessControl.AccessDenied;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Attachment;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm;
using Dravodor.FUIS;
using Dravodor.FUIS.Controls.AdditionalInformation;
using Dravodor.FUIS.ErrorUI;
using Dravodor.TemplateLibrary;
using String = System.String;
using Object = System.Object;
using DS;
using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;
using AdditionalInformationControlHelper = Dravodor.FUIS.Controls.AdditionalInformation.AdditionalInformationControlHelper;
using Groups = Dravodor.JalmeZo.ExternalModules.DigitalSignature.Schema.Groups;
using DisplayFlags = Dravodor.JalmeZo.ObjectModel.Data.Views.DisplayFlags;
using Dravodor.JalmeZo.Cryptography.Inter;
using AccessDenied = Dravodor.JalmeZo.ApplicationServer.AccessControl.AccessDenied;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;

namespace Dravodor.JalmeZo.DigitalSignature.Plugin
{
  /// <summary>
  /// Форма отображения подписей объекта
  /// </summary>
  [CLSCompliant(false)]
  public class DigitalSignatureInplaceForm : JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.ObjectContainerInplaceForm,
    IDigitalSignatureInplaceForm
  {
    /// <summary>
    /// размер буфера для чтения
    /// </summary>
    private const int _BUFF_SIZE = 256 * 1024;

    /// <summary>
    /// Name of the license value read by _IsDigitalSignatureInLicense; a missing, empty or
    /// non-Boolean value counts as unlicensed.
    /// </summary>
    private const string EDMSDigitalSignature = "EDMS_DigitalSignature";

    /// <summary>
    /// Доступность ЭЦП на основании лицензии
    /// </summary>
    private bool? _DigitalSignatureAvailable = null;

    /// <summary>
    /// Set only when the verifier reports that every signature has been checked, and cleared by
    /// _DisposeAll; SignaturesValid uses it to avoid restarting a check after a complete run ended
    /// in a non-valid state.
    /// </summary>
    private bool _FullCheckPerformed = false;

    /// <summary>
    /// Сессия с сервером
    /// </summary>
    private IJalmeZoSession _Session = null;

    /// <summary>
    /// Stored in Init and cleared in Shutdown; supplies the session, category and ID used by the
    /// lookups and actions below.
    /// </summary>
    private IObjectHolder _ObjectHolder = null;

    /// <summary>
    /// Cache behind _SignatureType; an empty or unspecified value means "not resolved", so a lookup
    /// that yields unspecified is repeated on every read.
    /// </summary>
    private DS.OID __SignatureTypeID;

    /// <summary>
    /// Провайдер значений объекта представления
    /// </summary>
    private DigitalSignatureViewColumnValueProvider _ColumnValueProvider = null;

    /// <summary>
    /// Хелпер для отображения предупреждений
    /// </summary>
    private AdditionalInformationControlHelper _WarningControlHelper = null;

    /// <summary>
    /// Created on first read of SignaturesContainer under lock; _DisposeObjectContainer disposes it
    /// and sets it to null so the next read reopens it with current contents.
    /// </summary>
    private IObjectContainer _SignaturesContainer = null;

    /// <summary>
    /// Read and written only through CheckState, which locks, because the verifier handlers test
    /// InvokeRequired and can therefore run on a worker thread.
    /// </summary>
    private SignatureState _CheckState = SignatureState.None;

    /// <summary>
    /// Becomes true only after the signature manager's Initialize succeeds; extract and delete
    /// return early and the extract button stays hidden while it is false.
    /// </summary>
    private bool _Initialized = false;

    /// <summary>
    /// Both flags come from the default crypto provider in _InitializProvider; either one being
    /// true is enough for the extract button to be considered.
    /// </summary>
    private bool _ProviderAllowsSingleFileSignature = false;
    private bool _ProviderAllowsSeparateFileSignature = false;


    /// <summary>
    /// Keeps the value callers assign to SearchPanelVisible while the base panel itself is always
    /// forced hidden.
    /// </summary>
    private bool _BaseSearchPanelVisible = false;

    /// <summary>
    /// Built lazily with the container's object IDs at that moment, so signatures added later are
    /// checked only after the verifier is disposed and rebuilt.
    /// </summary>
    private IVerifier _Verifier = null;

    public DigitalSignatureInplaceForm()
    { }

    protected override string FormUniqueName
    {
      get
      {
        return "Dravodor.JalmeZo.DigitalSignature.Plugin.DigitalSignatureInplaceForm";
      }
    }

    /// <summary>
    /// Инициализация контрола
    /// </summary>
    /// <param name="objectHolder">Объект</param>
    /// <param name="objectSite">Объект для вызова действив</param>
    /// <param name="creation"></param>
    protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
    {
      // Base initialization runs first because the lookups below read base members such as the
      // action manager and the form collection container.
      base.Init(objectHolder, objectSite, creation);

      _Session = objectHolder.Session;
      _ObjectHolder = objectHolder;

      _AddGlobalMenuItems();

      // Set only by InstallInContainerComplete; while it is still null, no sign-attachment action
      // is offered in the attachments form.
      if (_AttachmentInplaceForm != null)
      {
        FUIS.Action actionSignAttachWithKeyName = _FindFUISActionByName(DigitalSignatureInplaceFormInfo.ActionSignAttachWithKeyName);
        if (actionSignAttachWithKeyName != null)
        {
          ActionManager actionMan = _AttachmentInplaceForm.ActionManager as ActionManager;
          // The FindAction check keeps the same action from being appended twice to the
          // attachments form's action manager.
          if (actionMan != null && actionMan.FindAction(DigitalSignatureInplaceFormInfo.ActionSignAttachWithKeyName) == null)
            actionMan.AppendAction(actionSignAttachWithKeyName);

          // Replaces the attachments form's additional actions with a one-element array; the
          // context-menu handler then toggles the action's Enabled state from the attachment
          // selection.
          _AttachmentInplaceForm.AdditionalActions = (new FUIS.Action[] { actionSignAttachWithKeyName });
          _AttachmentInplaceForm.BeforeShowContextMenu += _AttachmentInplaceForm_BeforeShowContextMenu;
        }
      }
    }

    /// <summary>
    /// Offers the import-signed-file action to every sibling form that accepts external actions and
    /// is a document card; sibling forms of any other kind are skipped.
    /// </summary>
    private void _AddGlobalMenuItems()
    {
      IInplaceFormView[] inplaceFormViewArr = _GetInplaceFormView(base.InplaceFormCollectionContainer);

      if (inplaceFormViewArr == null || inplaceFormViewArr.Length == 0)
        return;

      for (int index = 0; index < inplaceFormViewArr.Length; index++)
      {
        IInplaceFormView inplaceFormView = inplaceFormViewArr[index];
        IObjectContainerInplaceFormExternalActions watcher = inplaceFormView.InplaceForm as IObjectContainerInplaceFormExternalActions;
        if (watcher == null)
          continue;

        if (inplaceFormView.InplaceForm is IDocumentCardInplaceForm)
        {
          FUIS.Action actionImportFile = _FindFUISActionByName(DigitalSignatureInplaceFormInfo.ActionImportDigitallySignedFile);
          watcher.AddExternalAction(actionImportFile);
        }
      }
    }

    /// <summary>
    /// Keeps only the container items that are inplace form views; returns an empty array, never
    /// null, when there are none.
    /// </summary>
    private IInplaceFormView[] _GetInplaceFormView(IInplaceFormCollectionContainer container)
    {
      List<IInplaceFormView> formView = new List<IInplaceFormView>();

      foreach (Object item in container)
      {
        IInplaceFormView fv = item as IInplaceFormView;
        if (fv != null)
          formView.Add(fv);
      }

      return formView.ToArray();
    }

    /// <summary>
    /// Resolves the signature type tied to the object's category once and caches it. For example,
    /// the first read with an unspecified cache calls GetAssociatedSignatureType(CategoryId), and
    /// later reads return that result unless it was empty.
    /// </summary>
    private DS.OID _SignatureType
    {
      get
      {
        if (__SignatureTypeID.IsEmptyOrUnspecified())
        {
          var manager = new SignatureType(_Session);
          __SignatureTypeID = manager.GetAssociatedSignatureType(_ObjectHolder.CategoryId);
        }
        return __SignatureTypeID;
      }
    }

    /// <summary>
    /// Wraps the view's current column value provider, passing the old one to the wrapper, and
    /// installs the wrapper; the null guard stops a second call from stacking another wrapper over
    /// the first.
    /// </summary>
    private void _InstallColumnValueProvider()
    {
      if (_ColumnValueProvider == null)
      {
        _ColumnValueProvider = new DigitalSignatureViewColumnValueProvider(base.ObjectContainerView,
          base.ObjectContainerView.ColumnValueProvider, this);
        base.ObjectContainerView.ColumnValueProvider = _ColumnValueProvider;
      }
    }

    /// <summary>
    /// Хелпер для отображения предупреждений
    /// </summary>
    public AdditionalInformationControlHelper WarningControlHelper
    {
      get
      {
        // Created once on first use; the font is applied to the warning control only at that
        // moment.
        if (_WarningControlHelper == null)
        {
          _WarningControlHelper = new AdditionalInformationControlHelper(this);
          FontApplier.ApplyFont(_WarningControlHelper.GetAdditionalInformationControl(AdditionalInformationImageType.Warning));
        }
        return _WarningControlHelper;
      }
    }

    private IObjectContainer SignaturesContainer
    {
      get
      {
        // SignatureVerifier also locks this and reads this property inside its lock; C# locks are
        // reentrant on the same thread, so the nested lock does not block.
        lock (this)
        {
          if (_SignaturesContainer == null)
            _SignaturesContainer = _GetSignaturesContainer();

          return _SignaturesContainer;
        }
      }
    }

    /// <summary>
    /// Lists the parent objects whose signatures are shown: the root object plus the sub-objects
    /// the helper selects for the signature type. Then it opens one container over the signatures
    /// property of all of them.
    /// </summary>
    private IObjectContainer _GetSignaturesContainer()
    {
      DS.OID rootOid = _ObjectHolder.Id;

      var helper = new SignatureHelper(_Session);
      // Keys use the OID equality comparer, so an object ID that appears both as root and as
      // sub-object is listed as a parent only once.
      var objectOIDs = new Dictionary<DS.OID, DS.OID>(OID.EqualityComparer.Instance) {
        {rootOid, rootOid}
      };

      DS.OID[] subobjects = helper.GetSubObjectsForVerifySignature(_ObjectHolder, _SignatureType);
      if (subobjects.Length > 0)
      {
        objectOIDs.FillDictionary(subobjects);
      }

      DS.OID[] realSubjectsOids = objectOIDs.GetKeyArray();
      return _Session.OpenMultiParentChildrenObjectsContainer(realSubjectsOids,
        JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.ObjectDigitalSignatures);
    }

    /// <summary>
    /// The view is detached before the container is disposed so the grid stops reading from it;
    /// clearing the field lets the next SignaturesContainer read reopen it.
    /// </summary>
    private void _DisposeObjectContainer()
    {
      base.ObjectContainerView.ObjectContainer = null;
      Disposable.TryDisposeAndClear(ref _SignaturesContainer);
    }

    /// <summary>
    /// Both arguments are ignored; the view is always bound to the signatures container.
    /// </summary>
    protected override IObjectContainer _GetObjectContainer(Boolean searchInSubObjects,
      IAttributeDescriptionHolder containerAttribute)
    {
      return SignaturesContainer;
    }

    /// <summary>
    /// Результат проверки состояния скроллера
    /// </summary>
    public SignatureState CheckState
    {
      // Locked because verifier completion writes this from the thread that raises the event,
      // while UI code reads it.
      get
      {
        SignatureState value = SignatureState.None;
        lock (this)
        {
          value = _CheckState;
        }
        return value;
      }
      internal set
      {
        lock (this)
        {
          _CheckState = value;
        }
      }
    }

    private bool FullCheckPerformed
    {
      get
      {
        bool value = false;
        lock (this)
        {
          value = _FullCheckPerformed;
        }
        return value;
      }
      set
      {
        lock (this)
        {
          _FullCheckPerformed = value;
        }
      }
    }

    /// <summary>
    /// Успешно ли прошла проверка подписей
    /// </summary>
    public bool SignaturesValid
    {
      // Returns the state as it is now and, as a side effect, starts a check when the state is not
      // Valid and no full check has finished. For example, with state None and no finished check,
      // it starts verification and returns false, and the completion event later reports the real
      // state. After a finished check that ended Invalid, it returns false without restarting.
      get
      {
        bool result = CheckState == SignatureState.Valid;
        if (!result)
        {
          if (!FullCheckPerformed)
            _StartSignatureCheck();
        }
        return result;
      }
    }

    /// <summary>
    /// Creation, reference appending, deletion and opening through the base container commands do
    /// nothing here, so the grid only lists signatures; deletion goes through the separate
    /// delete-signature action.
    /// </summary>
    public override void AppendObjectsReferences()
    { }

    public override void CreateObject()
    { }

    public override void DeleteSelectedObjects()
    { }

    protected override void DoDeleteSelectedObjects(bool moveToWasteBasket, params DS.OID[] objectOIDs)
    { }

    protected override void OpenOrChooseSelectedObjects()
    { }

    public override IAttributeDescriptionHolder ContainerAttribute
    {
      get
      {
        // Null until an object holder is bound; otherwise the category's digital-signatures
        // attribute.
        if (base.ObjectHolder == null)
          return null;

        return base.ObjectHolder.Category[ObjectWithDigitalSignatures.Attributes.DigitalSignatures.Tag];
      }
    }

    /// <summary>
    /// По хорошему это надо делать в наследниках от ObjectContainerInplaceForm
    /// </summary>
    public override bool VirtualityEnabled
    {
      // The getter always reports false while the setter still forwards to the base, so the value
      // stored in the base can differ from what this property returns.
      get
      {
        return false;
      }
      set
      {
        base.VirtualityEnabled = value;
      }
    }

    /// <summary>
    /// Вызывается из событий сервисных полей перед отрисовкой
    /// </summary>
    protected override void _UpdateActionsVisibility(Boolean containerByObjectReferences,
      Boolean isObjectCreationInContainerAllowed)
    {
    }

    protected override void UpdateActionsButtons()
    {
      // Nothing is updated while the form is inactive; _DoInvokeFireOnSignaturesVerified relies on
      // this check too.
      if (!Activated)
        return;

      // The base sets up its own buttons first; the generic container actions are then hidden one
      // by one because this form does not support them.
      base.UpdateActionsButtons();

      IAction action1 = _FindActionByName(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.CreateObject);
      if (action1 != null)
        action1.Visible = false;

      IAction action2 = _FindActionByName(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.DeleteObjectsReferences);
      if (action2 != null)
        action2.Visible = false;

      IAction action3 = _FindActionByName(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.OpenObjects);
      if (action3 != null)
        action3.Visible = false;

      IAction action4 = _FindActionByName(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.ManageVirtuality);
      if (action4 != null)
        action4.Visible = false;

      IAction action5 = _FindActionByName(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.PreviewManageButton);
      if (action5 != null)
        action5.Visible = false;

      IAction action6 = _FindActionByName(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.AppendReferences);
      if (action6 != null)
        action6.Visible = false;

      if (_ActionAdjustViewMenu != null)
        _ActionAdjustViewMenu.Visible = false;

      IAction action7 = _FindActionByName(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.SetReadFlag);
      if (action7 != null)
        action7.Visible = false;

      IAction action8 = _FindActionByName(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.MoveToFolder);
      if (action8 != null)
        action8.Visible = false;

      IAction action9 = _FindActionByName(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.SetUnreadFlag);
      if (action9 != null)
        action9.Visible = false;

      // Reading IsBusy creates the verifier, and through it the signatures container, if they do
      // not exist yet.
      bool busy = SignatureVerifier.IsBusy;

      IAction actionSignWithKeyName = _FindActionByName(DigitalSignatureInplaceFormInfo.ActionSignWithKeyName);
      if (actionSignWithKeyName != null)
      {
        // Signing and verifying need a saved object, no running verification and a license; the
        // same three conditions apply to both buttons.
        actionSignWithKeyName.Enabled = !IsNew && !busy && _IsDigitalSignatureInLicense;
      }

      IAction actionVerifySignatureWithKeyName = _FindActionByName(DigitalSignatureInplaceFormInfo.ActionVerifySignatureWithKeyName);
      if (actionVerifySignatureWithKeyName != null)
      {
        actionVerifySignatureWithKeyName.Enabled = !IsNew && !busy && _IsDigitalSignatureInLicense;
      }

      IAction actionExtractSignatureFile = _FindActionByName(DigitalSignatureInplaceFormInfo.ActionExtractSignatureName);
      if (actionExtractSignatureFile != null)
      {
        // Extraction also needs provider support for at least one storage mode and a successful
        // provider initialization; unlike sign and verify, the result sets Visible rather than
        // Enabled.
        bool allowExtractSignature = (_ProviderAllowsSingleFileSignature || _ProviderAllowsSeparateFileSignature)
          && !IsNew && !busy
          && _IsDigitalSignatureInLicense
          && _Initialized;

        if (allowExtractSignature)
        {
          // The export takes only rows with a separate signature file (the server's export reads
          // that file), so the same rows decide the button in either storage mode.
          DS.OID[] selRecords = _GetSeparateFileSelectedRecords();
          if (selRecords == null || selRecords.Length == 0)
          {
            allowExtractSignature = false;
          }
        }
        actionExtractSignatureFile.Visible = allowExtractSignature;
      }

      IAction actionImportDigitallySignedFile = _FindActionByName(DigitalSignatureInplaceFormInfo.ActionImportDigitallySignedFile);
      if (actionImportDigitallySignedFile != null)
      {
        // Import depends only on the object being saved; license and busy state are not checked
        // for it.
        actionImportDigitallySignedFile.Enabled = !IsNew;
      }

      IAction actionDeleteSignatureFile = _FindActionByName(DigitalSignatureInplaceFormInfo.ActionSignDeleteName);
      if (actionDeleteSignatureFile != null)
      {
        var visible = false;
        // IsUserInGroups returns one flag per requested group in the same order: index 0 is the
        // delete-signature-entries group and index 1 is administrators. Membership in either makes
        // the delete action visible, and the check asks the session on every button update.
        bool[] rights = _ObjectHolder.Session.IsUserInGroups(new DS.OID[] { Groups.RightDeleteDigitalSignatureEntriesInDocumentOID, Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.Objects.AdministratorsGroupOID });
        if (rights[0] || rights[1])
        {
          visible = true;
        }

        actionDeleteSignatureFile.Visible = visible;
      }

      base.ForceShowFormPreview = false;
    }

    /// <summary>
    /// Returns null while the action manager is not set, so callers check for null instead of
    /// catching.
    /// </summary>
    private IAction _FindActionByName(String name)
    {
      if (_ActionManager == null)
        return null;
      return _ActionManager.FindAction(name);
    }

    private FUIS.Action _FindFUISActionByName(String name)
    {
      if (_ActionManager == null)
        return null;
      return _ActionManager.FindFUISAction(name);
    }

    /// <summary>
    /// Returns null when nothing is selected. Otherwise it walks the selected indices until -1 and
    /// keeps each row whose separate signature file property exists, so the result can be an empty
    /// array. It asks the session for properties once per selected row, and the do-while can start
    /// at the first index because the row count was checked just above.
    /// </summary>
    private DS.OID[] _GetSeparateFileSelectedRecords()
    {
      ISelectionProvider3 selection = base.ObjectContainerView.Selection;
      if (selection == null || selection.GetSelectedRowCount() == 0)
      {
        return null;
      }

      var oidList = new List<DS.OID>();

      Int32 index = selection.GetFirstSelectedIndex();
      do
      {
        DS.OID oid = selection.GetObjectOID(index);

        var props = _Session.GetObjectProperties(oid, new DS.TPropertyTag[] {
          ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.DigitalSignature.Attributes.SeparateSignatureFile.Tag } );
        if (props != null && props.Length > 0 && props[0].Exists)
        {
          oidList.Add(oid);
        }

        index = selection.GetNextSelectedIndex(index);
      } while (index != -1);
      return oidList.ToArray();
    }

    /// <summary>
    /// Same selection walk as above, but every selected object ID is returned with no filtering;
    /// null when nothing is selected.
    /// </summary>
    private DS.OID[] _GetSelectedRecords()
    {
      ISelectionProvider3 selection = base.ObjectContainerView.Selection;
      if (selection == null || selection.GetSelectedRowCount() == 0)
      {
        return null;
      }

      var oidList = new List<DS.OID>();

      Int32 index = selection.GetFirstSelectedIndex();
      do
      {
        DS.OID oid = selection.GetObjectOID(index);

        oidList.Add(oid);

        index = selection.GetNextSelectedIndex(index);
      } while (index != -1);
      return oidList.ToArray();
    }

    /// <summary>
    /// Keeps the selected rows whose category is, or inherits from, the single-file signature
    /// category; one category lookup per row, and null when nothing is selected.
    /// </summary>
    private DS.OID[] _GetSingleFileSelectedRecords()
    {
      ISelectionProvider3 selection = base.ObjectContainerView.Selection;
      if (selection == null || selection.GetSelectedRowCount() == 0)
      {
        return null;
      }

      var oidList = new List<DS.OID>();

      Int32 index = selection.GetFirstSelectedIndex();
      do
      {
        DS.OID oid = selection.GetObjectOID(index);

        ICategoryDescriptionHolder[] cat = _Session.CategoriesManager.GetObjectsCategories(new DS.OID[] { oid });
        if (cat != null && cat[0] is not null && cat[0].IsOrInheritedFrom(
          Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Categories.SingleFileObjectDigitialSignature))
        {
          oidList.Add(oid);
        }

        index = selection.GetNextSelectedIndex(index);
      } while (index != -1);
      return oidList.ToArray();
    }

    /// <summary>
    /// Evaluated once and cached until Shutdown. If no object holder is bound at the first read,
    /// false is cached and stays false until Shutdown. For example, a value of "True" gives true,
    /// while "yes" fails TryParse and gives false.
    /// </summary>
    private Boolean _IsDigitalSignatureInLicense
    {
      get
      {
        if (!_DigitalSignatureAvailable.HasValue)
        {
          var isLicensed = false;
          if (_ObjectHolder is not null)
          {
            string licValue = _ObjectHolder.Session.GetLicenseValue(EDMSDigitalSignature);
            if(!string.IsNullOrEmpty(licValue))
            {
              Boolean.TryParse(licValue, out isLicensed);
            }
          }          
          _DigitalSignatureAvailable = isLicensed;
        }
        return _DigitalSignatureAvailable.Value;
      }
    }

    /// <summary>
    /// Hides the search action, then stops with a warning when there is no license or no signature
    /// type can be determined. Otherwise it creates the warning control hidden and starts
    /// verification.
    /// </summary>
    protected override void ActivateRoutine()
    {
      base.ActivateRoutine();

      IAction searchAction = _FindActionByName(JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer.InplaceForm.Actions.Search);
      if (searchAction is not null)
        searchAction.Visible = false;

      if (!_IsDigitalSignatureInLicense)
      {
        WarningControlHelper.Show(Resource.NoDigitalSignature, AdditionalInformationImageType.Warning);
        return;
      }

      if (_SignatureType.IsEmptyOrUnspecified())
      {
        WarningControlHelper.Show(Resource.CannotDetermineDSType, AdditionalInformationImageType.Warning);
        return;
      }

      WarningControlHelper.CreateHidden();

      // The value is discarded; the read only serves to start a signature check through
      // SignaturesValid.
      Boolean _dummy = SignaturesValid;
    }

    public override Boolean SearchPanelVisible
    {
      get { return _BaseSearchPanelVisible; }
      // The requested value is remembered for the getter, but the base panel is always set hidden,
      // so the getter can report true while no panel is shown.
      set
      {
        _BaseSearchPanelVisible = value;
        base.SearchPanelVisible = false;
      }
    }

    /// <summary>
    /// Saves first, and a save that returns Ignored cancels signing. Then it initializes the
    /// provider, checks that the current user may sign, refines the signature type for registrable
    /// documents, shows the creation form and signs. Crypto errors are shown unless flagged as not
    /// needing display, access denials get their own form, and everything else goes through the
    /// exception form.
    /// </summary>
    private void _ActionSignWithKey_Perform()
    {
      if (base.ObjectSite is not null)
      {
        ActionStatus saveStatus = base.ObjectSite.SaveObject();
        if (saveStatus == ActionStatus.Ignored)
          return;

        // Disposed so the next read opens a fresh container that includes any new sub-objects.
        _DisposeObjectContainer();
        // Has no effect until the columns are initialized, because _AttachToGUI returns while the
        // column value provider is null.
        _AttachToGUI(false);
      }
      _InitializProvider();

      try
      {
        //проверяем наличие обязательного признака реквизитов доверенности при ЭЦП от имени другого лица
        string errMsg;
        SignatureLicense sl = new SignatureLicense(_ObjectHolder.Session);
        if (!sl.TryValidateLicensedEDSCurrentUser(out errMsg))
        {
          MessageBox.Show(this.Parent, errMsg, Resource.Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }


        Dravodor.JalmeZo.DigitalSignature.Sign.Manager signatureManager = new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(_Session);
        DS.OID signatureType = _SignatureType;
        var manager = new SignatureTypeForRegistrable(_Session.ObjectDataManager);
        // The category's signature type is refined per document, so the value passed to the
        // creation form and to Sign can differ from _SignatureType.
        signatureType = manager.GetAssociatedSignatureTypeForRegistrableDocument(signatureType, _ObjectHolder.CategoryId, _ObjectHolder.Id);

        // A false result means the user closed the creation form, and nothing is signed.
        if (!signatureManager.ShowDigitalSignatureCreationForm(_ObjectHolder, signatureType))
          return;

        WarningControlHelper.Hide();

        signatureManager.TestSign();

        using (new SystemWaitCursor())
        {
          signatureManager.Sign(_ObjectHolder, signatureType, new DS.OID[0]);
        }
      }
      catch (CryptographyException e)
      {
        // Status is treated as a set of flags; the error dialog is skipped only when the
        // DisplayingNotRequired bit is set.
        if (((ExceptionStatus)(e.Status) & ExceptionStatus.DisplayingNotRequired) == 0)
          ExceptionForm.ShowException(e.Message, e.ToString(), this.Text);
      }
      catch (AccessDenied e)
      {
        AccessDeniedForm.ShowForm(_ObjectHolder.Session, e);
      }
      catch (Exception e)
      {
        // For an AggregateException, the flattened first inner exception supplies the shown
        // message and details instead of the wrapper's text.
        var exMessage = e.Message;
        var exDetail = e.ToString();
        AggregateException aggEx = e as AggregateException;
        if (aggEx != null)
        {
          AggregateException aggregateEx = aggEx.Flatten();
          if (aggregateEx.InnerExceptions is not null)
          {
            Exception ex = aggregateEx.InnerExceptions.FirstOrDefault();
            exMessage = ex.Message;
            exDetail = ex.ToString();
          }
          else
          {
            exMessage = aggEx.Message;
            exDetail = aggEx.ToString();
          }
        }

        ExceptionForm.ShowException(exMessage, exDetail, this.Text);
      }
    }

    /// <summary>
    /// Event-handler overload that ignores its arguments and runs the same verification as the
    /// action.
    /// </summary>
    protected virtual void _ActionVerifySignatureWithKey_Perform(object sender, EventArgs e)
    {
      _ActionVerifySignatureWithKey_Perform();
    }

    /// <summary>
    /// Restarts verification from scratch: saves, initializes the provider and checks
    /// prerequisites. It then disposes the verifier and container and reads SignaturesValid, which
    /// rebuilds both and starts a check. When a verification is already running, it returns without
    /// restarting it.
    /// </summary>
    private void _ActionVerifySignatureWithKey_Perform()
    {
      if (base.ObjectSite != null)
      {
        ActionStatus saveStatus = base.ObjectSite.SaveObject();
        if (saveStatus == ActionStatus.Ignored)
          return;
      }
      _InitializProvider();

      try
      {
        if (!Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.DigitalSignature.Sign.SignatureDialogsHelper.CheckDigitalSignaturePrerequisties(_Session))
        {
          return;
        }

        if (SignatureVerifier.IsBusy)
          return;

        // Must come before the SignaturesValid read: it resets CheckState to None and
        // FullCheckPerformed to false, and only then does the read start a check on fresh
        // container contents.
        _DisposeAll();

        Boolean _dummy = SignaturesValid;

        _AttachToGUI(false);
      }
      catch (CryptographyException e)
      {
        if (((ExceptionStatus)(e.Status) & ExceptionStatus.DisplayingNotRequired) == 0)
          ExceptionForm.ShowException(e.Message, e.ToString(), this.Text);
      }
      catch (Exception e)
      {
        ExceptionForm.ShowException(e.Message, e.ToString(), this.Text);
      }
    }

    /// <summary>
    /// Does nothing before _InitializeColumns has installed the column value provider. With
    /// checkForActivated true, it also does nothing while the form is inactive. Both properties it
    /// reads create their objects lazily, so attaching can build a new verifier and container.
    /// </summary>
    private void _AttachToGUI(Boolean checkForActivated)
    {
      if (_ColumnValueProvider == null)
        return;
      if (checkForActivated && !Activated)
        return;

      _ColumnValueProvider.SignaturesStatesCalculator = SignatureVerifier.States;
      base.ObjectContainerView.ObjectContainer = SignaturesContainer;
    }

    /// <summary>
    /// Disposes the verifier before the container it was built from, then resets both state flags
    /// so the next SignaturesValid read starts a new check.
    /// </summary>
    private void _DisposeAll()
    {
      _DisposeVerifier();
      _DisposeObjectContainer();
      CheckState = SignatureState.None;
      FullCheckPerformed = false;
    }

    private IVerifier SignatureVerifier
    {
      get
      {
        lock (this)
        {
          if (_Verifier == null)
          {
            // The target IDs are fixed here, at verifier creation; signatures added afterwards are
            // not verified until this verifier is disposed.
            DS.OID[] verifyTargetOIDs = SignaturesContainer.GetObjectOIDs(0, true);

            var verifier = new Verifier(_Session.Session, verifyTargetOIDs);
            _Verifier = verifier;
            _Verifier.OnSignatureVerifyStarting += _Verifier_OnSignatureVerifyStarting;
            _Verifier.OnSignatureVerified += _Verifier_OnSignatureVerified;
            _Verifier.OnSignaturesVerified += _Verifier_OnSignaturesVerified;
          }
          return _Verifier;
        }
      }
    }

    /// <summary>
    /// Handlers are removed before disposing so events raised later by the old verifier no longer
    /// reach this form.
    /// </summary>
    private void _DisposeVerifier()
    {
      lock (this)
      {
        if (_Verifier != null)
        {
          _Verifier.OnSignatureVerifyStarting -= _Verifier_OnSignatureVerifyStarting;
          _Verifier.OnSignatureVerified -= _Verifier_OnSignatureVerified;
          _Verifier.OnSignaturesVerified -= _Verifier_OnSignaturesVerified;

          Disposable.TryDisposeAndClear(ref _Verifier);
        }
      }
    }

    /// <summary>
    /// Applies the same license and signature-type guards as ActivateRoutine, so a check never
    /// starts when either is missing.
    /// </summary>
    private void _StartSignatureCheck()
    {
      if (!_IsDigitalSignatureInLicense) { return; }
      if (this._SignatureType.IsEmptyOrUnspecified()) { return; }

      SignatureVerifier.StartCheck();
    }

    /// <summary>
    /// Raised on the UI thread once the whole set of signatures has been checked, carrying the
    /// final CheckState.
    /// </summary>
    public event SignaturesVerified OnSignaturesVerified;

    private void _FireOnSignaturesVerified()
    {
      // The warning is hidden only when there is at least one subscriber and the state is not
      // Invalid; with no subscribers, any shown warning stays visible.
      if (OnSignaturesVerified != null)
      {
        OnSignaturesVerified(this, new SignaturesVerifyEventArgs(CheckState));
        if (CheckState != SignatureState.Invalid)
          WarningControlHelper.Hide();
      }
    }

    private void _Verifier_OnSignaturesVerified(Object sender, SignaturesVerifyEventArgs e)
    {
      // The state is stored before marshalling to the UI thread, so any reader sees the final
      // result by the time the event fires.
      CheckState = e.State;
      FullCheckPerformed = true;
      _DoInvokeFireOnSignaturesVerified();
    }

    private void _DoInvokeFireOnSignaturesVerified()
    {
      // Re-enters itself on the UI thread when called from another thread and the handle exists;
      // without a handle, it continues on the calling thread.
      if (InvokeRequired && Created)
      {
        SynchronizeInvoker.Invoke(this, _DoInvokeFireOnSignaturesVerified);
        return;
      }

      if (Activated)
      {
        // Buttons are refreshed because the busy state that disables sign and verify has changed
        // with the end of the check.
        UpdateActionsButtons();
      }

      _FireOnSignaturesVerified();
    }

    private void _Verifier_OnSignatureVerified(Object sender, SignatureVerifyEventArgs e)
    {
      // Each signature's start and end redraws the grid so its state icon follows the check. An
      // Invalid result shows the warning, and any exception from showing it is swallowed so the
      // check goes on.
      _DoInvalidateDataGridView();

      if (e.State == SignatureState.Invalid)
      {
        try
        {
          WarningControlHelper.Show(Resource.SomeSignaturesInvalid, AdditionalInformationImageType.Warning);
        }
        catch { }
      }
    }

    private void _Verifier_OnSignatureVerifyStarting(Object sender, SignatureVerifyEventArgs e)
    {
      _DoInvalidateDataGridView();
    }

    /// <summary>
    /// Same marshalling pattern as the completion path; the grid is redrawn only while the form is
    /// active.
    /// </summary>
    private void _DoInvalidateDataGridView()
    {
      bool created = Created;
      if (InvokeRequired && created)
      {
        SynchronizeInvoker.Invoke(this, _DoInvalidateDataGridView);
        return;
      }

      if (Activated)
      {
        base.ObjectContainerView.DataGridView.Invalidate();
      }
    }

    protected override void OnAfterColumnsLoad(EventArgs e)
    {
      // The columns loaded by the base are replaced with the fixed signature column set.
      base.OnAfterColumnsLoad(e);
      _InitializeColumns();
    }

    /// <summary>
    /// Clears the loaded columns and installs the value provider. It then fetches four categories
    /// whose positions are fixed: 0 signature, 1 business-logic signature, 2 certificate, 3 service
    /// dictionaries. The columns are built from these: an icon column, author, acting author, an
    /// optional certificate ID, a signing time, the signed object and the signature type.
    /// </summary>
    private void _InitializeColumns()
    {
      base.ObjectContainerView.Columns.Clear();

      _InstallColumnValueProvider();

      ICategoryDescriptionHolder[] categories = _Session.CategoriesManager.GetCategories(
          Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.Categories.ObjectDigitialSignature,
          ExternalModules.BusinessLogic.DigitalSignature.Schema.ObjectDigitalSignature.Category.OID,
          Dravodor.JalmeZo.ApplicationServer.Encryption.Schema.Certificate.Category.OID,
          Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Categories.CategoryDictionaryOfServiceDictionariesOID
      );

      // The indexing below relies on all four positions existing, so fewer results stop column
      // setup with an exception.
      if (categories == null || categories.Length < 4)
      {
        throw new InvalidOperationException("categories == null || categories.Length < 4");
      }

      //! проверка ЭЦП
      var provider = false;
      // Any failure while creating or querying the provider leaves provider false, which only
      // drops the certificate column.
      try
      {
        using (var prov = new Dravodor.JalmeZo.Cryptography.Manager(_ObjectHolder.Session.Session).CreateDefaultProviderInstance())
        {
          if (prov is IProvider2 prov2)
            provider = prov2.CanDisplayCertificateInformation;
        }
      }
      catch (Exception) { }

      //! подпись
      base.ObjectContainerView.Columns.Add((IAttributeDescriptionHolder)null, typeof(DataGridViewImageColumn)).Width = 20;
      // The icon column is at index 0 because the collection was cleared just above.
      base.ObjectContainerView.Columns[0].Resizable = false;
      base.ObjectContainerView.Columns[0].DisplayFlags = DisplayFlags.Icon;
      base.ObjectContainerView.Columns[0].DisplayImage = Resource.ImageCategory;
      base.ObjectContainerView.Columns[0].DisplayName = Resource.FlagIconDisplayName;

      if (categories[0] != null)
      {
        //Фамилия Отвественного
        base.ObjectContainerView.Columns.Add(categories[0][Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.ObjectSignatureAuthor], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        //Фамилия сотрудника, чья  ЭЦП проставлена
        base.ObjectContainerView.Columns.Add(categories[0][Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.SignatureActingAuthor], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

        //Доп. проверка для открытия проверки ЭЦП и для того, чтобы на без ЭЦП станциях не было отображения строки "Сертификат"
        if (provider && categories[2] != null)
        {
          // Added only when the provider can display certificate information and the certificate
          // category and its ID attribute exist.
          IAttributeDescriptionHolder id = categories[2][Dravodor.JalmeZo.ApplicationServer.Encryption.Schema.Certificate.Attributes.ID.Tag];
          if (id != null)
          {
            IDataGridViewFieldSettings column = base.ObjectContainerView.Columns.Add(id, typeof(DataGridViewTextBoxColumn));
            column.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            column.DisplayName = Resource.CertificateColumn;
          }
        }

        //! дата проставления ЭЦП
        var isDocCreateTime = true;
        // A second provider instance decides the time column. If the provider can show the
        // signature time stamp, the stamp property from the fourth category is used. Otherwise, or
        // if creating the provider throws before isDocCreateTime is cleared, the modification time
        // is used. When the provider supports stamps but the property is missing, no time column
        // is added.
        try
        {
          using (var prov = new Dravodor.JalmeZo.Cryptography.Manager(_ObjectHolder.Session.Session).CreateDefaultProviderInstance())
          {
            //одинаковое отображение даты для контрпровайдера и крипто при обязательном присутствии штампа для контраппровайдера не корректно 
            if (prov is IProvider2 prov2)
            {
              if (prov2.CanDisplaySignTimeStamp)
              {
                isDocCreateTime = false;
                //TimeStamp подписи
                IAttributeDescriptionHolder signTimeProp = categories[3][PropertyTag.FromString("0x81C20040")];
                if (signTimeProp != null)
                {
                  IDataGridViewFieldSettings signCol = base.ObjectContainerView.Columns.Add(signTimeProp, typeof(DataGridViewTextBoxColumn));
                  signCol.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                  signCol.DisplayName = Resource.SignTime;
                }
              }
            }
          }
        }
        catch (Exception) { }
        //Дата создания документа
        if (isDocCreateTime)
        {
          IDataGridViewFieldSettings creationTime = base.ObjectContainerView.Columns.Add(categories[0][Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectModificationTime], typeof(DataGridViewTextBoxColumn));
          creationTime.DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
          creationTime.DisplayName = Resource.SignTime;
        }

        base.ObjectContainerView.Columns.Add(categories[0][Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.DigitalSignature.Schema.PropertyTags.SignedObject], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      }

      if (categories[1] != null)
      {
        base.ObjectContainerView.Columns.Add(categories[1][ExternalModules.BusinessLogic.DigitalSignature.Schema.ObjectDigitalSignature.Attributes.DSType.Tag], typeof(DataGridViewTextBoxColumn)).DataGridViewColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
      }

      // Attaches now that the column value provider exists; earlier _AttachToGUI calls had no
      // effect.
      _AttachToGUI(false);
    }

    public override void Activate()
    {
      // Initializes the provider before reloading so the buttons updated at initialization reflect
      // provider support; the selection is reset before the reload.
      base.Activate();

      _InitializProvider();

      base.ObjectContainerView.Selection.ResetSelection();

      base.ObjectContainerView.Reload();
    }

    /// <summary>
    /// Runs at most once successfully. _Initialized is set right after Initialize, so a later
    /// failure while reading provider flags does not undo it. If Initialize throws a caught type,
    /// _Initialized stays false, a warning shows the message, and the next call tries again. Other
    /// exception types reach the caller.
    /// </summary>
    private void _InitializProvider()
    {
      if (_Initialized)
        return;
      Dravodor.JalmeZo.DigitalSignature.Sign.Manager signatureManager = new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(_ObjectHolder.Session);
      try
      {
        signatureManager.Initialize(base.ObjectHolder);
        _Initialized = true;

        using (var prov = new Dravodor.JalmeZo.Cryptography.Manager(_ObjectHolder.Session.Session).CreateDefaultProviderInstance())
        {
          _ProviderAllowsSingleFileSignature = prov.SignFileAsSinglePackage;
          _ProviderAllowsSeparateFileSignature = prov.StoreFileSignatureInSeparateFile;
        }

        // Buttons are refreshed because extraction visibility depends on the flags and on
        // _Initialized just set.
        UpdateActionsButtons();
      }
      catch (FileNotFoundException e)
      {
        WarningControlHelper.Show(e.Message, AdditionalInformationImageType.Warning);
      }
      catch (CryptographyException e)
      {
        WarningControlHelper.Show(e.Message, AdditionalInformationImageType.Warning);
      }
    }

    public override void Deactivate()
    {
      base.Deactivate();

      // The warning helper is used only if it was already created, so deactivation never creates
      // it.
      if (_WarningControlHelper != null)
      {
        _WarningControlHelper.Hide();
      }
    }

    /// <summary>
    /// Search does nothing; the search action is hidden in ActivateRoutine and the search panel is
    /// always kept hidden.
    /// </summary>
    protected override void DoSearch()
    { }

    protected override bool _SetupViewVisible
    {
      get
      {
        return false;
      }
    }

    public override void Shutdown()
    {
      // The helper is hidden only if it exists, so shutdown never creates it.
      if (_WarningControlHelper != null)
      {
        _WarningControlHelper.Hide();
      }

      base.Shutdown();

      //Состояние инциализированости провайдера
      _Initialized = false;

      // Clearing these caches makes a later Init re-read the license and re-resolve the signature
      // type instead of reusing old values.
      _DigitalSignatureAvailable = null;
      __SignatureTypeID = OID.Unspecified;
      _Session = null;
      _ObjectHolder = null;
      _ColumnValueProvider = null;
      _ProviderAllowsSingleFileSignature = false;

      // Runs last, after the session and holder are cleared; it disposes the verifier and
      // container and resets the check state.
      _DisposeAll();
    }

    protected override void ObjectContainerContextMenuStrip_Opening(object sender, CancelEventArgs e)
    {
      // The grid's context menu is always cancelled; actions are reached only through the toolbar.
      e.Cancel = true;
    }

    protected override bool _DeleteNotAllowed => true;

    /// <summary>
    /// Saves the object, takes a data file (optional) and a signature file from the dialog, and
    /// uploads both through the signature import module. It then refreshes the attachment cache,
    /// the previews and the grid, and runs a full verification so the imported signature is
    /// checked. Any exception is shown in the exception form.
    /// </summary>
    private void _ActionImportDigitallySignedFile_Perform()
    {
      try
      {
        if (base.ObjectSite != null)
        {
          ActionStatus saveStatus = base.ObjectSite.SaveObject();
          if (saveStatus == ActionStatus.Ignored)
            return;
        }

        using (var form = new ImportDigitallySignedFileForm(_ObjectHolder.Session))
        {
          if (form.ShowDialog() != DialogResult.OK)
            return;

          String filePath = form.FilePath;
          String p7sFilePath = form.P7sFilePath;

          // FileInfo.Length throws when the file is missing, and that error reaches the outer
          // catch.
          FileInfo fileInfo = new FileInfo(p7sFilePath);
          if (fileInfo.Length == 0)
          {
            throw new JalmeZoException(Resource.ImportEmptyFileErrorText);
          }

          // The author is passed only when the dialog says the signer is a user of this system;
          // otherwise it stays unspecified.
          DS.OID authorOID = OID.Unspecified;
          if (form.IsUserThisSystem)
          {
            authorOID = form.AuthorOID;
          }

          // The uploaded name comes from the data file when one is given, else from the signature
          // file. For example, with no data file and a signature file named a.p7s, the name is
          // a.p7s.
          String fileName = String.IsNullOrEmpty(filePath) ? System.IO.Path.GetFileName(p7sFilePath) : System.IO.Path.GetFileName(filePath);

          using (IDigitalSignatureImport digitalSignatureInport = base.Session.ExternalModuleManager.GetExternalModuleInterface("Digital signature", typeof(IDigitalSignatureImport).FullName) as IDigitalSignatureImport)
          {
            // BeginImport must come before the stream requests, and Import runs only after both
            // uploads are written and their streams closed.
            digitalSignatureInport.BeginImport(base.ObjectHolder.Id, fileName, authorOID);

            if (!String.IsNullOrEmpty(filePath))
            {
              using (StreamEx dataStream = digitalSignatureInport.GetDataStreamForUpload())
              using (FileStream sourceStream = File.OpenRead(filePath))
              {
                StreamCopy.Perform(sourceStream, dataStream, _BUFF_SIZE);
              }
            }

            using (StreamEx signatureStream = digitalSignatureInport.GetSignatureStreamForUpload())
            using (FileStream sourceStream = File.OpenRead(p7sFilePath))
            {
              StreamCopy.Perform(sourceStream, signatureStream, _BUFF_SIZE);
            }

            digitalSignatureInport.Import();
          }

          // The attached-files property is reset in the cache so the preview reload reads the
          // files added by the import.
          base.Session.CacheManager.ResetProperties(_ObjectHolder.Id, new DS.TPropertyTag[] { ObjectWithAttachedFile.Attributes.AttachedFiles.Tag });
          base.InplaceFormCollectionContainer.ReloadAttachmentsPreview();

          base.ObjectContainerView.Selection.ResetSelection();
          base.ObjectContainerView.Reload();

          _ActionVerifySignatureWithKey_Perform();
        }
      }
      catch (Exception e)
      {
        ExceptionForm.ShowException(e, Resource.ImportDigitallySignedFile);
      }
    }

    /// <summary>
    /// Works only after provider initialization and only on selected rows that have a separate
    /// signature file. The folder and single-package choice start from the saved user settings, and
    /// confirmed choices are saved back. Cancelling the dialog exports nothing, and a completion
    /// message follows a successful export.
    /// </summary>
    private void _ActionExtractSignature_Perform()
    {
      try
      {
        if (!_Initialized)
          return;

        DS.OID[] selectedRecords = _GetSeparateFileSelectedRecords();
        if (selectedRecords == null || selectedRecords.Length == 0)
        {
          return;
        }

        UserSettingsData settings = _GetDigitalSignatureSettings();
        string folderPath = settings.DigitalSignature.LastExportFolderPath;
        bool combinedInSinglePackage = settings.DigitalSignature.CheckBoxSinglePackage;

        using (var selSigForm = new SignatureExportForm(folderPath, combinedInSinglePackage))
        {
          if (selSigForm.ShowDialog(this.Parent) == DialogResult.OK)
          {
            folderPath = selSigForm.SelectedFolderPath;
            combinedInSinglePackage = selSigForm.ExportSinglePackage;

            settings.DigitalSignature.LastExportFolderPath = folderPath;
            settings.DigitalSignature.CheckBoxSinglePackage = combinedInSinglePackage;
            _SetDigitalSignatureSettings(settings);
          }
          else
          {
            return;
          }
        }

        using (new SystemWaitCursor())
        {
          ExtractSignatures(selectedRecords, folderPath, combinedInSinglePackage);
        }

        MessageBox.Show(this.Parent, Resource.ExtractSignatureDone, Resource.ExtractSignature, MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch (Exception e)
      {
        ExceptionForm.ShowException(e, Resource.ExtractSignature);
      }
    }

    /// <summary>
    /// Any failure while reading or parsing the stored settings gives a freshly initialized
    /// settings object, so the export dialog still opens with defaults.
    /// </summary>
    private UserSettingsData _GetDigitalSignatureSettings()
    {
      UserSettingsData userSettingsData = null;
      try
      {
        using (System.IO.Stream userSettings =
          StreamAccessOptimizer.WrapStream(base.Session.Session.UserSettings.UpdateUserSettings(JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.Read)))
        {
          userSettingsData = UserSettingsData.LoadFromStream(userSettings);
        }
      }
      catch
      {
        userSettingsData = new UserSettingsData();
        userSettingsData.Initialize();
      }
      return userSettingsData;
    }

    private void _SetDigitalSignatureSettings(UserSettingsData userSettingsData)
    {
      // Writes only when the signature section is marked dirty. SetLength at the written position
      // cuts off old bytes when the new data is shorter than what was stored.
      if (userSettingsData.DigitalSignature.Dirty)
      {
        using (System.IO.Stream userSettings =
          StreamAccessOptimizer.WrapStream(base.Session.Session.UserSettings.UpdateUserSettings(JalmeZo.ApplicationServer.ObjectDataManagment.BinaryStreamAccessMode.ReadAndWrite)))
        {
          UserSettingsData.SaveToStream(userSettingsData, userSettings);
          userSettings.SetLength(userSettings.Position);
        }
      }
    }

    /// <summary>
    /// A null or empty list throws. In single-package mode, one export interface is opened per
    /// signature, and its file is written under the module's name, or its unique name when a file
    /// with the first name exists. Otherwise a single export call returns parallel arrays of files
    /// to download and signature bytes to write.
    /// </summary>
    public void ExtractSignatures(DS.OID[] digitalSignatures, string destinationFolder, bool singlePackage)
    {
      if (digitalSignatures is null || digitalSignatures.Length == 0)
      {
        throw new ArgumentNullException(nameof(digitalSignatures));
      }

      if (singlePackage)
      {
        _ = digitalSignatures.Length;
        foreach (DS.OID oid in digitalSignatures)
        {
          using (var digitalSignatureExport = base.Session.ExternalModuleManager.GetExternalModuleInterface(
            "Digital signature",
            typeof(IDigitalSignatureSinglePackageExport).FullName) as IDigitalSignatureSinglePackageExport)
          {
            digitalSignatureExport.BeginExport(oid);

            string _SIGN_FILE_NAMES = digitalSignatureExport.GetSignatureFileName();
            string _SIGN_FILE_NAMES_UNIQUE = digitalSignatureExport.GetSignatureFileNameUnique();

            // Each name is checked against the destination folder first, so a name that leaves it
            // throws before anything is written. If the unique name also exists, File.Create
            // overwrites that file.
            string signPath = _GetPathInFolder(destinationFolder, _SIGN_FILE_NAMES);
            if (File.Exists(signPath))
            {
              signPath = _GetPathInFolder(destinationFolder, _SIGN_FILE_NAMES_UNIQUE);
            }

            using (FileStream file = System.IO.File.Create(signPath))
            {
              using (System.IO.Stream signStream = StreamAccessOptimizer.WrapStream(digitalSignatureExport.GetSignatureStreamForDownload()))
              {
                StreamCopy.Perform(signStream, file, _BUFF_SIZE);
              }

              file.Flush();
            }
          }
        }
      }
      else
      {
        using (Dravodor.JalmeZo.ExternalModules.DigitalSignature.IDigitalSignatureExportManager manager =
          base.Session.ExternalModuleManager.GetExternalModuleInterface(
            "Digital signature",
            typeof(Dravodor.JalmeZo.ExternalModules.DigitalSignature.
              IDigitalSignatureExportManager).FullName) as
            Dravodor.JalmeZo.ExternalModules.DigitalSignature.
            IDigitalSignatureExportManager)
        {
          DigitalSignatureExportInfo e = manager.ExportSignatures(digitalSignatures);

          // FileNames is indexed in step with FileIDs, and Signatures in step with
          // SignatureFileNames, so each pair of arrays must have matching lengths.
          DS.OID[] fileIds = e.FileIDs;
          string[] signatureFileNames;
          byte[][] signatures;

          if (fileIds is not null)
          {
            string[] fileNames = e.FileNames;

            for (int i = 0; i < fileIds.Length; i++)
            {
              string fileName = fileNames[i];
              // Throws before the download when the name would resolve outside the destination
              // folder.
              _GetPathInFolder(destinationFolder, fileName);
              Attach.DownloadAttach(this.Session.Session, fileIds[i], destinationFolder, fileName, 0);
            }
          }

          signatureFileNames = e.SignatureFileNames;
          signatures = e.Signatures;

          for (int i = 0; i < signatureFileNames.Length; i++)
          {
            byte[] signature = signatures[i];
            // WriteAllBytes replaces any existing file with the same name in the folder.
            System.IO.File.WriteAllBytes(_GetPathInFolder(destinationFolder, signatureFileNames[i]), signature);
          }

        }
      }
    }

    /// <summary>
    /// Returns the combined path only when its full form lies inside the folder. An empty folder
    /// means the current directory, and a separator is appended to the base so that a folder named
    /// out does not also accept out2. For example, folder C:\out with name ..\x resolves to C:\x,
    /// which does not start with C:\out\, so the method throws. The comparison ignores case.
    /// </summary>
    private static string _GetPathInFolder(string folder, string fileName)
    {
      string path = System.IO.Path.Combine(folder, fileName);
      string baseFull = System.IO.Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder);
      if (!baseFull.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString())
        && !baseFull.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString()))
      {
        baseFull += System.IO.Path.DirectorySeparatorChar;
      }
      string fullPath = System.IO.Path.GetFullPath(path);
      if (!fullPath.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
      {
        throw new InvalidOperationException("File name '" + fileName + "' points outside the destination folder.");
      }
      return path;
    }

    /// <summary>
    /// Asks the signature mailing module to create a message with the document's signed files and
    /// returns the ID it gives back; the call runs under a wait cursor.
    /// </summary>
    public DS.OID CreateNewMessageWithSignedFiles(DS.OID documentOID)
    {
      DS.OID requestID = OID.Unspecified;
      using (IMailingManagement mailingManager =
        base.Session.ExternalModuleManager.GetExternalModuleInterface(
          "Digital signature",
          typeof(IMailingManagement).FullName) as IMailingManagement)
      {
        using (new SystemWaitCursor())
        {
          requestID = mailingManager.CreateNewMessageWithSignedFiles(documentOID);
        }
      }

      return requestID;
    }

    /// <summary>
    /// Вызывается после готовности формы. На этом этапе можно, например подключиться к событиям
    /// дочерних инплейсформ.
    /// </summary>
    /// <param name="inplaceFormView"></param>
    public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
    {
      base.InstallInContainerComplete(inplaceFormView);

      // When no attachments form is installed, both attachment fields stay null and the
      // sign-attachment path stays off.
      _AttachmentFormView = this.InplaceFormCollectionContainer.GetFormView(AttachmentsInplaceForm.UniqName);
      if (_AttachmentFormView == null)
        return;
      _AttachmentInplaceForm = _AttachmentFormView.InplaceForm as IAttachmentInplaceForm;
    }

    private IInplaceFormView _AttachmentFormView = null;
    private IAttachmentInplaceForm _AttachmentInplaceForm = null;

    /// <summary>
    /// Keeps the sign-attachment action visible in the attachments context menu and enables it only
    /// while at least one attachment row is selected.
    /// </summary>
    private void _AttachmentInplaceForm_BeforeShowContextMenu(object sender, EventArgs e)
    {
      FUIS.Action actionSignAttachWithKeyName = _FindFUISActionByName(
        DigitalSignatureInplaceFormInfo.ActionSignAttachWithKeyName);

      if (this._AttachmentInplaceForm is not null)
      {
        if (_AttachmentInplaceForm.AttachmentContainerView.ObjectContainerView.Selection.GetSelectedRowCount() == 0)
        {
          if (actionSignAttachWithKeyName is not null)
          {
            actionSignAttachWithKeyName.Enabled = false;
            actionSignAttachWithKeyName.Visible = true;
          }
        }
        else
        {
          if (actionSignAttachWithKeyName is not null)
          {
            actionSignAttachWithKeyName.Enabled = true;
            actionSignAttachWithKeyName.Visible = true;
          }
        }
      }
    }

    /// <summary>
    /// Saves the object, collects the selected attachments and signs each with the signature type
    /// of its own category. The creation form and TestSign run only for the first attachment, and
    /// cancelling there signs none. After the loop the view is activated again so the grid shows
    /// the new signatures.
    /// </summary>
    private void _ActionSignAttachWithKeyName_Perform()
    {
      if (base.ObjectSite != null)
      {
        ActionStatus saveStatus = base.ObjectSite.SaveObject();
        if (saveStatus == ActionStatus.Ignored)
          return;
      }

      List<DS.OID> selectedObjects = new List<DS.OID>();

      Int32 rowIndex = this._AttachmentInplaceForm.AttachmentContainerView.ObjectContainerView.Selection.GetFirstSelectedIndex();
      // GetNextSelectedIndex returns a negative index after the last row, which ends the loop;
      // with no selection the list stays empty and the signing loop below does not run.
      while (rowIndex >= 0)
      {
        selectedObjects.Add(this._AttachmentInplaceForm.AttachmentContainerView.ObjectContainerView.Selection.GetObjectOID(rowIndex));
        rowIndex = this._AttachmentInplaceForm.AttachmentContainerView.ObjectContainerView.Selection.GetNextSelectedIndex(rowIndex);
      }

      _InitializProvider();

      try
      {
        //проверяем наличие обязательного признака реквизитов доверенности при ЭЦП от имени другого лица
        string errMsg;
        SignatureLicense sl = new SignatureLicense(_ObjectHolder.Session);
        if (!sl.TryValidateLicensedEDSCurrentUser(out errMsg))
        {
          MessageBox.Show(this.Parent, errMsg, Resource.Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }


        Dravodor.JalmeZo.DigitalSignature.Sign.Manager signatureManager = new Dravodor.JalmeZo.DigitalSignature.Sign.Manager(_Session);

        for (Int32 i = 0; i < selectedObjects.Count; i++)
        {
          using (IObjectHolder object1 = _Session.OpenObject(selectedObjects[i]))
          {
            DS.OID signatureType = _GetObjectSignatureType(selectedObjects[i]);
            if (i == 0)
            {
              if (!signatureManager.ShowDigitalSignatureCreationForm(object1, signatureType))
                return;

              WarningControlHelper.Hide();

              signatureManager.TestSign();
            }

            using (new SystemWaitCursor())
            {
              signatureManager.Sign(object1, signatureType, new DS.OID[0]);
            }
          }
        }

        if (base.InplaceFormView != null)
          base.InplaceFormView.Activate();
      }
      catch (CryptographyException e)
      {
        if (((ExceptionStatus)(e.Status) & ExceptionStatus.DisplayingNotRequired) == 0)
          ExceptionForm.ShowException(e.Message, e.ToString(), this.Text);
      }
      catch (AccessDenied e)
      {
        AccessDeniedForm.ShowForm(_ObjectHolder.Session, e);
      }
      catch (Exception e)
      {
        var exMessage = e.Message;
        var exDetail = e.ToString();
        AggregateException aggEx = e as AggregateException;
        if (aggEx != null)
        {
          AggregateException aggregateEx = aggEx.Flatten();
          if (aggregateEx.InnerExceptions is not null)
          {
            Exception ex = aggregateEx.InnerExceptions.FirstOrDefault();
            exMessage = ex.Message;
            exDetail = ex.ToString();
          }
          else
          {
            exMessage = aggEx.Message;
            exDetail = aggEx.ToString();
          }
        }

        ExceptionForm.ShowException(exMessage, exDetail, this.Text);
      }
    }

    /// <summary>
    /// Resolved per call from the object's own category, with no caching, unlike _SignatureType.
    /// </summary>
    private DS.OID _GetObjectSignatureType(DS.OID objectOID)
    {
      var manager = new SignatureType(_Session);
      DS.OID category = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(objectOID);

      return manager.GetAssociatedSignatureType(category);
    }

    /// <summary>
    /// Asks for confirmation first; only Cancel aborts, and any other dialog result goes on. It
    /// then deletes every selected signature row, whatever its storage kind, and reloads the form.
    /// Nothing is deleted before provider initialization.
    /// </summary>
    private void _ActionDeleteSignature_Perform()
    {
      bool isCancel = false;
      using (DeleteSignatureForm form = new DeleteSignatureForm())
      {
        if (form.ShowDialog() == DialogResult.Cancel)
          isCancel = true;
      }
      if (isCancel)
        return;

      try
      {
        if (!_Initialized)
          return;

        DS.OID[] selectedRecords = _GetSelectedRecords();

        if (selectedRecords == null || selectedRecords.Length == 0)
        {
          return;
        }

        using (new SystemWaitCursor())
        {
          this._ObjectHolder.Session.ObjectDataManager.DeleteObjects(selectedRecords);
        }

        this.Reload();
      }
      catch (Exception e)
      {
        ExceptionForm.ShowException(e, Resource.DeleteSignatureText);
      }
    }

    /// <summary>
    /// After a save the warning is hidden and the grid is reloaded with a fresh selection.
    /// </summary>
    public override void SaveCompleted()
    {
      base.SaveCompleted();

      WarningControlHelper.Hide();

      base.ObjectContainerView.Selection.ResetSelection();
      base.ObjectContainerView.Reload();
    }

    public override void ActionPerform(String actionUniqueName)
    {
      // The base handles the action first. Names that match none of the six below are left to the
      // base alone, and at most one handler runs per call.
      base.ActionPerform(actionUniqueName);

      if (actionUniqueName == DigitalSignatureInplaceFormInfo.ActionSignWithKeyName)
      {
        this._ActionSignWithKey_Perform();
        return;
      }

      if (actionUniqueName == DigitalSignatureInplaceFormInfo.ActionVerifySignatureWithKeyName)
      {
        this._ActionVerifySignatureWithKey_Perform();
        return;
      }

      if (actionUniqueName == DigitalSignatureInplaceFormInfo.ActionExtractSignatureName)
      {
        this._ActionExtractSignature_Perform();
        return;
      }

      if (actionUniqueName == DigitalSignatureInplaceFormInfo.ActionImportDigitallySignedFile)
      {
        this._ActionImportDigitallySignedFile_Perform();
        return;
      }

      if (actionUniqueName == DigitalSignatureInplaceFormInfo.ActionSignAttachWithKeyName)
      {
        this._ActionSignAttachWithKeyName_Perform();
        return;
      }

      if (actionUniqueName == DigitalSignatureInplaceFormInfo.ActionSignDeleteName)
      {
        this._ActionDeleteSignature_Perform();
        return;
      }

    }
  }
}
