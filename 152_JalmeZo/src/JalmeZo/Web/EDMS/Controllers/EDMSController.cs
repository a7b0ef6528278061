/*
 * Serves the web client's EDMS screens: partial views for the signature, linked-document, task,
 * registration, version, mailing and resolution panels, plus JSON actions that sign documents,
 * register them, link them, copy data between them, transfer ownership and start mail messages.
 * Most JSON actions follow one pattern: turn the incoming string OIDs into object identifiers,
 * open the objects or a helper in a using block, do the work, and turn any exception into a
 * JsonError response. The panel actions all build an ObjectContainerSettings from the posted
 * PartialContainerModel first, then adjust columns or flags before rendering. State is not shared
 * between requests apart from a lazily created document-management interface cached on the
 * controller instance.
 */
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Routes.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ExternalModules.DigitalSignature.Mailing;
using Dravodor.JalmeZo.ExternalModules.EDMS;
using Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Interfaces;
using Dravodor.JalmeZo.ExternalModules.EDMS.Library.Schema;
using static Dravodor.JalmeZo.ExternalModules.EDMS.RoutingDocuments.Schema.Executions;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.BusinessLogic.DocumentCard;
using Dravodor.JalmeZo.ObjectModel.Data.ExternalModules;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Dictionaries.Models.SelectObjectContianer;
using JalmeZo.Web.EDMS.Models.DocumentRegistration;
using JalmeZo.Web.EDMS.Models.DocumentSignature;
using JalmeZo.Web.EDMS.Models.Mailing;
using JalmeZo.Web.EDMS.Models.Resolution;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Models;
using JalmeZo.Web.ObjectContainer.Models.ObjectContainer;
using JalmeZo.Web.ObjectForm.Controllers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using System.Web.Routing;
using OID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using Schema = Dravodor.JalmeZo.ExternalModules.EDMS.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using Groups = Dravodor.JalmeZo.ExternalModules.EDMS.DocumentSignature.Schema.Groups;
using Document = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document;
using Restriction = Dravodor.JalmeZo.ObjectModel.Data.Restriction;

namespace JalmeZo.Web.EDMS.Controllers
{
  /// <summary>
  /// Authorize makes every action in this controller require an authenticated user; all data access
  /// goes through SessionJalmeZo, the base controller's session for that user.
  /// </summary>
  [Authorize]
  public class EDMSController : ApplicationController
  {
    #region - Controls -
    /// <summary>
    /// Renders the document-signature panel for the object in the posted model, wrapping the usual
    /// container settings with the current user's two signing rights.
    /// </summary>
    public ActionResult SignatureContainerControl(PartialContainerModel partialContainerModel)
    {
      _InitializeViewBag();

      ObjectContainerSettings objectContainerSettings = ObjectContainerSettings.FromPartialContainerModel(
        SessionJalmeZo, partialContainerModel);
      // Column settings come from the session's saved configuration here, unlike the
      // linked-documents and tasks panels, which build their columns in code.
      objectContainerSettings.LoadColumnSettings(SessionJalmeZo);

      var documentSignatureObjectContainerSettings = new DocumentSignatureObjectContainerSettings
      {
        ObjectContainerSettings = objectContainerSettings,
      };
      // The helper is opened only to read the two permission flags for this document and is
      // disposed before the view renders, so the view gets plain booleans rather than a live
      // helper.
      using (WebDocumentSignatureHelper helper =
        new WebDocumentSignatureHelper(
          SessionJalmeZo,
          partialContainerModel.ObjectModel.ObjectOID.ToOID()))
      {
        documentSignatureObjectContainerSettings.IsUserHaveAuthorityDocumentsSign = helper.IsUserHaveAuthorityDocumentsSign;
        documentSignatureObjectContainerSettings.IsUserDocumentsSignatureOperators = helper.IsUserDocumentsSignatureOperators;
      }
      return PartialView("~/Views/DocumentSignature/_DocumentSignatureContainerControl.cshtml", documentSignatureObjectContainerSettings);
    }

    /// <summary>
    /// Renders the linked-documents panel with a fixed column layout from
    /// _LoadLinkedDocumentsColumnSettings and the search panel turned on.
    /// </summary>
    public ActionResult LinkedDocumentsContainerControl(PartialContainerModel partialContainerModel)
    {
      _InitializeViewBag();

      ObjectContainerSettings objectContainerSettings = ObjectContainerSettings.FromPartialContainerModel(
        SessionJalmeZo, partialContainerModel);
      objectContainerSettings.ColumnSettings = _LoadLinkedDocumentsColumnSettings();
      objectContainerSettings.ShowSearchPanel = true;

      return PartialView("~/Views/LinkedDocuments/_LinkedDocumentsContainerControl.cshtml", objectContainerSettings);
    }

