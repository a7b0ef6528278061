/*
 * Embeds the report templates linked to the bound object through its "Linked templates" attribute.
 * Whenever a window for a template opens, _PrepareReportSourceForFrom finds the first inplace view
 * that is an IReportDesign and points its source fields at the request category. This covers an
 * existing template, a new one and the selection window. Selection is redirected to the
 * "Templates" attribute of the reporting category. A new object's display name is seeded from the
 * owner or from a dictionary document view before the base handler runs.
 */
using System;

using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.Data.Reporting;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;

using DS;
using System.Collections.Generic;

namespace Dravodor.JalmeZo.Request.Plugin.RequestType
{
    public partial class RequestTypeReportContainerForm : ObjectContainerInplaceForm
    {
        public RequestTypeReportContainerForm()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get
            {
                return RequestTypeReportContainerFormInfo.FormUniqueName;
            }
        }

        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (ObjectHolder == null)
                {
                    return null;
                }
                return ObjectHolder.Category["Linked templates"];
            }
            set
            {
                base.ContainerAttribute = value;
            }
        }

        /// <summary>
        /// The report design is prepared before the base handler, so its field category is already
        /// set when base processing continues.
        /// </summary>
        protected override void OnSelectedObjectFormShown(IWindowForm windowForm, IObjectHolder openedObject)
        {
            _PrepareReportSourceForFrom(windowForm);
            base.OnSelectedObjectFormShown(windowForm, openedObject);
        }

        /// <summary>
        /// Unlike the route forms, each view's FormUniqueName is compared with
        /// DictionaryDocumentForm.UniqueName before the cast, so views with another name are
        /// skipped. For example, owner "Type A" with text box "Invoice" gives "Invoice", and owner
        /// "Type A" with an empty box gives "Type A".
        /// </summary>
        protected override void OnCreatingFormShown(IWindowForm createdForm, IObjectHolder openedObject)
        {
            _PrepareReportSourceForFrom(createdForm);
            string displayName = string.Empty;
            if (ObjectHolder[PropertyTags.DisplayName].Exists)
            {
                displayName = ObjectHolder[PropertyTags.DisplayName].StringValue;
            }
            foreach (IInplaceFormView inplaceView in InplaceFormCollectionContainer)
            {
                if (inplaceView.FormUniqueName == Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary.DictionaryDocumentForm.UniqueName)
                {
                    Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary.DictionaryDocumentForm dictionaryDocumentForm = inplaceView.InplaceForm as Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary.DictionaryDocumentForm;
                    if (dictionaryDocumentForm != null)
                    {
                        if (string.IsNullOrEmpty(dictionaryDocumentForm.TextBoxDisplayName.Text) == false)
                        {
                            displayName = dictionaryDocumentForm.TextBoxDisplayName.Text;
                        }
                        break;
                    }
                }
            }
            openedObject[PropertyTags.DisplayName].StringValue = displayName;
            base.OnCreatingFormShown(createdForm, openedObject);
        }

        /// <summary>
        /// If sender is not an IWindowForm, null is passed on, and the preparation step then
        /// changes nothing.
        /// </summary>
        protected override void _ObjectModelSelectionFormHelper_OnBeforeSelectionFormShow(object sender, EventArgs e)
        {
            // The selection helper raises this with the selection window as sender.
            this._PrepareReportSourceForFrom(sender as IWindowForm);
            base._ObjectModelSelectionFormHelper_OnBeforeSelectionFormShow(sender, e);
        }

        /// <summary>
        /// Only windows implementing IDefaultWindowForm are searched. The first inplace view that
        /// is an IReportDesign gets the category and later ones are left untouched. If none is
        /// found the method returns with no effect.
        /// </summary>
        private void _PrepareReportSourceForFrom(IWindowForm form)
        {
            IReportDesign reportDesign = null;
            IDefaultWindowForm defaultWindowForm = form as IDefaultWindowForm;
            if (defaultWindowForm != null)
            {
                foreach (IInplaceFormView inplaceView in defaultWindowForm.InplaceFormCollectionContainer)
                {
                    reportDesign = inplaceView.InplaceForm as IReportDesign;
                    if (reportDesign != null)
                    {
                        break;
                    }
                }
            }
            if (reportDesign != null)
            {
                // The request category is looked up by its full name through the bound object's
                // session on each call, so ObjectHolder must be set here.
                reportDesign.SourceFiledsCategory = ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "Dravodor.JalmeZo.Request.Request" })[0];
            }
        }

        /// <summary>
        /// The attribute passed in is ignored. The selection always uses the "Templates" attribute
        /// of the reporting category, and a null category yields null instead of calling the base.
        /// </summary>
        protected override OID[] _SelectObjectsThroughObjectModelForm(IAttributeDescriptionHolder containerAttributeToSelect)

        {
            ICategoryDescriptionHolder category = ObjectHolder.Session.CategoriesManager.FindCategories(new string[] { "JalmeZo.Business logic.Reporting.Object with reports" })[0];
            if (category == null)
            {
                return null;
            }
            return base._SelectObjectsThroughObjectModelForm(category["Templates"]);
        }

        /// <summary>
        /// Unlike the route forms, both Visible and Enabled are forced on after the base update,
        /// overriding whatever state the base chose.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            this._ActionCreateObject.Visible = true;
            this._ActionCreateObject.Enabled = true;
        }
    }
}
