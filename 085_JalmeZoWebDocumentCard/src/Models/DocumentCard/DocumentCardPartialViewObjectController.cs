/*
 * Runs as the document card form's controller inside the base partial-view lifecycle: it adds work
 * before load, after load, before save and after save. Before load and after save it rebuilds a
 * set of tag lists (hidden, read-only, required, not-required) and stores them in the model's
 * PartialProperties under the form's unique name, where the view can pick them up. After load it
 * may fill in a generated display name for new documents. Before save it checks dictionary records
 * for a usable display name that no sibling record under the same parent already has.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JalmeZo.Web.Controllers;
using JalmeZo.Web.Modules.Forms;
using JalmeZo.Web.Models;
using JalmeZo.Web.Extenders;
using System.Web.Mvc;
using JalmeZo.Web.DocumentCard.Helpers;
using Dravodor.JalmeZo.ApplicationServer.Converters;

using JalmeZo.Web.Modules;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ApplicationServer;
using DS;
using OID = DS.OID;
using String = System.String;


namespace JalmeZo.Web.DocumentCard.Models.DocumentCard
{
    /// <summary>
    /// Контроллер объекта формы.
    /// </summary>
    public class DocumentCardPartialViewObjectController : BasePartialViewObjectController
    {
        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="formInfo"> Информация о форме. </param>
        /// <param name="ApplicationController"> Контроллер приложения. </param>
        /// <param name="partialFormModel"> Модель дополнительной формы. </param>
        public DocumentCardPartialViewObjectController(IFormInfo formInfo, ApplicationController ApplicationController, JalmeZo.Web.Models.PartialFormModel partialFormModel)
            : base(formInfo, ApplicationController, partialFormModel)
        {
        }

        #region Переопределение основных методов
        /// <summary>
        /// Выполняется перед загрузкой данных объекта.
        /// </summary>
        public override void BeforeLoad()
        {
            // The tag lists are stored before the base load step runs.
            _InintializeTags();
            base.BeforeLoad();
        }
        /// <summary>
        /// Выполняется после загрузки данных объекта.
        /// </summary>
        public override void AfterLoad()
        {
            // Any generated display name is set before the base class finishes its after-load
            // work.
            _GenerateDisplayName();
            base.AfterLoad();
        }

        public override void AfterSave()
        {
            base.AfterSave();
            // Rebuilds the tag lists after saving, because the read-only list depends on the
            // object's category and display-name attribute.
            _InintializeTags();
        }

        /// <summary>
        /// Выполняется перед сохранением объекта.
        /// </summary>
        public override void BeforeSave()
        {
            // Validation runs only for objects whose category is, or inherits from, the dictionary
            // document category; other objects go straight to the base save.
            if (_PartialFormModel.ObjectHolder.Category.IsOrInheritedFrom(DictionaryDocument.Category.OID))
            {
                var displayName = _PartialFormModel.GetPropertyStringValue("Display name");
                // Trimming tells the two faults apart: an all-whitespace value fails the first
                // check, while "␣Foo" trims to "Foo" (3 characters against 4) and fails the
                // second.
                var cache = displayName.Trim();
                if (String.IsNullOrWhiteSpace(cache))
                {
                    throw new JalmeZoException(Resource.NeedFillValue);
                }
                if (cache.Length != displayName.Length)
                {
                    throw new JalmeZoException(Resource.TrailingAndLeadingSpacesNotAllowed);
                }
                // The trimmed value equals the original here, so the duplicate search uses the
                // name exactly as it was entered.
                if (_FindInDictionaryValue(cache))
                {
                    throw new JalmeZoException(Resource.DictionaryRecordIsExist);
                }
            }
            base.BeforeSave();
        }

        /// <summary>
        /// Поиск наличия записи в родительском справочнике с заполнением параметра DisplayName
        /// </summary>
        /// <param name="value">Наименование записи</param>
        /// <returns>True - если запись найдена</returns>
        private bool _FindInDictionaryValue(string value)
        {
            // A new object is not yet stored, so its parent comes from the holder. A saved
            // object's parent is requested from the access control manager by object id.
            OID parentOID;
            if (_PartialFormModel.IsNew)
            {
                parentOID = _PartialFormModel.ObjectHolder.Parent.Id;
            }
            else
            {
                parentOID = _PartialFormModel.JalmeZoSession.ObjectDataManager.AccessControlManager.GetParent(_PartialFormModel.ObjectHolder.Id);
            }
            // Builds a restriction for children whose DisplayName matches the value as a full
            // string, wrapped in an AND table restriction.
            var tmpValue = Dravodor.JalmeZo.ApplicationServer.Converters.Properties.ObjectPropertyBuilder.Create(value, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName);
            var propertyRestriction = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.ContentRestrictionHelper(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, tmpValue, DS.flFullString.ConstVal);
            var tableRestriction = new Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions.TableRestrictionHelper(DS.resAND.ConstVal, propertyRestriction).GetTableRestriction();
            // Searches only the parent's direct children, asking for the dictionary Documents
            // attribute tag.
            var findChilds = _PartialFormModel.JalmeZoSession.ObjectDataManager.GetChildren(new OID[] { parentOID }, new TPropertyTag[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Attributes.Documents.Tag }, tableRestriction);
            Int32 count = 0;
            // A null result is treated the same as no matches.
            if (findChilds != null)
            {
                count = findChilds.Length;
            }
            if (count > 0)
            {
                // A single match that is the object itself means it is being edited, not
                // duplicated. Two matches return true even if one of them is the object itself.
                if (count == 1 && _PartialFormModel.ObjectHolder.Id.IsEquals(findChilds[0]))//В случае если редактируем, запись не выкидываем
                {
                    return false;
                }
                return true;
            }
            return false;
        }


        #endregion

        #region Работа с Tags*
        /// <summary>
        /// Инициализация данных в Tags*
        /// </summary>
        private void _InintializeTags()
        {
            // Exposes the current session to the view through ViewData.
            _ApplicationController.ViewData["JalmeZoSession"] = this._ApplicationController.SessionJalmeZo;
            var tagsArray = new Dictionary<string, object>();
            tagsArray[DocumentCardHelper.HiddenTagsName] = _GetHiddenTagsDictionary();
            tagsArray[DocumentCardHelper.ReadonlyTagsName] = _GetReadonlyTagsDictionary();
            tagsArray[DocumentCardHelper.RequiredTagsName] = _GetRequiredTagsDictionary();
            tagsArray[DocumentCardHelper.NotRequiredTagsName] = _GetNotRequiredTagsDictionary();
            // This overwrites the previous entry. The required list was already read from that
            // entry above, so earlier required tags carry over into the new set.
            _PartialFormModel.PartialProperties[DocumentCardPartialFormInfo.FormUniqueName] = tagsArray;
        }
        /// <summary>
        /// Скрытые параметры
        /// </summary>
        private string[] _GetHiddenTagsDictionary()
        {
            // The tag comparer merges equal tags into one key. Only the keys are returned, as
            // string representations, and the values are ignored.
            Dictionary<DS.TPropertyTag, object> result = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
            _FillHiddenTagsDictionary(result);
            return result.Select(item => item.Key.ToStringRepresentation()).ToArray();
        }
        /// <summary>
        /// установка скрытых параметров
        /// </summary>
        protected virtual void _FillHiddenTagsDictionary(Dictionary<DS.TPropertyTag, object> tagsArray)
        { }

        /// <summary>
        /// Обязательные параметры
        /// </summary>
        private string[] _GetRequiredTagsDictionary()
        {
            Dictionary<string, object> partialForms;
            // If no entry exists yet, as on the first load, there are no required tags.
            if (!_PartialFormModel.PartialProperties.TryGetValue(DocumentCardPartialFormInfo.FormUniqueName, out partialForms))
            {
                return new string[0];
            }
            List<string> result = new List<string>();
            object requiredTagsObjet;
            // Only a string[] stored under the required key is used; a value of any other type
            // gives an empty list.
            if(partialForms.TryGetValue(DocumentCardHelper.RequiredTagsName, out requiredTagsObjet)
                && requiredTagsObjet is string[])
            {
                string[] requiredTags = requiredTagsObjet as string[];
                if (requiredTags.Length > 0)
                {
                    result.AddRange(requiredTags);
                }
            }

           return result.ToArray();
        }

        /// <summary>
        /// Необязательные параметры
        /// </summary>
        private string[] _GetNotRequiredTagsDictionary()
        {
           // The not-required list is always empty.
           return new string[0];
        }

        /// <summary>
        /// Только для чтения
        /// </summary>
        private string[] _GetReadonlyTagsDictionary()
        {
            // Built the same way as the hidden list, so only the keys added by the fill method end
            // up in the result.
            Dictionary<DS.TPropertyTag, object> result = new Dictionary<DS.TPropertyTag, object>(PropertyTag.EqualityComparer.Instance);
            _FillReadonlyTagsDictionary(result);
            return result.Select(item => item.Key.ToStringRepresentation()).ToArray();
        }

        /// <summary>
        /// Установка параметров только для чтения
        /// </summary>
        /// <param name="tagsArray">Tags</param>
        protected virtual void _FillReadonlyTagsDictionary(Dictionary<DS.TPropertyTag, object> tagsArray)
        {
            // Display name is read-only only when the category uses the standard object display
            // name attribute.
            if (IsBaseDocumentDisplayName)
            {
                tagsArray[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName] = null;
            }
        }
        #endregion

        /// <summary>
        /// Генерация наименования документа, если его не указали.
        /// </summary>
        private void _GenerateDisplayName()
        {
            object displayNameObject;
            // An existing non-null display name is never replaced.
            _PartialFormModel.Properties.TryGetValue("Display name", out displayNameObject);
            if (displayNameObject != null)
            {
                return;
            }

            // A name is generated only for new objects whose category uses the standard display
            // name attribute.
            if (!IsBaseDocumentDisplayName||!_PartialFormModel.IsNew)
            {
                return;
            }

            // Opens the object behind the session's act-as-user OID; its display name becomes the
            // middle part of the generated name.
            using (var parent = _PartialFormModel.ObjectHolder.Session.OpenObject(_PartialFormModel.ObjectHolder.Session.ActAsUserOID))
            {
                // The format is "CategoryName (UserObjectName) LocalTime", with the session's UTC
                // time converted to local time.
                var tmpDisplayName = String.Format("{0} ({1}) {2}", _PartialFormModel.ObjectHolder.Category.DisplayName, parent.DisplayName, _PartialFormModel.ObjectHolder.Session.UTCTime.ToLocalTime());
                _PartialFormModel.Properties["Display name"] = tmpDisplayName;
                // Writes the name to both the form model and the object holder and saves it, so
                // the form and the stored object match.
                _PartialFormModel.ObjectHolder["Display name"].StringValue = tmpDisplayName;
                _PartialFormModel.ObjectHolder.SaveChanges();
            }
        }

        /// <summary>
        /// Стандартный ли класс
        /// </summary>
        public Boolean IsBaseDocumentDisplayName
        {
            get
            {
                // Returns true only if three checks all pass: the category derives from the
                // document category, it has a "Display name" attribute, and that attribute is the
                // system object display name attribute.
                if (!_PartialFormModel.ObjectHolder.Category.IsOrInheritedFrom("JalmeZo.Business logic.Document"))
                {
                    return false;
                }
                var attributeDescriptionHolder = _PartialFormModel.ObjectHolder.Category["Display name"];
                if (attributeDescriptionHolder == null)
                {
                    return false;
                }
                return attributeDescriptionHolder.AttributeDescription.AttributeOID.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.Attributes.ObjectDisplayName);
            }
        }

        #region IPartialViewObjectController members
        /// <summary>
        /// Уникальное имя формы.
        /// </summary>
        public override string UniqueName
        {
            // Returns the same name that keys the tag entry in PartialProperties.
            get { return DocumentCardPartialFormInfo.FormUniqueName; }
        }
        #endregion
    }

}
