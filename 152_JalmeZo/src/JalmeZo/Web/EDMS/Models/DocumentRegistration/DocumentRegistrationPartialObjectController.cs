/*
 * Connects the registration-record partial form to WebDocumentRegistrationRecordHelper, creating a
 * fresh helper in each step. BeforeLoad initializes the helper and copies its number, date, edit
 * flag and numerator flag into the form. BeforeSave records whether the model is new and, if so,
 * registers with the submitted number and date. AfterSave changes the registration of an existing
 * record and then reloads the model. BeforeSave must run before AfterSave on the same instance,
 * because _IsNew carries the new-or-existing decision between them. The container info class
 * describes the registration container on documents, shown to the Registers group.
 */
using System;
using DS;
using System.Web;
using System.Web.UI;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.DocumentCard.Helpers;
using JalmeZo.Web.Extenders;
using JalmeZo.Web.Helpers;
using JalmeZo.Web.Models;
using JalmeZo.Web.Modules;
using JalmeZo.Web.Modules.Containers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Modules.ToolBar;
using JalmeZo.Web.ObjectForm;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.EDMS.Plugins.Data.DocumentRegistration;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ObjectModel;

namespace JalmeZo.Web.EDMS.Models.DocumentRegistration
{
    public class DocumentRegistrationPartialObjectController : BasePartialViewObjectController
    {
        /// <summary>
        /// Set in BeforeSave and read in AfterSave. Its default of false means AfterSave treats the
        /// record as existing if BeforeSave did not run first.
        /// </summary>
        private bool _IsNew = false;
        
        public DocumentRegistrationPartialObjectController(IFormInfo formInfo, ApplicationController ApplicationController, PartialFormModel partialFormModel) : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        public override void BeforeLoad()
        {
            base.BeforeLoad();

            using (var webDocumentRegistrationRecordHelper = new WebDocumentRegistrationRecordHelper(_PartialFormModel.ObjectHolder))
            {
                try
                {
                    // For a new model, Initialize saves the registrator and department before any
                    // value is copied into the form.
                    webDocumentRegistrationRecordHelper.Initialize(_PartialFormModel.IsNew);
                    _SaveValue(DocumentRegistrationPartialFormInfo.NewNumberProperyName, webDocumentRegistrationRecordHelper.NewNumber);
                    _SaveValue(DocumentRegistrationPartialFormInfo.RegistrationDateProperyName, webDocumentRegistrationRecordHelper.RegistrationDate);
                    _SaveValue(DocumentRegistrationPartialFormInfo.UserCanEditProperyName, webDocumentRegistrationRecordHelper.UserCanEdit);
                    _SaveValue(DocumentRegistrationPartialFormInfo.UseNumerator, webDocumentRegistrationRecordHelper.UseNumerator);
                }
                catch (Exception ex)
                {
                    // Any failure during initialization is caught and stored in the ViewBag
                    // instead of being thrown, and values not yet copied stay unset.
                    _ApplicationController.ViewBag.ErrorResultSaveForm = ex;
                }
            }
        }

        public override void AfterLoad()
        {
            base.AfterLoad();
            // Forces the combined view-and-edit mode after the base load, whatever mode the base
            // chose.
            _PartialFormModel.EditMode = EditMode.ViewAndEdit;
        }

        public override void BeforeSave()
        {
            base.BeforeSave();
            
            _IsNew = this._PartialFormModel.IsNew;

            if (_IsNew)
            {
                string newNumber = this._PartialFormModel.GetPartialPropertyStringValue(this._ViewFormInfo.UniqueName,
                    DocumentRegistrationPartialFormInfo.NewNumberProperyName);
                // If the form supplies no date, the session's current time converted to local time
                // is used.
                DateTime date = this._PartialFormModel.GetPartialPropertyDateTimeValue(this._ViewFormInfo.UniqueName,
                                    DocumentRegistrationPartialFormInfo.RegistrationDateProperyName)
                                ?? this._PartialFormModel.ObjectHolder.Session.UTCTime.ToLocalTime();


                using (var webDocumentRegistrationRecordHelper = new WebDocumentRegistrationRecordHelper(this._PartialFormModel.ObjectHolder))
                {
                    if (_IsNew)
                    {
                        // Registration happens before the base save completes, and only for new
                        // records.
                        webDocumentRegistrationRecordHelper.Registr(date, newNumber);

                    }
                }
                                
            }
        }

