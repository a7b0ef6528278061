/*
 * A hidden phantom form that attaches registration logic to a newly created document when the
 * document's card form does not handle registration itself. During Init, for creation only and for
 * categories not derived from LogicDisabled, it looks for the first document card form among the
 * sibling views. If that card form is not an IDocumentForm, the phantom waits for the card to be
 * activated, then unsubscribes and builds a RegistrationHelper around the holder and the card.
 * Shutdown removes any pending subscription and disposes the helper.
 */
using System;
using System.Windows.Forms;
using Dravodor.JalmeZo.Cryptography;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.DigitalSignature;
using static Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using System.ComponentModel;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.Category;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Commands;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema;
using Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Registration;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard;
using Dravodor.JalmeZo.EDMS.Plugins.Documents;
using Dravodor.TemplateLibrary;
using DS;

namespace Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration
{
    [ToolboxItem(false), Browsable(false)]
    internal class RegistrationDocumentPhantomForm : BasePropertiesControl
    {
        private IInplaceFormView _DocumentForm;
        /// <summary>
        /// Records whether the activation handler is currently attached; _Unsubcribe relies on this
        /// flag.
        /// </summary>
        private bool _DocumentFormSubcribed = false;
        private IDocumentCardInplaceForm _DocumentCardForm;
        private Documents.RegistrationHelper _RegistrationHelper;

        public override System.Windows.Forms.Control Control
        {
            get
            {
                // фантомная форма не имеет компонента для отображения
                return null;
            }
        }

        protected override string FormUniqueName
        {
            // The same name that RegistrationDocumentPhantomFormInfo registers.
            get { return RegistrationDocumentPhantomFormInfo.UniqName; }
        }

        public override void InstallInContainerComplete(IInplaceFormView inplaceFormView)
        {
            base.InstallInContainerComplete(inplaceFormView);
        }

        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);

            // Each Init starts without a helper; one is built later, and only on card activation.
            _RegistrationHelper = null;

            // Opening an existing document leaves the form inert; only creation goes on.
            if (!creation)
                return;

            ICategoryDescriptionHolder openedDocumentCategory = objectHolder.Category;
            if (null == openedDocumentCategory)
                return;

            // Categories that inherit from LogicDisabled get no registration logic.
            if (openedDocumentCategory.IsOrInheritedFrom(LogicDisabled.Category.ID))
                return;

            // Finds the card view and, through the out parameter, its card form in a single pass.
            _DocumentForm = _FindDocumentForm(out _DocumentCardForm);
            if (_DocumentForm != null)
            {
                // категория регистрируемая, форма для карточки найдена
                IDocumentForm docFormWithRegLogic = _DocumentCardForm as IDocumentForm;
                if (docFormWithRegLogic != null)
                {
                    // у этой формы свой регистратор
                    return;
                }

                System.Diagnostics.Trace.WriteLine("RegistrationDocumentPhantomForm: docFormWithRegLogic==null, activated after-save registration logic " +
                    " id:" + objectHolder.Id.ToStringRepresentation() + " (" + openedDocumentCategory.Name + ")");

                // The handler is attached and the flag set, so Shutdown can detach it if
                // activation never happens.
                _DocumentForm.OnInplaceFormActivated += new InplaceFormActivationChanged(_DocumentForm_OnInplaceFormActivated);
                _DocumentFormSubcribed = true;
            }
        }

        private IInplaceFormView _FindDocumentForm(out IDocumentCardInplaceForm documentCardForm)
        {
            // Returns the first view whose form is a document card, or null for both when there is
            // none.
            foreach (IInplaceFormView view in InplaceFormCollectionContainer)
            {
                IDocumentCardInplaceForm foundDocumentCardForm = view.InplaceForm as IDocumentCardInplaceForm;
                if (foundDocumentCardForm != null)
                {
                    documentCardForm = foundDocumentCardForm;
                    return view;
                }
            }

            documentCardForm = null;
            return null;
        }

        private void _DocumentForm_OnInplaceFormActivated()
        {
            // только 1 раз требуется активация логики регистрации
            if (_DocumentCardForm == null) throw new ApplicationException("_DocumentCardForm == null");
            // Removing with a new delegate works because delegates with the same target and method
            // compare equal; detaching here makes the handler run only once.
            _DocumentForm.OnInplaceFormActivated -= new InplaceFormActivationChanged(_DocumentForm_OnInplaceFormActivated);
            _DocumentFormSubcribed = false;

            // The null check keeps a second helper from being created.
            if (null == _RegistrationHelper)
            {
                _RegistrationHelper = new Documents.RegistrationHelper(this.ObjectHolder, _DocumentCardForm, "RegistrationDocumentPhantomForm");

                System.Diagnostics.Trace.WriteLine("RegistrationDocumentPhantomForm: _RegistrationHelper created for " +
                    " id:" + this.ObjectHolder.Id.ToStringRepresentation() + " (" + this.ObjectHolder.Category.Name + ")");

            }
        }

        private void _Unsubcribe()
        {
            if (null != _DocumentForm)
            {
                // The flag avoids detaching a handler that activation has already removed.
                if (_DocumentFormSubcribed)
                {
                    _DocumentForm.OnInplaceFormActivated -= new InplaceFormActivationChanged(_DocumentForm_OnInplaceFormActivated);
                    _DocumentFormSubcribed = false;
                }
            }
        }

        public override void Shutdown()
        {
            _Unsubcribe();
            // The helper exists only if the card was activated; it is released before the base
            // shutdown.
            if (null != _RegistrationHelper)
            {
                Disposable.TryDisposeAndClear(ref _RegistrationHelper);
            }

            base.Shutdown();
        }
    }
}
