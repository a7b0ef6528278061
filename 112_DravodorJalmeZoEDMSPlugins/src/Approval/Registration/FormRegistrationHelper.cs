/*
 * Finds the document-registration inplace form that can be reached from a view site and asks it to
 * register the current document. TryRegistrDocument calls _RegisterDocument, which gets the form
 * from _GetDocumentRegistration_MainDocument and throws the "not supported" resource message if no
 * form is found. The search checks at most four nested view sites. At each level it takes the
 * site's context form and, if that form is a BasePropertiesControl, looks in its inplace
 * collection under DocumentRegistrationContainerForm.UniqueName. The only state is the view site
 * given to the constructor.
 */
using Dravodor.JalmeZo.EDMS.Plugins.DocumentRegistration;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View;
using System;

namespace Dravodor.JalmeZo.EDMS.Plugins.Approval.Registration
{
    internal class FormRegistrationHelper : IDisposable
    {
        #region Fields

        /// <summary>
        /// Starting point of the search for the registration form; it is set once by the
        /// constructor and never replaced.
        /// </summary>
        private IViewSite _ViewSite;

        #endregion
        #region Constructors
        public FormRegistrationHelper(IViewSite viewSite)
        {
            _ViewSite = viewSite;
        }
        #endregion
        #region Methods

        /// <summary>
        /// Выполняет попытку регистрации документа
        /// </summary>
        /// <param name="objectHolder">Документ</param>
        /// <param name="registrationInfo">Регистрационная информация</param>
        /// <returns>Пыталась ли регистрация выполнится</returns>
        public bool TryRegistrDocument(IObjectHolder objectHolder, out RegistrationInfo registrationInfo)
        {
            // A missing registration form throws inside _RegisterDocument, so false here only
            // means the form was found but returned no registration info.
            registrationInfo = _RegisterDocument();

            if (registrationInfo == null) return false;

            return true;
        }
        /// <summary>
        /// Throws a JalmeZoException when no level holds the registration form, so that case
        /// reaches the caller as an exception rather than as a false result.
        /// </summary>
        private RegistrationInfo _RegisterDocument()
        {
            var documentRegistrationContainerForm = _GetDocumentRegistration_MainDocument();

            if (documentRegistrationContainerForm == null)
                throw new JalmeZo.ApplicationServer.JalmeZoException(Resources.NotSupportRegistrationError);

            return documentRegistrationContainerForm.RegisterDocument();
        }

        /// <summary>
        /// Each failed level hands back its properties control, and that control's own ViewSite is
        /// searched next. A null view site, a missing context form or a context form that is not a
        /// BasePropertiesControl ends the walk early. The result is null if all four levels fail,
        /// for example when only the third level's context form is a properties control and it also
        /// lacks the form.
        /// </summary>
        private IDocumentRegistrationContainerForm _GetDocumentRegistration_MainDocument()
        {
            var documentRegistrationContainerForm = default(IDocumentRegistrationContainerForm);
            BasePropertiesControl basePropertiesControl;

            documentRegistrationContainerForm = _GetDocumentRegistrationContainerForm(_ViewSite, out basePropertiesControl);
            // вдруг вложенный уровень
            if (documentRegistrationContainerForm == null && basePropertiesControl != null)
            {
                BasePropertiesControl basePropertiesControl2;

                documentRegistrationContainerForm = _GetDocumentRegistrationContainerForm(basePropertiesControl.ViewSite, out basePropertiesControl2);
                // вдруг вложенный уровень
                if (documentRegistrationContainerForm == null && basePropertiesControl2 != null)
                {
                    BasePropertiesControl basePropertiesControl3;

                    documentRegistrationContainerForm = _GetDocumentRegistrationContainerForm(basePropertiesControl2.ViewSite, out basePropertiesControl3);
                    // вдруг вложенный уровень
                    if (documentRegistrationContainerForm == null && basePropertiesControl3 != null)
                    {
                        BasePropertiesControl basePropertiesControl4;

                        documentRegistrationContainerForm = _GetDocumentRegistrationContainerForm(basePropertiesControl3.ViewSite, out basePropertiesControl4);
                    }
                }
            }

            return documentRegistrationContainerForm;
        }

        /// <summary>
        /// The out parameter is the context form cast to BasePropertiesControl, or null when the
        /// site, its context form or the cast fails. It is filled even when no registration form is
        /// found, so the caller can climb one level.
        /// </summary>
        private IDocumentRegistrationContainerForm _GetDocumentRegistrationContainerForm(IViewSite viewSite, out BasePropertiesControl basePropControl)
        {
            var documentRegistrationContainerForm = default(IDocumentRegistrationContainerForm);

            basePropControl = null;

            if (viewSite != null && viewSite.ContextForm != null)
            {
                basePropControl = viewSite.ContextForm as BasePropertiesControl;
                

                // вдруг родительская форма
                if (basePropControl != null)
                {
                    var inplaceFormCollectionContainer = basePropControl.InplaceFormCollectionContainer;
                    if (inplaceFormCollectionContainer != null)
                    {
                        var formView = inplaceFormCollectionContainer.GetFormView(DocumentRegistrationContainerForm.UniqueName);
                        if (formView != null)
                            documentRegistrationContainerForm = (IDocumentRegistrationContainerForm)formView.InplaceForm;
                    }
                }
            }

            return documentRegistrationContainerForm;
        }

        public void Dispose()
        {
            //чисто для контроля очистки при выходе по ошибке
        }

        #endregion Methods
    }
}
