/*
 * Links a custom document card to the regular document card that is open in the same window, so
 * that the two cards do not show the same fields. The private DocumentCardInplaceForm property
 * finds that regular card on first use and caches it, using either the default window's inplace
 * form collection or the object container's current preview form. Init computes the fields the
 * other card should hide and hands them over through AddInHideFields. ActivateRoutine then makes
 * this card show HideAndShowFileds, so fields move from the regular card into this one.
 */
using System;
using System.Collections.Generic;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.Plugins.Forms;
using Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.ObjectContainer;
using Dravodor.TemplateLibrary;

namespace Dravodor.JalmeZo.ObjectModel.DataRepresentation.View.DocumentCard
{
    /// <summary>
    /// Общий класс карточка объекта с открытыми полями ввода.
    /// </summary>
    public class CardFormCustom : DocumentCardInplaceForm
    {
        /// <summary>
        /// Set together with _DocumentCardInplaceForm. It holds the view that wraps the card found
        /// by _GetDocumentCardInplaceForm, and is null when no card was found.
        /// </summary>
        private IInplaceFormView _DocumentCardFormView;
        /// <summary>
        /// Cache for the lookup. It stays null until a matching card is found, so a failed lookup
        /// runs again on the next access.
        /// </summary>
        private IDocumentCardInplaceForm _DocumentCardInplaceForm;

        /// <summary>
        /// Конструктор
        /// </summary>
        public CardFormCustom()
        {
        }

        /// <summary>
        /// The fields that this card shows and the regular card hides. The base returns null, which
        /// means no fields.
        /// </summary>
        protected virtual DS.TPropertyTag[] HideAndShowFileds
        {
            get { return null; }
        }

        /// <summary>
        /// Fields to leave visible in the regular card even when they appear in HideAndShowFileds.
        /// The base returns null, which means no exceptions.
        /// </summary>
        protected virtual DS.TPropertyTag[] FieldsBeShownInMainCard
        {
            get { return null; }
        }

        /// <summary>
        /// The base Init runs first, so ViewSite is set up before the card lookup needs it.
        /// </summary>
        protected override void Init(IObjectHolder objectHolder, IObjectSite objectSite, bool creation)
        {
            base.Init(objectHolder, objectSite, creation);

            var documentCardCutom = DocumentCardInplaceForm;
            if (documentCardCutom == null)
                return;

            var hideAndShowFields = HideAndShowFileds;
            // The hidden list is reduced only when both lists are non-empty. Otherwise the full
            // HideAndShowFileds value, which may be null, is passed unchanged.
            if ((HideAndShowFileds != null && HideAndShowFileds.Length > 0) && (FieldsBeShownInMainCard != null && FieldsBeShownInMainCard.Length > 0))
            {
                // Tags are matched with the PropertyTag equality comparer, so Remove drops equal
                // tags and not only the same instances.
                var fieldsForHide = new Dictionary<DS.TPropertyTag, object>(Dravodor.JalmeZo.ApplicationServer.Converters.PropertyTag.EqualityComparer.Instance);
                Sets.FillDictionary(fieldsForHide, HideAndShowFileds);
                foreach (var fieldProp in FieldsBeShownInMainCard)
                {
                    fieldsForHide.Remove(fieldProp);
                }

                // Example: hide {A,B,C} and keep {B} gives {A,C}. If keep covers every tag, the
                // result is null, not an empty array.
                if (fieldsForHide.Count == 0)
                {
                    hideAndShowFields = null;
                }
                else
                {
                    hideAndShowFields = Sets.GetKeyArray(fieldsForHide);
                }
            }
            
            documentCardCutom.AddInHideFields(hideAndShowFields);
        }

       
        protected override void ActivateRoutine()
        {
            // ShowFields is assigned before base activation, so the base works with this card's
            // field list.
            ShowFields = HideAndShowFileds;
            base.ActivateRoutine();
        }

        private IDocumentCardInplaceForm DocumentCardInplaceForm
        {
            get
            {
                if (_DocumentCardInplaceForm != null)
                    return _DocumentCardInplaceForm;

                if (ViewSite == null)
                    return null;

                IDocumentCardInplaceForm result = null;

                // Returns null without caching when the context form is not an IForm2. Only
                // IDefaultWindowForm and IObjectContainerInplaceForm contexts can produce a card.
                var form2 = ViewSite.ContextForm as IForm2;
                if (form2 == null)
                    return null;
                
                IInplaceFormView inplaceCardFormView = null;

                var defaultWindowForm = form2 as IDefaultWindowForm;
                if (defaultWindowForm != null)
                {
                    result = _GetDocumentCardInplaceForm(defaultWindowForm.InplaceFormCollectionContainer, out inplaceCardFormView);
                }
                else
                {
                    var objectContainerInplaceForm = form2 as IObjectContainerInplaceForm;
                    // In preview mode, the lookup works only while a preview form is current.
                    if (objectContainerInplaceForm != null
                        && objectContainerInplaceForm.FormPreviewSupport.CurrentInplaceForm != null)
                    {
                        result = _GetDocumentCardInplaceForm(
                            objectContainerInplaceForm.FormPreviewSupport.CurrentInplaceForm, out inplaceCardFormView
                        );
                    }
                }
                _DocumentCardFormView = inplaceCardFormView;
                _DocumentCardInplaceForm = result;

                return result;
            }
        }

        /// <summary>
        /// Walks the container and returns the first view whose form is an IDocumentCardInplaceForm
        /// but not a CardFormCustom, so this card never picks itself. It returns null and a null
        /// formView when nothing matches.
        /// </summary>
        private IDocumentCardInplaceForm _GetDocumentCardInplaceForm(IInplaceFormCollectionContainer container, out IInplaceFormView formView)
        {
            IDocumentCardInplaceForm result = null;
            formView = null;

            foreach (var item in (System.Collections.IEnumerable)container)
            {
                var itemInplaceView = item as IInplaceFormView;
                if (itemInplaceView == null || itemInplaceView.InplaceForm == null)
                    continue;
                var candidate = itemInplaceView.InplaceForm as IDocumentCardInplaceForm;
                if (candidate != null && !(candidate is CardFormCustom))
                {
                    result = candidate;
                    formView = itemInplaceView;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Выполняет действие из списка поддерживаемых.
        /// </summary>
        /// <param name="actionUniqueName">Уникальное имя действия.</param>
        public override void ActionPerform(string actionUniqueName)
        {

            base.ActionPerform(actionUniqueName);
        }

        /// <summary>
        /// Uniq name.
        /// </summary>
        public static String UniqueNameCardForm = typeof(CardFormCustom).FullName;
    }
}
