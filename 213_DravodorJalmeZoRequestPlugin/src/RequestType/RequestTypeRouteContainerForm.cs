/*
 * Shows the objects held in the bound object's "Linked routes" attribute as an embedded container
 * form and lets the user create new ones. When the creation window opens, the new object's display
 * name comes from the owning object, unless the first dictionary document view in this container
 * has non-empty display-name text. The form identifies itself through
 * RequestTypeRouteContainerFormInfo.FormUniqueName.
 */
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.BusinessLogic.Dictionary;

namespace Dravodor.JalmeZo.Request.Plugin.RequestType
{
    public partial class RequestTypeRouteContainerForm : ObjectContainerInplaceForm
    {
        public RequestTypeRouteContainerForm()
        {
            InitializeComponent();
        }

        protected override string FormUniqueName
        {
            get
            {
                return RequestTypeRouteContainerFormInfo.FormUniqueName;
            }
        }

        /// <summary>
        /// The getter ignores what the setter passed to the base. It returns null with no bound
        /// object, otherwise it always returns the "Linked routes" attribute of the bound object's
        /// category.
        /// </summary>
        public override IAttributeDescriptionHolder ContainerAttribute
        {
            get
            {
                if (ObjectHolder == null)
                {
                    return null;
                }
                return ObjectHolder.Category["Linked routes"];
            }
            set
            {
                base.ContainerAttribute = value;
            }
        }

        /// <summary>
        /// The base sets up buttons first, then the create action is forced visible. The null check
        /// covers a base that created no such action.
        /// </summary>
        protected override void UpdateActionsButtons()
        {
            base.UpdateActionsButtons();
            if (_ActionCreateObject != null)
            {
                _ActionCreateObject.Visible = true;
            }
        }

        /// <summary>
        /// For example, owner "Type A" with text box "Route 2" gives "Route 2", and owner "Type A"
        /// with an empty box gives "Type A". The break means only the first dictionary document
        /// view is consulted, whatever its text.
        /// </summary>
        protected override void OnCreatingFormShown(IWindowForm createdForm, IObjectHolder openedObject)
        {
            string displayName = string.Empty;
            if (ObjectHolder[PropertyTags.DisplayName].Exists)
            {
                displayName = ObjectHolder[PropertyTags.DisplayName].StringValue;
            }
            foreach (IInplaceFormView inplaceView in InplaceFormCollectionContainer)
            {
                DictionaryDocumentForm dictionaryDocumentForm = inplaceView.InplaceForm as DictionaryDocumentForm;
                if (dictionaryDocumentForm != null)
                {
                    if (string.IsNullOrEmpty(dictionaryDocumentForm.TextBoxDisplayName.Text) == false)
                    {
                        displayName = dictionaryDocumentForm.TextBoxDisplayName.Text;
                    }
                    break;
                }
            }
            // The name is set before the base handler runs, so it is present when base processing
            // continues.
            openedObject[PropertyTags.DisplayName].StringValue = displayName;
            base.OnCreatingFormShown(createdForm, openedObject);
        }
    }
}