        public override void AfterSave()
        {
            base.AfterSave();
            using (var webDocumentRegistrationRecordHelper = new WebDocumentRegistrationRecordHelper(this._PartialFormModel.ObjectHolder))
            {
                // Existing records get their registration changed after saving, using the possibly
                // edited number and date from the form.
                if (_IsNew == false)
                {
                    string number = this._PartialFormModel.GetPartialPropertyStringValue(this._ViewFormInfo.UniqueName,
                        DocumentRegistrationPartialFormInfo.NewNumberProperyName);
                    
                    DateTime date = this._PartialFormModel.GetPartialPropertyDateTimeValue(this._ViewFormInfo.UniqueName,
                                        DocumentRegistrationPartialFormInfo.RegistrationDateProperyName)
                                    ?? this._PartialFormModel.ObjectHolder.Session.UTCTime.ToLocalTime();
                    webDocumentRegistrationRecordHelper.ChangeDocumentRegistration(date, number);
                }
            }

            // Reloads the model so the form shows the values stored after registration or the
            // change.
            this._PartialFormModel.Load(_ApplicationController);
        }
    }


    /// <summary>
    /// Describes the registration-records container on documents of the "Document
    /// registration.Document" category. Its content comes from the EDMS controller's
    /// DocumentRegistrationContainerControl action, and it is not loaded with the form.
    /// </summary>
    public class DocumentRegistrationContainerPartialContainerInfo : IPartialContainerInfo, IControllerFormInfo, IToolBarInfo, IFormInfoUserGroup
    {
        public static string FormUniqueName = typeof(DocumentRegistrationContainerPartialContainerInfo).FullName;

       
        public string ToolBarUrl
        {
            get { return string.Empty; }
        }
        
        public string URL
        {
            get { return string.Empty; }    
        }

        public PositionEnum Position
        {
            get { return PositionEnum.Top; }
        }

        public string Name
        {
            get { return Resources.RegistrationContainerName; }
        }

        public string Description
        {
            get { return Resources.RegistrationContainerDescription; }
        }

        public string UniqueName
        {
            get
            {
                return FormUniqueName;
            }
        }

        public string Icon
        {
            get
            {
                return "/Content/Temp/JalmeZo.Web.EDMS.Content.Images.DocumentRegistration_16x16.png";
            }
        }

        public int PositionIndex
        {
            get { return 6; }
        }

        public string[] CategoryNames
        {
            get
            {
                return new[] { "JalmeZo.Business logic.Document registration.Document" };
            }
        }

        public IPartialViewObjectController CreateObjectController(ApplicationController applicationController, PartialFormModel partialFormModel)
        {
            // Creates no object controller for the container. Its content comes from the
            // controller and action named below.
            return null;
        }

        public string ContainerTag 
        {
            // Both the tag form and the attribute name point to the document's RegistrationRecords
            // attribute, which holds the container's records.
            get { return Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Tag.ToStringRepresentation(); }
        }

        public string ContainerAttributeName
        {
            get { return Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegistrationRecords.Name; }
        }

        public string ControllerName
        {
            get { return "EDMS"; }
        }

        public string ActionName
        {
            get { return "DocumentRegistrationContainerControl"; }
        }

        public bool ShowInLoad
        {
            get { return false; }
        }

        public DS.OID[] UserGroups
        {
            // Lists the Registers group as the only group in this form's user-group list.
            get { return new DS.OID[] {Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Groups.Registers}; }
        }
    }
}