    /// <summary>
    /// Builds one column group whose titles are taken from the base-document category description,
    /// so the headers follow whatever display names that category defines; the column tags
    /// themselves are fixed in code.
    /// </summary>
    private ObjectContainerColumnSettings[] _LoadLinkedDocumentsColumnSettings()
    {
      // GetCategories is asked for a single category and the first entry of the result is used; a
      // null entry stops the panel with an InvalidOperationException rather than showing untitled
      // columns.
      ICategoryDescriptionHolder objectBaseCategoryDescription = SessionJalmeZo.CategoriesManager.GetCategories(
        new DS.OID[] { Schema.BaseDocument.Category.OID })[0];
      if (objectBaseCategoryDescription == null)
      {
        throw new InvalidOperationException("Categories not found: 'JalmeZo.EDMS.Document.Base document'");
      }

      ObjectContainerColumnSettings[] columnSettings = new ObjectContainerColumnSettings[] 
      {
        new ObjectContainerColumnSettings
        {
          // The first column shows the object's category and has no title, which is why its width
          // is only 24 while the text columns get 150 or 200.
          DisplayName = string.Empty,
          Columns = new ColumnSettings[]
          {
            new ColumnSettings
            {
              Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
              Width = "24"
            },
            new ColumnSettings
            {
              Tag = PropertyTags.DisplayName.ToStringRepresentation(),
              Width = "150",
              Title = objectBaseCategoryDescription[PropertyTags.DisplayName].DisplayName
            },
            new ColumnSettings
            {
              Tag = Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER.ToStringRepresentation(),
              Width = "150",
              Title = objectBaseCategoryDescription[Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER].DisplayName
            },
            new ColumnSettings
            {
              Tag = Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION.ToStringRepresentation(),
              Width = "150",
              Title = objectBaseCategoryDescription[Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DATE_CREATION].DisplayName
            },
            new ColumnSettings
            {
              Tag = Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT.ToStringRepresentation(),
              Width = "200",
              Title = objectBaseCategoryDescription[Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_DOCUMENT_CONTENT].DisplayName
            }
          },
          AutoSize = true,
          ShowCheckbox = true
        },
      };
      // The returned array replaces any saved column configuration, because the caller assigns it
      // straight to ColumnSettings without calling LoadColumnSettings.
      return columnSettings;
    }

    /// <summary>
    /// Renders the tasks panel with columns from _LoadTasksPanelColumnSettings; row checkboxes are
    /// switched off both here on the container and inside the column group.
    /// </summary>
    public ActionResult TasksPanelControl(PartialContainerModel partialContainerModel)
    {
      _InitializeViewBag();

      ObjectContainerSettings objectContainerSettings = ObjectContainerSettings.FromPartialContainerModel(
        SessionJalmeZo, partialContainerModel);
      objectContainerSettings.ColumnSettings = _LoadTasksPanelColumnSettings();
      objectContainerSettings.ShowCheckbox = false;

      return PartialView("~/Views/TasksPanel/_TasksPanelContainerControl.cshtml", objectContainerSettings);
    }

    /// <summary>
    /// Same approach as the linked-documents columns, but titles come from the Task category
    /// description and the columns mix route-point attributes with EDMS execution-point fields such
    /// as document type and report date.
    /// </summary>
    private ObjectContainerColumnSettings[] _LoadTasksPanelColumnSettings()
    {
      ICategoryDescriptionHolder objectTaskCategoryDescription = SessionJalmeZo.CategoriesManager.GetCategories(
        new DS.OID[] { Task.Category.ID })[0];
      if (objectTaskCategoryDescription == null)
      {
        throw new InvalidOperationException("Categories not found: 'Dravodor.Document.CA.Task'");
      }

      ObjectContainerColumnSettings[] columnSettings = new ObjectContainerColumnSettings[] 
      {
        new ObjectContainerColumnSettings
        {
          DisplayName = string.Empty,
          Columns = new ColumnSettings[]
          {
            // Category
            new ColumnSettings
            {
              // The category and attachment columns are 24 wide and carry no Title, so they appear
              // as narrow icon columns ahead of the titled text columns.
              Tag = PropertyTags.ObjectCategoryOID.ToStringRepresentation(),
              Width = "24"
            },

            // Has attache
            new ColumnSettings
            {
              Tag = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.StandartFieldSettings.Attributes.PR_HAS_ATTACH.Tag.ToStringRepresentation(),
              Width = "24",
            },

            new ColumnSettings
            {
              Tag = RoutePoint.Attributes.Author.Tag.ToStringRepresentation(),
              Width = "150",
              Title = objectTaskCategoryDescription[RoutePoint.Attributes.Author.Tag].DisplayName
            },
            new ColumnSettings
            {
              Tag = RoutePoint.Attributes.Executor.Tag.ToStringRepresentation(),
              Width = "150",
              Title = objectTaskCategoryDescription[RoutePoint.Attributes.Executor.Tag].DisplayName
            },
            new ColumnSettings
            {
              Tag = RoutePoint.Attributes.StartDate.Tag.ToStringRepresentation(),
              Width = "150",
              Title = objectTaskCategoryDescription[RoutePoint.Attributes.StartDate.Tag].DisplayName
            },

            // Document type
            new ColumnSettings
            {
              Tag = Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_DOC_TYPE.ToStringRepresentation(),
              Width = "200",
              Title = objectTaskCategoryDescription[Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_DOC_TYPE].DisplayName
            },

            new ColumnSettings
            {
              Tag = RoutePoint.Attributes.EstimatedFinishDate.Tag.ToStringRepresentation(),
              Width = "150",
              Title = objectTaskCategoryDescription[RoutePoint.Attributes.EstimatedFinishDate.Tag].DisplayName
            },
            new ColumnSettings
            {
              Tag = RoutePoint.Attributes.ExecutorExaminationDate.Tag.ToStringRepresentation(),
              Width = "150",
              Title = objectTaskCategoryDescription[RoutePoint.Attributes.ExecutorExaminationDate.Tag].DisplayName
            },
            new ColumnSettings
            {
              Tag = RoutePoint.Attributes.Content.Tag.ToStringRepresentation(),
              Width = "150",
              Title = objectTaskCategoryDescription[RoutePoint.Attributes.Content.Tag].DisplayName
            },

            // Report date
            new ColumnSettings
            {
              Tag = Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE.ToStringRepresentation(),
              Width = "150",
              Title = objectTaskCategoryDescription[Schema.PropertyTags.EDMS_Routes_ExecutionPoint.EDMS_FIELD_REPORT_DATE].DisplayName
            },
          },
          ShowCheckbox = false
        },
      };
      // The order of entries in this array is the order the columns appear in the tasks panel.
      return columnSettings;
    }

    #endregion Controls
    #region - Sign -

    /// <summary>
    /// Answers whether signing documents must use a digital signature by reading one flag from the
    /// library object; the documentOID argument is not used to decide.
    /// </summary>
    public ActionResult AgreeRequiredDocumentDigitalSign(string documentOID)
    {
      try
      {
        // Only the DocumentSignRequiresDigitalSignature property is requested when the library
        // object is opened, so no other attributes are loaded.
        using (IObjectHolder library = SessionJalmeZo.OpenObject(Library.Objects.LibraryOID,
          new DS.TPropertyTag[] 
            {
              Library.Attributes.DocumentSignRequiresDigitalSignature.Tag
            }))
        {
          IObjectPropertyHolder checkDigitailSignProperty = library[Library.Attributes.DocumentSignRequiresDigitalSignature.Tag];
          // When the property is absent or has no value the method falls through to false, so the
          // default answer is that no digital signature is required.
          if (checkDigitailSignProperty != null && checkDigitailSignProperty.Exists)
          {
            return JsonResult(checkDigitailSignProperty.BoolValue);
          }
        }
        return JsonResult(false);
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    /// <summary>
    /// Signs the document for the current user through WebDocumentSignatureHelper.
    /// </summary>
    public ActionResult SignDocument(string documentOID)
    {
      try
      {
        using (WebDocumentSignatureHelper helper =
          new WebDocumentSignatureHelper(
            SessionJalmeZo,
            documentOID.ToOID()))
        {
          // A document that is already signed returns an object carrying a message instead of
          // true, so the client has to tell the two success shapes apart; SignDocument is not
          // called in that case.
          if (helper.IsAlreadySigned)
          {
            return JsonResult(new { message = Resources.AlreadySigned });
          }
          helper.SignDocument();
        }
        // Reached only after SignDocument returns without throwing; any exception from the helper
        // becomes a JsonError.
        return JsonResult(true);
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    #endregion - Sign -
    #region - Digital Signature -

    /// <summary>
    /// Renders the employee picker used to choose signers, limited to members of the
    /// AuthorityDocumentsSign group.
    /// </summary>
    public ActionResult SignatureEmployeeSelectContianerControl(string[] SelectedObjectsOIDs, string[] HiddenEmployeesOIDs, int IconSize)
    {
      _InitializeViewBag();

      var rootInfoHelper = new RootInfoHelper(SessionJalmeZo, IconSize);

      // The table restriction built from the group is serialized to a JavaScript string so the
      // client-side tree applies the same filter when it loads employees.
      DS.TableRestriction signatureExecutorsRestriction = Restriction.UsersAndGroups.
        GetUserGroupRestriction(Groups.AuthorityDocumentsSign.OID, SessionJalmeZo);

      // Already selected OIDs are pre-checked and HiddenEmployeesOIDs are left out of the list;
      // multi-select is on and the tree context menu is disabled.
      return PartialView("~/Views/SelectObjectContianer/_Show.cshtml", new SelectObjectContianerInfo
      {
        ObjectSelectDisplayName = Resources.Executors,
        Roots = rootInfoHelper.EmployeeSelectRoots,
        MultiSelect = true,
        SelectedObjectsOIDsText = SelectedObjectsOIDs,
        Restriction = signatureExecutorsRestriction.ToJSString(),
        HiddenOIDsText = HiddenEmployeesOIDs,
        DisableTreeContextMenu = true,
      });
    }

    /// <summary>
    /// Creates a temporary signature object for the document and returns its OID wrapped in a
    /// one-element signaturesOIDs array.
    /// </summary>
    public ActionResult CreateTempararySignature(SignatureWizzardInfo signatureWizzardInfo)
    {
      try
      {
        using (WebDocumentSignatureHelper signatureHelper = new WebDocumentSignatureHelper(
          SessionJalmeZo,
          signatureWizzardInfo.DocumentOID.ToOID()))
        {
          // Only the first entry of ExecutorsOIDs is used, so one call yields exactly one
          // temporary signature however many executors were sent.
          var signatureOID = signatureHelper.CreateTemporarySignatureOID(signatureWizzardInfo.ExecutorsOIDs[0].ToOID());
          return JsonResult(new { signaturesOIDs = new string[] { signatureOID.ToStringRepresentation() } });
        }
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    /// <summary>
    /// Passes the whole wizard info to the helper and then echoes
    /// signatureWizzardInfo.SignaturesOIDs, so the response reflects any change ExpandSignature
    /// made to that list on the same object.
    /// </summary>
    public ActionResult ExpandSignature(SignatureWizzardInfo signatureWizzardInfo)
    {
      try
      {
        using (WebDocumentSignatureHelper signatureHelper = new WebDocumentSignatureHelper(
          SessionJalmeZo,
          signatureWizzardInfo.DocumentOID.ToOID()))
        {
          signatureHelper.ExpandSignature(signatureWizzardInfo);
          // Returning from inside the using block still disposes the helper before the response is
          // sent.
          return JsonResult(new { signaturesOIDs = signatureWizzardInfo.SignaturesOIDs });
        }
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    /// <summary>
    /// Links the signatures listed in the wizard info to the document; the response is true once
    /// the helper returns without an exception.
    /// </summary>
    public ActionResult LinkSignatures(SignatureWizzardInfo signatureWizzardInfo)
    {
      try
      {
        using (WebDocumentSignatureHelper signatureHelper = new WebDocumentSignatureHelper(
          SessionJalmeZo,
          signatureWizzardInfo.DocumentOID.ToOID()))
        {
          signatureHelper.LinkSignatures(signatureWizzardInfo.SignaturesOIDs);
        }
        return JsonResult(true);
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    /// <summary>
    /// Returns the OIDs of employees who have signed the document, each converted to its string
    /// form so the client gets a plain string array.
    /// </summary>
    public ActionResult GetEmployeesOIDsWhoSignedDocument(string documentOID)
    {
      try
      {
        using (WebDocumentSignatureHelper signatureHelper = new WebDocumentSignatureHelper(
          SessionJalmeZo,
          documentOID.ToOID()))
        {
          return JsonResult(new
          {
            EmployeesOIDsWhoSignedDocument = signatureHelper.EmployeesOIDsWhoSignedDocument.Select(item => { return item.ToStringRepresentation(); }).ToArray()
          });
        }
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    #endregion - Digital Signature -
    #region - Document registration -

    /// <summary>
    /// Renders the document-registration panel and adds whether the current user is a registrator
    /// for the document.
    /// </summary>
    public ActionResult DocumentRegistrationContainerControl(PartialContainerModel partialContainerModel)
    {
      _InitializeViewBag();

      ObjectContainerSettings objectContainerSettings = ObjectContainerSettings.FromPartialContainerModel(
        SessionJalmeZo, partialContainerModel);
      objectContainerSettings.LoadColumnSettings(SessionJalmeZo);

      DocumentRegistrationObjectContainerSettings documentRegistrationObjectContainerSettings
        = new DocumentRegistrationObjectContainerSettings
        {
          ObjectContainerSettings = objectContainerSettings,
        };

      // The document is opened separately because WebDocumentRegistrationHelper is built from an
      // object holder rather than from a session and OID; both are disposed before the view
      // renders.
      using (IObjectHolder documentObject = SessionJalmeZo.OpenObject(partialContainerModel.ObjectModel.ObjectOID.ToOID()))
      using (WebDocumentRegistrationHelper helper = new WebDocumentRegistrationHelper(documentObject))
      {
        documentRegistrationObjectContainerSettings.IsUserRegistrator = helper.IsUserRegistrator;
      }

      return PartialView("~/Views/DocumentRegistration/_DocumentRegistrationContainerControl.cshtml", documentRegistrationObjectContainerSettings);
    }


    /// <summary>
    /// Renders the version journal with stored column settings and no extra flags.
    /// </summary>
    public ActionResult VersionJournalControl(PartialContainerModel partialContainerModel)
    {
      _InitializeViewBag();

      ObjectContainerSettings objectContainerSettings = ObjectContainerSettings.FromPartialContainerModel(
        SessionJalmeZo, partialContainerModel);
      objectContainerSettings.LoadColumnSettings(SessionJalmeZo);

      return PartialView("~/Views/Version/_VersionJournalControl.cshtml", objectContainerSettings);
    }

    /// <summary>
    /// Creates a registration record attached to the document and returns the record's OID for the
    /// client to open.
    /// </summary>
    public ActionResult CreateDocumentRegistrationOID(string documentOID)
    {
      try
      {
        using (IObjectHolder document = SessionJalmeZo.OpenObject(documentOID.ToOID()))
        {
          // A document that has not been saved yet gets a MustFirstSave message instead of a
          // record, since the record has to point to an existing document.
          if (document.IsNew)
          {
            return JsonMesage(Resources.MustFirstSave);
          }
          using (WebDocumentRegistrationHelper helper = new WebDocumentRegistrationHelper(document))
          {
            // Validation failures are returned as a plain message rather than a JsonError, so the
            // client can show the reason without treating it as a server fault.
            try
            {
              helper.ValidateCreateNewRegistrationRecord();
            }
            catch (Exception ex)
            {
              return JsonMesage(ex.Message);
            }
          }

          // The record is created through the document's RegistrationRecords attribute, which
          // makes it a child of that document under that attribute.
          ICategoryDescriptionHolder registrationRecordCategory = SessionJalmeZo.CategoriesManager.GetCategories(
            new DS.OID[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Category.OID })[0];
          IAttributeDescriptionHolder attribute = document.Category[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag];
          using (IObjectHolder nRegistrationRecord = document.CreateObject(attribute, registrationRecordCategory))
          {
            // Only holders that implement IObjectHolderExtender get AllowSavingToServer turned off
            // before SaveChanges; other holders go through SaveChanges unchanged.
            var objectExtender = nRegistrationRecord as IObjectHolderExtender;
            if (objectExtender != null)
            {
              objectExtender.AllowSavingToServer = false;
            }
            // The back-reference from the record to its document is set before saving, so the
            // saved record already carries its LinkedDocument.
            nRegistrationRecord[Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.RegistrationRecord.Attributes.LinkedDocument.Tag].OID = document.Id;
            nRegistrationRecord.SaveChanges();

            return JsonResult(new { registrationOID = nRegistrationRecord.Id.ToStringRepresentation() });
          }
        }
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    /// <summary>
    /// Checks a proposed registration number and date for a registration record and reports the
    /// outcome in one of three response shapes.
    /// </summary>
    public ActionResult ValidateRegistrationNumber(string registrationRecordOID, string regNumber, DateTime regDate)
    {
      try
      {
        using (IObjectHolder registrationRecord = SessionJalmeZo.OpenObject(registrationRecordOID.ToOID()))
        using (WebDocumentRegistrationRecordHelper registrationHelper = new WebDocumentRegistrationRecordHelper(registrationRecord))
        {
          string message;
          bool isFatal;
          // The helper returns true when the number is acceptable; otherwise message explains why
          // and isFatal says whether the problem blocks registration.
          if (registrationHelper.ValidateRegistrationNumber(
            regNumber,
            regDate,
            out message,
            out isFatal))
          {
            // An acceptable number answers with true.
            return JsonResult(true);
          }
          else
          {
            if (isFatal)
            {
              // A fatal problem is sent as an object with an error field, while a non-fatal one
              // goes through JsonMesage, so the client can block in the first case and only warn
              // in the second.
              return JsonResult(new { error = message });
            }
            else
            {
              return JsonMesage(message);
            }
          }
        }
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    #endregion - Document registration -
    #region - Mailing -

    /// <summary>
    /// Renders the mailing panel, reusing the mail plugin's row view for each row.
    /// </summary>
    public ActionResult MailingContainerControl(PartialContainerModel partialContainerModel)
    {
      _InitializeViewBag();

      ObjectContainerSettings objectContainerSettings = ObjectContainerSettings.FromPartialContainerModel(
        SessionJalmeZo, partialContainerModel);
      objectContainerSettings.LoadColumnSettings(SessionJalmeZo);

      // CustomRowPartialUrl points into the mail plugin assembly, so each row is drawn by that
      // plugin's view and not by the default container row.
      objectContainerSettings.CustomRowPartialUrl = "~/Plugin/JalmeZo.Web.Mail.dll/JalmeZo.Web.Mail.Views.MessagingFolder._MailContainerRow.cshtml";

      MailingObjectContainerSettings mailingObjectContainerSettings
        = new MailingObjectContainerSettings
        {
          ObjectContainerSettings = objectContainerSettings,
        };

      return PartialView("~/Views/Mailing/_MailingContainerControl.cshtml", mailingObjectContainerSettings);
    }

    #endregion - Mailing -
    #region - Resolution -

    /// <summary>
    /// Renders the resolution panel, wrapping stored container settings in
    /// ResolutionObjectContainerSettings with no extra fields set.
    /// </summary>
    public ActionResult ResolutionContainerControl(PartialContainerModel partialContainerModel)
    {
      _InitializeViewBag();

      ObjectContainerSettings objectContainerSettings = ObjectContainerSettings.FromPartialContainerModel(
        SessionJalmeZo, partialContainerModel);
      objectContainerSettings.LoadColumnSettings(SessionJalmeZo);

      ResolutionObjectContainerSettings resolutionObjectContainerSettings
        = new ResolutionObjectContainerSettings
        {
          ObjectContainerSettings = objectContainerSettings,
        };
      return PartialView("~/Views/Resolution/_ResolutionContainerControl.cshtml", resolutionObjectContainerSettings);
    }

    #endregion - Resolution -
    #region - Tasks panel -

    /// <summary>
    /// Saves the tasks-folder setting that controls moving closed tasks into the finished folder,
    /// writing the active value straight to that folder attribute.
    /// </summary>
    public ActionResult ChangesMoveCloseDocumentToFinishFolderState(string folderOID, bool active)
    {
      try
      {
        using (IObjectHolder folder = SessionJalmeZo.OpenObject(folderOID.ToOID()))
        {
          folder[Schema.Folders.TasksFolder.Attribute.Move_The_Closed_Tasks_In_The_Folder_Finished].BoolValue = active;
          // The change only lasts once SaveChanges runs; disposing the holder without it would
          // discard the new value.
          folder.SaveChanges();
        }
        return JsonResult(true);
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    #endregion - Tasks panel -
    #region - Documents transfer -

    /// <summary>
    /// Backing field for the lazily created document-project-management interface; it stays null
    /// until the property below is first read.
    /// </summary>
    private InterfaceHolder<IDocumentProjectManagement2> _DocumentProjectManagement2;
    /// <summary>
    /// Creates the interface holder for the "EDMS" module on first use and then returns the same
    /// instance for the rest of this controller instance's life.
    /// </summary>
    private InterfaceHolder<IDocumentProjectManagement2> DocumentProjectManagement2
    {
      get
      {
        if (_DocumentProjectManagement2 == null)
        {
          _DocumentProjectManagement2 = new InterfaceHolder<IDocumentProjectManagement2>(
            SessionJalmeZo,
            "EDMS",
            typeof(IDocumentProjectManagement2).ToString());
        }
        return _DocumentProjectManagement2;
      }
    }

    /// <summary>
    /// Hands ownership of a document to another user through the EDMS module's ChangeOwner; both
    /// arguments are string OIDs converted before the call.
    /// </summary>
    public ActionResult TransferDocument(string documentOID, string userOID)
    {
      try
      {
        DocumentProjectManagement2.Interface.ChangeOwner(documentOID.ToOID(), userOID.ToOID());
        return JsonResult(true);
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    #endregion - Documents transfer -
    #region - Copying document -

    /// <summary>
    /// Creates a new document under a parent object by reusing
    /// ObjectFormController.CreateObjectOID, copies data from the base document into it, and
    /// redirects to the new document's form.
    /// </summary>
    public ActionResult CreateOnBaseDocument(string parentObjectOID, string tag, string categoryOID, string baseDocumentOID)
    {
      ObjectFormController objectFormController = null;
      string result = null;
      try
      {
        // The other controller is resolved from the dependency resolver and is not created by MVC
        // routing, so it is given a ControllerContext built from this request before any action on
        // it is called.
        objectFormController = DependencyResolver.Current.GetService<ObjectFormController>();
        objectFormController.ControllerContext = new ControllerContext(this.Request.RequestContext, objectFormController);
        JsonResult createResult = objectFormController.CreateObjectOID(parentObjectOID, tag, categoryOID) as JsonResult;
        if (createResult != null)
        {
          // RouteValueDictionary turns the anonymous Data object into key/value pairs, so the new
          // OID can be read by property name without knowing the anonymous type.
          RouteValueDictionary resultValues = new RouteValueDictionary(createResult.Data);
          if (resultValues != null && resultValues.Count > 0)
          {
            foreach (KeyValuePair<string, object> resultValue in resultValues)
            {
              // The key is compared in lower case, so "Result" and "result" both match; the loop
              // stops at the first match.
              if (resultValue.Key.ToLower() == "result")
              {
                result = resultValue.Value as string;
                break;
              }
            }
          }
        }
        // Without a usable OID from the create call nothing is copied and the action answers true
        // instead of redirecting.
        if (!string.IsNullOrWhiteSpace(result))
        {
          _SetProperties(result, baseDocumentOID);
          // Redirects to ObjectForm.Show with the new OID so the user lands on the freshly filled
          // document.
          return RedirectToAction("Show", "ObjectForm", new { id = result });
        }
        return JsonResult(true);
      }
      catch (Exception ex)
      {
        throw ex;
      }
    }

    /// <summary>
    /// JSON entry point for the same copy step when the new document already exists; it fills
    /// newDocumentOID from baseDocumentOID and answers true.
    /// </summary>
    public ActionResult FillBaseDocumentData(string newDocumentOID, string baseDocumentOID)
    {
      try
      {
        _SetProperties(newDocumentOID, baseDocumentOID);
        return JsonResult(true);
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    /// <summary>
    /// Copies configured fields from the base document to the new one, adds correspondent data when
    /// an incoming letter is answered by an outgoing one, and links the new document back to the
    /// base document.
    /// </summary>
    private void _SetProperties(string newDocumentOID, string baseDocumentOID)
    {
      // Both holders are disposed by hand at the end and not through using blocks; the finally
      // block disposes whatever is still open after an exception or the early return below.
      IObjectHolder createOnBaseDocument = SessionJalmeZo.OpenObject(newDocumentOID.ToOID());
      IObjectHolder baseDocument = null;
      try
      {
      // The base document is opened inside the try so that a failure here still disposes the
      // already opened new document in the finally block.
      baseDocument = SessionJalmeZo.OpenObject(baseDocumentOID.ToOID());

      string[] attributesToCopy = null;
      // The base document's category is itself opened as an object to read its list of fields used
      // for copying; with no such list attributesToCopy stays null and the generic copy below is
      // skipped.
      using (IObjectHolder baseCategory = SessionJalmeZo.OpenObject(baseDocument.CategoryId))
      {
        IObjectPropertyHolder fieldsUsedCopyingFunctionDocument = baseCategory[DocumentType.Attributes.FieldsUsedCopyingFunctionDocument.Tag];
        if (fieldsUsedCopyingFunctionDocument != null && fieldsUsedCopyingFunctionDocument.Exists)
        {
          attributesToCopy = fieldsUsedCopyingFunctionDocument.StringValues;
        }
      }

      // A new document whose category has no linked-documents attribute leaves the method here
      // without SaveChanges, so none of the copied values are stored for it.
      IAttributeDescriptionHolder linkedDocumentsAttribute = createOnBaseDocument.Category[Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_LINKED_DOCUMENTS];
      if (linkedDocumentsAttribute == null)
      {
        return;
      }

      // The correspondent step runs only when the new document is or inherits from an outgoing
      // letter and the base is or inherits from an incoming letter, checked through category
      // inheritance.
      if (SessionJalmeZo.ObjectDataCategoriesManager.IsOrInheritedFrom(createOnBaseDocument.Category.Id, Schema.CA_OutgoingLetter.CategoryId)
        && SessionJalmeZo.ObjectDataCategoriesManager.IsOrInheritedFrom(baseDocument.Category.Id, Schema.CA_IncomingLetter.CategoryId))
      {
        IObjectPropertyHolder baseCorrespondentProperty = baseDocument[Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_KORRESPONDENT];
        if (baseCorrespondentProperty.Exists)
        {
          DS.OID correspondentOID = baseCorrespondentProperty.OID;
          // The incoming letter has a single correspondent while the outgoing letter holds a list,
          // so the value is wrapped in a one-element OID array, replacing any correspondents
          // already set.
          createOnBaseDocument[Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_KORRESPONDENTS].OIDs = new DS.OID[] { correspondentOID };

          IObjectPropertyHolder baseIncomingRegNumberSourceProperty = baseDocument[Schema.PropertyTags.CA_IncomingLetter.PR_REGNUMBER_SOURCE];
          if (baseIncomingRegNumberSourceProperty != null && baseIncomingRegNumberSourceProperty.Exists)
          {
            string baseIncomingRegNumberSource = baseIncomingRegNumberSourceProperty.StringValue;
            // The source registration number of the incoming letter is written into the outgoing
            // letter's to-number field, but only when that field exists on the new document.
            IObjectPropertyHolder fieldPropToNumber = createOnBaseDocument[Schema.PropertyTags.CA_OutgoingLetter.EDMS_FIELD_TO_NUMBER];
            if (fieldPropToNumber != null)
            {
              fieldPropToNumber.StringValue = baseIncomingRegNumberSource;
            }
          }
        }
      }

      // The generic copy runs after the correspondent step, so a field that is both in the
      // configured list and set above ends with the value CopyDocument writes.
      if (attributesToCopy != null && attributesToCopy.Length != 0)
      {
        var copyDocument = new CopyDocument(SessionJalmeZo);
        copyDocument.Copy(baseDocument, createOnBaseDocument, attributesToCopy);
      }
      // The base document is added to the new document's linked documents before the single
      // SaveChanges, so the copied values and the link are saved together.
      createOnBaseDocument.AddObjects(linkedDocumentsAttribute, new DS.OID[] { baseDocument.Id });
      createOnBaseDocument.SaveChanges();
      // Each holder is set to null right after disposing so the finally block does not dispose it
      // a second time.
      createOnBaseDocument.Dispose();
      createOnBaseDocument = null;
      baseDocument.Dispose();
      baseDocument = null;
      }
      finally
      {
        if (createOnBaseDocument != null)
        {
          createOnBaseDocument.Dispose();
        }
        if (baseDocument != null)
        {
          baseDocument.Dispose();
        }
      }
    }

    #endregion - Copying document -
    #region - Linked documents -

    /// <summary>
    /// Resolves what the user typed as a document reference into an OID string, accepting either a
    /// numeric id or an OID in string form, and answers with a message when the target cannot be
    /// used.
    /// </summary>
    public ActionResult GetOIDByValue(string documentID)
    {
      try
      {
        Int32 value = -1;
        // Numeric input is treated as an object id, for example "12345" becomes GetOIDById(12345);
        // any other text must be exactly 40 characters to be parsed as an OID.
        if (Int32.TryParse(documentID, out value))
        {
          var oids = SessionJalmeZo.ObjectDataManager.GetOIDById(value);
          string result = _CheckDocumentOID(oids);
          // _CheckDocumentOID signals success with an empty string, so any other text is a reason
          // sent back to the user through JsonMesage.
          if (string.IsNullOrEmpty(result))
          {
            return JsonResult(new { documentOID = oids.ToStringRepresentation() });
          }
          return JsonMesage(result);
        }
        else
        {
          if (documentID.Length != 40)
          {
            return JsonMesage(JalmeZo.Web.EDMS.Models.Properties.Resource.InvalidDocumentID);
          }
          // A 40-character string that OID.FromString cannot parse lands in the bare catch and
          // gets the same InvalidDocumentID message as a wrong length.
          try
          {
            var oids = OID.FromString(documentID);
            string result = _CheckDocumentOID(oids);
            if (string.IsNullOrEmpty(result))
            {
              return JsonResult(new { documentOID = oids.ToStringRepresentation() });
            }
            return JsonMesage(result);
          }
          catch
          {
            return JsonMesage(JalmeZo.Web.EDMS.Models.Properties.Resource.InvalidDocumentID);
          }
        }
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    /// <summary>
    /// Returns an empty string when the OID names an existing, readable object whose category is or
    /// inherits from Document or RoutePoint, otherwise the localized reason for the first check
    /// that fails.
    /// </summary>
    private string _CheckDocumentOID(DS.OID documentOID)
    {
      // The checks run in a fixed order: existence first, then read access, then category, so a
      // hidden object is reported as access denied and never shown as "not a document".
      if (!SessionJalmeZo.ObjectDataManager.GetExistance(documentOID))
      {
        return JalmeZo.Web.EDMS.Models.Properties.Resource.NotFoundError;
      }
      if (!SessionJalmeZo.ObjectDataManager.AccessControlManager.CanIReadObjects(new DS.OID[] { documentOID })[0])
      {
        return JalmeZo.Web.EDMS.Models.Properties.Resource.AccessDeniedText;
      }
      // Only the category property is fetched, which keeps the check cheap; no result at all is
      // reported as access denied.
      DS.ObjectProperty[] categoryInformations = SessionJalmeZo.ObjectDataManager.GetProperties(
        documentOID,
        new DS.TPropertyTag[] { PropertyTags.ObjectCategoryOID });
      if (categoryInformations == null || categoryInformations.Length == 0)
      {
        return JalmeZo.Web.EDMS.Models.Properties.Resource.AccessDeniedText;
      }
      // A returned property whose tag is not the category tag is reported as a damaged object.
      if (!categoryInformations[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
      {
        return JalmeZo.Web.EDMS.Models.Properties.Resource.ObjectDamagedText;
      }

      DS.OID category = categoryInformations[0].Value.GetoidVal();
      if (!SessionJalmeZo.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(category, Document.Category.OID)
        && !SessionJalmeZo.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(category, RoutePoint.Category.OID))
      {
        return JalmeZo.Web.EDMS.Models.Properties.Resource.NotDocument;
      }

      return string.Empty;
    }

    /// <summary>
    /// Adds a two-way link between a document and the document the user entered, which may be given
    /// as a numeric id or as a 40-character OID string.
    /// </summary>
    public ActionResult InsertLink(string documentID, string insertedDocumentID)
    {
      try
      {
        DS.OID doc = documentID.ToOID();
        DS.OID insertDoc = OID.Unspecified;
        // Input that is not 40 characters and not a number ends the request with true and no link,
        // and a failing id lookup is swallowed so the OID stays Unspecified.
        if (insertedDocumentID.Length != 40)
        {
          Int32 value;
          if (Int32.TryParse(insertedDocumentID, out value))
          {
            try
            {
              insertDoc = SessionJalmeZo.ObjectDataManager.GetOIDById(value);
            }
            catch { }
          }
          else
          {
            return JsonResult(true);
          }
        }
        else
        {
          try
          {
            insertDoc = OID.FromString(insertedDocumentID);
          }
          catch
          {
            return JsonResult(true);
          }
        }

        // Every unresolved case reaches this check or an earlier return and answers true with
        // nothing linked, so the client cannot tell a silent skip from a real link by the response
        // alone.
        if (insertDoc.IsEmptyOrUnspecified())
        {
          return JsonResult(true);
        }

        // The remaining checks throw JalmeZoException, so the user gets a JsonError naming the
        // problem: a missing object, linking a document to itself, or a target that is not a
        // Document.
        if(!SessionJalmeZo.ObjectDataManager.GetExistance(insertDoc))
        {
          throw new JalmeZoException(Resources.ObjectNotExistsError);
        }

        if(doc.IsEquals(insertDoc))
        {
          throw new JalmeZoException(Resources.InsertError);
        }

        if(!SessionJalmeZo.CategoriesManager.IsObjectBelongToCategory(insertDoc, Document.Category.OID))
        {
          throw new JalmeZoException(string.Format(Resources.IsNotDocumentError, 
              SessionJalmeZo.GetObjectDisplayName(insertDoc)));
        }

        // The first call puts the inserted document under this document's linked documents; the
        // second adds the reverse entry so each document lists the other.
        SessionJalmeZo.ObjectDataManager.AddChild(doc, Schema.ObjectWithLinkedDocuments.Attributes.LinkedDocuments.Tag, insertDoc);
        SessionJalmeZo.ObjectDataManager.AddChild(insertDoc, Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS, doc);
        return JsonResult(true);
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    /// <summary>
    /// Adds only the reverse link: each object in objectsIDs gets documentID under its
    /// linked-documents field, and the document's own list is not touched here.
    /// </summary>
    public ActionResult MakeBackLinkToDocument(string documentID, string[] objectsIDs)
    {
      try
      {
        DS.OID doc = documentID.ToOID();
        // The loop stops at the first failing AddChild, so objects earlier in the array keep their
        // links while later ones get none.
        for (int i = 0; i < objectsIDs.Length; i++)
        {
          DS.OID insertDoc = objectsIDs[i].ToOID();
          SessionJalmeZo.ObjectDataManager.AddChild(insertDoc, Schema.PropertyTags.CA_IncomingLetter.EDMS_FIELD_LINKED_DOCUMENTS, doc);
        }
        return JsonResult(true);
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }
    #endregion - Linked documents -
    #region - Messaging -

    /// <summary>
    /// Starts a new mail message for a saved document through the business-logic mailing module and
    /// returns the message OID; it differs from NewMailWithoutAttach only in passing true to
    /// CreateNewMessage.
    /// </summary>
    public ActionResult NewMailWithAttach(string documentID)
    {
      try
      {
        using (IObjectHolder document = SessionJalmeZo.OpenObject(documentID.ToOID()))
        {
          if (document.IsNew)
          {
            return JsonMesage(Resources.MustFirstSave);
          }
          DS.OID message = OID.Unspecified;
          // The module interface is looked up by module name and interface type name, cast, and
          // disposed as soon as the message is created.
          using (var mailingManagement = (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.IMailingManagement)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface(
            "Business logic",
            typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.IMailingManagement).FullName))
          {
            message = mailingManagement.CreateNewMessage(document.Id, true);
          }
          // The message OID is read after the interface is disposed, so only the returned value
          // and no live module object is used in the response.
          return JsonResult(new { messageOID = message.ToStringRepresentation() });
        }
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    /// <summary>
    /// Same flow as NewMailWithAttach, passing false to CreateNewMessage; an unsaved document gets
    /// the MustFirstSave message.
    /// </summary>
    public ActionResult NewMailWithoutAttach(string documentID)
    {
      try
      {
        using (IObjectHolder document = SessionJalmeZo.OpenObject(documentID.ToOID()))
        {
          if (document.IsNew)
          {
            return JsonMesage(Resources.MustFirstSave);
          }
          DS.OID message = OID.Unspecified;
          using (var mailingManagement = (Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.IMailingManagement)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface(
            "Business logic",
            typeof(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Mailing.IMailingManagement).FullName))
          {
            message = mailingManagement.CreateNewMessage(document.Id, false);
          }
          return JsonResult(new { messageOID = message.ToStringRepresentation() });
        }
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    /// <summary>
    /// Uses the digital-signature module's own mailing interface instead of the business-logic one,
    /// creating the message with CreateNewMessageWithSignedFiles for a saved document.
    /// </summary>
    public ActionResult NewMailWithSignedFiles(string documentID)
    {
      try
      {
        using (IObjectHolder document = SessionJalmeZo.OpenObject(documentID.ToOID()))
        {
          if (document.IsNew)
          {
            return JsonMesage(Resources.MustFirstSave);
          }
          DS.OID message = OID.Unspecified;
          using (var mailingManagement = (Dravodor.JalmeZo.ExternalModules.DigitalSignature.Mailing.IMailingManagement)SessionJalmeZo.ExternalModuleManager.GetExternalModuleInterface(
            "Digital signature",
            typeof(Dravodor.JalmeZo.ExternalModules.DigitalSignature.Mailing.IMailingManagement).FullName))
          {
            message = mailingManagement.CreateNewMessageWithSignedFiles(document.Id);
          }
          return JsonResult(new { messageOID = message.ToStringRepresentation() });
        }
      }
      catch (Exception ex)
      {
        return JsonError(ex);
      }
    }

    #endregion - Messaging -
  }
}
