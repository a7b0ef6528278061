/*
 * Reads, creates, changes and removes document types and their fields through the session's
 * category and object-data managers. Here a document type is a category that is linked into a
 * document library and tied to a folder category. Reads are batched: category or attribute
 * descriptions are fetched first, then the extra per-attribute data (AttributeDescription2) is
 * gathered into an OID-keyed dictionary filled by one request, and _GetFields pairs each attribute
 * with its entry. Creating a type, creating fields and deleting fields invalidate the
 * CategoriesManager cache for the touched category, and CreateDocumentType reads its result back
 * only after that. RemoveDocumentType clears attribute links before removing categories inside a
 * transaction, while GetAllLinkedObjects and the nested CategoryInfo collect the objects and
 * categories depending on given types and order them.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Connection;
using static Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentLibrary;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.JalmeZo.ObjectModel.Data;
using Dravodor.TemplateLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using BusinessSchema = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using DocumentLibraryPropertyTags = Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentLibrary.DocumentLibrary.PropertyTags;
using DS;

namespace Dravodor.JalmeZo.ObjectModel.Data.DocumentType
{
    /// <summary>
    /// Менеджер по управлению типами документов.
    /// </summary>
    public class DocumentTypeManager : MarshalByRefObject, IDocumentTypeManager
    {
        /// <summary>
        /// Сессия сеанса.
        /// </summary>
        private readonly JalmeZoSession _JalmeZoSession;

        #region .ctor
        /// <summary>
        /// Создает экземпляр менеджера по управлению типами документов.
        /// </summary>
        /// <param name="jalmeZoSession">Сессия сеанса.</param>
        public DocumentTypeManager(JalmeZoSession jalmeZoSession)
        {
            // The session is the only state the manager holds, and every method reaches the server
            // through its managers.
            _JalmeZoSession = jalmeZoSession;
        }
        #endregion

        #region IDocumentTypeManager Members
        /// <summary>
        /// Возвращает типы документов.
        /// </summary>
        /// <param name="documentTypeOIDs">Уникальные идентификаторы типов документов.</param>
        /// <returns>Информация о типах документов.</returns>
        public DocumentTypeDescription[] GetDocumentTypes(params OID[] documentTypeOIDs)
        {
            // Unlike the field getters, which return an empty array, a null or empty list is
            // rejected here with an exception.
            if (documentTypeOIDs == null || documentTypeOIDs.Length == 0)
            {
                throw new ArgumentNullException("documentTypeOIDs");
            }

            for (var i = 0; i < documentTypeOIDs.Length; i++)
            {
                // Each OID is checked in turn, so the message names the first bad index; for
                // example, {a, b, empty} fails with index 2.
                if (documentTypeOIDs[i].IsEmptyOrUnspecified())
                {
                    throw new ArgumentException(string.Format("Element of index {0} is Empty Or Unspecified", i));
                }
            }

            // A null or empty answer from the category manager makes the method return null rather
            // than an empty array.
            var categoryDescriptions = _JalmeZoSession.CategoriesManager.GetCategoriesDescription(documentTypeOIDs);

            if (categoryDescriptions == null || categoryDescriptions.Length == 0)
            {
                return null;
            }

            var attributeOIDToAttributeDescription2 = new Dictionary<OID, AttributeDescription2>(EqualityComparer.Instance);
            // The attribute OIDs of all requested categories go into one dictionary that is filled
            // by a single request, so an attribute shared by several types is looked up once.
            _GetAttributeDescription2(categoryDescriptions, attributeOIDToAttributeDescription2);

            // One batched read fetches both properties for every type. Each row holds the values
            // in the order of the tag array: index 0 is Library and index 1 is FolderType.
            var propertyValues = _JalmeZoSession.GetObjectsProperties(documentTypeOIDs, new[] { BusinessSchema.DocumentType.Attributes.Library.Tag, BusinessSchema.DocumentType.Attributes.FolderType.Tag });

            var result = new List<DocumentTypeDescription>();

            for (var i = 0; i < categoryDescriptions.Length; i++)
            {
                // Rows are matched to descriptions by position i, so this relies on
                // categoryDescriptions and propertyValues both following the order of
                // documentTypeOIDs.
                var documentTypeDescription = new DocumentTypeDescription(categoryDescriptions[i], _GetFields(categoryDescriptions[i].Attributes, attributeOIDToAttributeDescription2));
                // A row is used only when it has exactly the two requested entries; otherwise both
                // OIDs stay at their defaults on the description.
                if (propertyValues[i] != null
                    && propertyValues[i].Length == 2)
                {
                    if (propertyValues[i][0] != null
                        && propertyValues[i][0].Exists)
                    {
                        // A property that does not exist leaves LibraryOID unset instead of
                        // writing an empty OID; FolderTypeOID below is handled the same way.
                        documentTypeDescription.LibraryOID = propertyValues[i][0].Property.GetoidVal();
                    }

                    if (propertyValues[i][1] != null
                        && propertyValues[i][1].Exists)
                    {
                        documentTypeDescription.FolderTypeOID = propertyValues[i][1].Property.GetoidVal();
                    }
                }

                result.Add(documentTypeDescription);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Возвращает типы полей документов.
        /// </summary>
        /// <param name="attributesOIDs">Уникальные идентификаторы типов полей документов.</param>
        /// <returns>Информация о типах полей документов.</returns>
        public DocumentTypeFieldDescription[] GetDocumentTypeFields(params OID[] attributesOIDs)
        {
            // Empty input short-circuits to an empty array without calling the server; otherwise
            // all fields of each attribute are requested and then extended with
            // AttributeDescription2 data.
            if (attributesOIDs == null || attributesOIDs.Length == 0)
            {
                return new DocumentTypeFieldDescription[0];
            }

            var attributeDescriptions = _JalmeZoSession.ObjectDataCategoriesManager.GetAttributeDescriptions(attributesOIDs, AttributeDescription.Fields.All);
            return _DocumentTypeFieldDescriptionByAttributeDescription(attributeDescriptions);
        }

        /// <summary>
        /// This is the shared tail of both field getters. It seeds a dictionary with one null entry
        /// per distinct attribute OID, fills the entries in one request, then pairs each
        /// description with its entry through _GetFields.
        /// </summary>
        private DocumentTypeFieldDescription[] _DocumentTypeFieldDescriptionByAttributeDescription(AttributeDescription[] attributeDescriptions)
        {
            if (attributeDescriptions == null || attributeDescriptions.Length == 0)
            {
                return new DocumentTypeFieldDescription[0];
            }

            var attributeOIDToAttributeDescription2 = new Dictionary<OID, AttributeDescription2>(EqualityComparer.Instance);
            foreach (var item in attributeDescriptions)
            {
                // Only the keys matter at this point, and duplicate attribute OIDs collapse into
                // one key, so each is requested once.
                attributeOIDToAttributeDescription2[item.AttributeOID] = null;
            }

            _FillAttributeDescription2(attributeOIDToAttributeDescription2);
            return _GetFields(attributeDescriptions, attributeOIDToAttributeDescription2);
        }

        /// <summary>
        /// Возвращает типы полей документов.
        /// </summary>
        /// <param name="documentTypeOIDs">уникальные идентификаторы типов документов, которым принадлежат поля.</param>
        /// <returns>Информация о типах полей документов.</returns>
        public DocumentTypeFieldDescription[] GetDocumentTypeFieldsByDocumentType(OID[] documentTypeOIDs)
        {
            // Same flow as GetDocumentTypeFields, except the attribute descriptions are taken from
            // the given categories instead of being named directly.
            if (documentTypeOIDs == null || documentTypeOIDs.Length == 0)
            {
                return new DocumentTypeFieldDescription[0];
            }

            var attributeDescriptions = _JalmeZoSession.ObjectDataCategoriesManager.GetCategoriesAttributeDescriptions(documentTypeOIDs, AttributeDescription.Fields.All);
            return _DocumentTypeFieldDescriptionByAttributeDescription(attributeDescriptions);
            
        }

        /// <summary>
        /// Возвращает типы полей документов.
        /// </summary>
        /// <param name="attributeDescriptions">Описание типа поля документа.</param>
        /// <param name="attributeOIDToAttributeDescription2">Уникальный идентификатор типа поля и дополнительная информация о конкретном поле.</param>
        /// <returns>Информация о типах полей документов.</returns>
        private DocumentTypeFieldDescription[] _GetFields(AttributeDescription[] attributeDescriptions, Dictionary<OID, AttributeDescription2> attributeOIDToAttributeDescription2)
        {
            // The result follows the order of attributeDescriptions, so callers get fields in the
            // order their descriptions arrived.
            if (attributeDescriptions == null || attributeDescriptions.Length == 0)
            {
                return new DocumentTypeFieldDescription[0];
            }

            var result = new List<DocumentTypeFieldDescription>();
            foreach (var item in attributeDescriptions)
            {
                // Null descriptions are skipped, so the result can be shorter than the input.
                if (item != null)
                {
                    AttributeDescription2 attributeDescription2;
                    // An attribute with no dictionary entry ends up with a null
                    // AttributeDescription2, because TryGetValue sets the out value to its default
                    // when the key is missing.
                    attributeOIDToAttributeDescription2.TryGetValue(item.AttributeOID, out attributeDescription2);
                    result.Add(new DocumentTypeFieldDescription { AttributeDescription = item, AttributeDescription2 = attributeDescription2 });
                }
            }

            return result.ToArray();
        }

        /// <summary>
        /// Получает дополнительную информацию о типах полей документов.
        /// </summary>
        /// <param name="categoryDescriptions">Описания типов документов.</param>
        /// <param name="attributeOIDToAttributeDescription2">Уникальный идентификатор типа поля и дополнительная информация о конкретном поле.</param>
        private void _GetAttributeDescription2(IEnumerable<CategoryDescription> categoryDescriptions, Dictionary<OID, AttributeDescription2> attributeOIDToAttributeDescription2)
        {
            // Only the sequence itself is null-checked; categories with null Attributes and null
            // attribute entries are skipped below.
            if (categoryDescriptions == null)
            {
                throw new ArgumentNullException("categoryDescriptions");
            }

            //Кеш всех типов полей документов с сохранением порядка следования.
            foreach (var item in categoryDescriptions)
            {
                if (item.Attributes != null)
                {
                    foreach (var item2 in item.Attributes)
                    {
                        if (item2 != null)
                        {
                            // Null values are placeholders for _FillAttributeDescription2 to
                            // replace. A second category naming the same attribute just rewrites
                            // the same key.
                            attributeOIDToAttributeDescription2[item2.AttributeOID] = null;
                        }
                    }
                }
            }

            _FillAttributeDescription2(attributeOIDToAttributeDescription2);
        }

        /// <summary>
        /// Добавляет дополнительную информацию о типах полей документов.
        /// </summary>
        /// <param name="attributeOIDToAttributeDescription2">Уникальный идентификатор типа поля и дополнительная информация о конкретном поле.</param>
        private void _FillAttributeDescription2(Dictionary<OID, AttributeDescription2> attributeOIDToAttributeDescription2)
        {
            // An empty dictionary returns at once, so no request is sent for types or attribute
            // lists that have no attributes.
            if (attributeOIDToAttributeDescription2.Count == 0)
            {
                return;
            }

            ////Получение информации о типах полей.

            var attributeOIDsShort = attributeOIDToAttributeDescription2.GetKeyArray();
            // The key array and the returned array are walked together by index, so the i-th
            // answer is stored under the i-th key; for example, keys {A, B} with answers {a, b}
            // give A to a and B to b. Only values change, so the key set stays as seeded.
            var attributesDescription2Short = _JalmeZoSession.CategoriesManager.GetAttributesDescription2(attributeOIDsShort);

            for (var i = 0; i < attributeOIDsShort.Length; i++)
            {
                attributeOIDToAttributeDescription2[attributeOIDsShort[i]] = attributesDescription2Short[i];
            }
        }

        /// <summary>
        /// Создает типы документов.
        /// </summary>
        /// <param name="categoryDescription">Информация о типе документа.</param>
        /// <param name="libraryOID">Уникальный идентификатор библиотеки документов, которой будет принадлежать новый тип документов.</param>
        /// <param name="createFolderInSorage">Создавать или нет директорию в хранилище.</param>
        /// <param name="addLinkOnCategoryUserCreatableFolder">Добавить или нет связь на категорию папки.</param>
        /// <returns>Информация о созданном типе документа.</returns>
        public DocumentTypeDescription CreateDocumentType(CategoryDescription categoryDescription, OID libraryOID, bool createFolderInSorage, bool addLinkOnCategoryUserCreatableFolder)
        {
            //Создание категорий.
            var newCategoryOID = _JalmeZoSession.ObjectDataCategoriesManager.CreateCategory(categoryDescription,
                                                                                            CategoryDescription.Fields.All, AttributeDescription.Fields.All);

            //Добавление связи библиотекой.
            this._AddLinkToLibrary(newCategoryOID, libraryOID);

            //Cоздает категорию папки и добавляет к ней дополнительную информацию, связанную с типом документа.
            var categoryFolderOID = _JalmeZoSession.LibraryManager.CreateFolderCategory(libraryOID, categoryDescription.DisplayName, newCategoryOID, addLinkOnCategoryUserCreatableFolder);

            //Иначе будут не правильные значения при получении.
            _JalmeZoSession.CategoriesManager.InvalidateCache(new[] { newCategoryOID });

            //Создание хранилища.
            if (createFolderInSorage)
            {
                // By this point the category exists, is a DocumentTypes child of the library and
                // has a folder category. The storage folder is created only when asked for, and it
                // is tied to that folder category, so it must come after CreateFolderCategory.
                _JalmeZoSession.LibraryManager.CreateFolder(libraryOID, categoryDescription.DisplayName, categoryFolderOID);
            }

            ////Добавление информации, связанной с типом докучмента.
            _JalmeZoSession.ObjectDataManager.SetProperties(newCategoryOID, new[] { ObjectPropertyBuilder.Create(libraryOID, BusinessSchema.DocumentType.Attributes.Library.Tag),
                                                                                    ObjectPropertyBuilder.Create(categoryFolderOID, BusinessSchema.DocumentType.Attributes.FolderType.Tag)
            });

            //Получение информации о созданном типе документа.
            var result = this.GetDocumentTypes(newCategoryOID)[0]; ;
            // The type is read back through GetDocumentTypes after the cache invalidation above.
            // LibraryOID and FolderTypeOID are then set from the values just written, so the
            // result carries them whatever the read returned for those properties.
            result.LibraryOID = libraryOID;
            result.FolderTypeOID = categoryFolderOID;

            return result;
        }

        /// <summary>
        /// Adds the category as a child of the library under the DocumentTypes tag;
        /// IsDocumentTypeExistInLibrary counts these children when checking names within a library.
        /// </summary>
        private void _AddLinkToLibrary(OID categoryOID, OID libraryOID)
        {
            _JalmeZoSession.ObjectDataManager.AddChild(libraryOID, DocumentsLibrary.Attributes.DocumentTypes.Tag, categoryOID);
        }

        /// <summary>
        /// Создает поля документов.
        /// </summary>
        /// <param name="documentTypeDescription">Информация о типе документа.</param>
        /// <param name="fields">Типы полей документа.</param>
        /// <returns>Уникальные идентификаторы созданных полей документов.</returns>
        public OID[] CreateDocumentTypeFields(DocumentTypeDescription documentTypeDescription, DocumentTypeFieldDescription[] fields)
        {
            // Returns null, not an empty array, when there is no type or no field to create.
            if (documentTypeDescription == null
                || fields == null
                || fields.Length == 0)
            {
                return null;
            }

            //Создание атрибутов.
            var attributeDescriptions = new List<AttributeDescription>();
            // Descriptions are collected in field order. This matters below, because the i-th new
            // OID is paired with fields[i].
            foreach (var field in fields)
            {
                attributeDescriptions.Add(field.AttributeDescription);
            }

            // CreateAttributes takes one attribute list per category; with a single category
            // passed, element [0] is the OID list for these fields.
            var newAttributOIDs = _JalmeZoSession.ObjectDataCategoriesManager.CreateAttributes(new[] { documentTypeDescription.Category.CategoryOID }, new[] { attributeDescriptions.ToArray() })[0];

            //Иначе будут не правильные значения при получении.
            _JalmeZoSession.CategoriesManager.InvalidateCache(new[] { documentTypeDescription.Category.CategoryOID });

            //Добавление дополнительной информации о типах полей документов.
            var newAttributeOIDsShort = new List<OID>();
            var newAttributeProperties = new List<ObjectProperty[]>();

            // Only settings that are present are written, so a new attribute never receives
            // explicit false values. For example, Hidden true, ReadOnly false, ValueRequired true
            // and no users give two properties, and a field with nothing set is left out entirely.
            for (var i = 0; i < fields.Length; i++)
            {
                if (fields[i] != null
                    && fields[i].AttributeDescription2 != null)
                {
                    var properties = new List<ObjectProperty>();

                    if (fields[i].AttributeDescription2.Hidden)
                    {
                        properties.Add(ObjectPropertyBuilder.Create(true, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Hidden));
                    }

                    if (fields[i].AttributeDescription2.ReadOnly)
                    {
                        properties.Add(ObjectPropertyBuilder.Create(true, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ReadOnly));
                    }

                    if (fields[i].AttributeDescription2.ValueRequired)
                    {
                        properties.Add(ObjectPropertyBuilder.Create(true, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ValueRequired));
                    }

                    if (fields[i].AttributeDescription2.UsersThatCanModify != null
                        && fields[i].AttributeDescription2.UsersThatCanModify.Length != 0)
                    {
                        // The users list is written only when it has at least one entry; an empty
                        // or null list adds nothing.
                        properties.Add(ObjectPropertyBuilder.Create(fields[i].AttributeDescription2.UsersThatCanModify, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ModificationActors));
                    }

                    //Если есть дополнительная информация о типе поля документа.
                    if (properties.Count != 0)
                    {
                        // newAttributOIDs[i] is paired with fields[i], so the OID list and the
                        // property list stay parallel for the batched SetProperties call.
                        newAttributeOIDsShort.Add(newAttributOIDs[i]);
                        newAttributeProperties.Add(properties.ToArray());
                    }
                }
            }

            // The batch call is skipped when no field carries any extra setting.
            if (newAttributeOIDsShort.Count != 0)
            {
                _JalmeZoSession.ObjectDataManager.SetProperties(newAttributeOIDsShort.ToArray(), newAttributeProperties.ToArray());
            }

            // All new attribute OIDs are returned, including those that received no extra
            // properties.
            return newAttributOIDs;
        }

        /// <summary>
        /// Удаляет атрибуты категории.
        /// </summary>
        /// <param name="documentTypeDescription">Информация о типе документа.</param>
        /// <param name="fields">Типы полей документа.</param>
        /// <returns>Информация об результатах действий.</returns>
        public bool[] DeleteDocumentTypeFields(DocumentTypeDescription documentTypeDescription, DocumentTypeFieldDescription[] fields)
        {
            // Removes each field's attribute from the type's category by its AttributeOID and
            // returns the RemoveAttributes result unchanged.
            var result = _JalmeZoSession.ObjectDataCategoriesManager.RemoveAttributes(documentTypeDescription.Category.CategoryOID, fields.Select(item => item.AttributeDescription.AttributeOID).ToArray());
            // Invalidated after removal, so later reads of the type no longer list the removed
            // fields.
            _JalmeZoSession.CategoriesManager.InvalidateCache(new[] { documentTypeDescription.Category.CategoryOID });
            return result;
        }
        
        /// <summary>
        /// Изменяет поля документов.
        /// </summary>
        /// <param name="fields">Типы полей документа.</param>
        public void ChangeDocumentTypeFields(DocumentTypeFieldDescription[] fields)
        {
            var attributeOIDsShort = new List<OID>();
            var attributeProperties = new List<ObjectProperty[]>();

            // Unlike CreateDocumentTypeFields, all four settings are written for every field that
            // has AttributeDescription2, including false values and the users list as it stands. A
            // flag turned off here therefore replaces an earlier true.
            for (var i = 0; i < fields.Length; i++)
            {
                if (fields[i] != null
                    && fields[i].AttributeDescription2 != null)
                {
                    var properties = new List<ObjectProperty>();
                    properties.Add(ObjectPropertyBuilder.Create(fields[i].AttributeDescription2.Hidden, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.Hidden));
                    properties.Add(ObjectPropertyBuilder.Create(fields[i].AttributeDescription2.ReadOnly, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ReadOnly));
                    properties.Add(ObjectPropertyBuilder.Create(fields[i].AttributeDescription2.ValueRequired, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ValueRequired));
                    properties.Add(ObjectPropertyBuilder.Create(fields[i].AttributeDescription2.UsersThatCanModify, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ModificationActors));

                    // The target is the field's existing AttributeOID, so each field needs an
                    // AttributeDescription from an earlier read or creation; fields without
                    // AttributeDescription2 are left untouched.
                    attributeOIDsShort.Add(fields[i].AttributeDescription.AttributeOID);
                    attributeProperties.Add(properties.ToArray());
                }
            }

            if (attributeOIDsShort.Count != 0)
            {
                _JalmeZoSession.ObjectDataManager.SetProperties(attributeOIDsShort.ToArray(), attributeProperties.ToArray());
            }
        }

        /// <summary>
        /// Удаляет тип документов.
        /// </summary>
        /// <param name="documentTypesOIDs">Уникальные идентификаторы типов документов, которые требуется удалить.</param>
        /// <param name="additionalCatigoriesOIDs">Уникальные идентификаторы типов документов для удаления.</param>
        /// <param name="objectsOIDs">Уникальные идентификаторы существующих объектов, которые требуется удалить.</param>
        public void RemoveDocumentType(OID[] documentTypesOIDs, OID[] additionalCatigoriesOIDs, OID[] objectsOIDs)
        {
            // Nothing is done, not even opening a transaction, when no document type is given.
            if (documentTypesOIDs == null || documentTypesOIDs.Length == 0)
            {
                return;
            }

            // A transaction is opened only if none is active. When the call yields null, the null
            // check before Commit means no commit is made here.
            using (var transaction = _JalmeZoSession.TransactionManager.BeginTransactionIfNotExist())
            {
                // The given objects are deleted first, before any category they may belong to is
                // removed.
                if (objectsOIDs != null && objectsOIDs.Length != 0)
                {
                    _JalmeZoSession.ObjectDataManager.DeleteObjects(objectsOIDs);
                }

                //Чистка связи с папками хранилищ.
                var properties = new List<TPropertyTag[]>();
                // DeleteProperties takes one tag array per object, so the single FolderType tag is
                // repeated once per type to keep the two arrays parallel.
                for (int i = 0; i < documentTypesOIDs.Length; i++)
                {
                    properties.Add(new[] {
                        BusinessSchema.DocumentType.Attributes.FolderType.Tag });
                }

                _JalmeZoSession.ObjectDataManager.DeleteProperties(documentTypesOIDs, properties.ToArray());

                // Records the additional categories removed below, so the document-type loop does
                // not remove them a second time.
                var checkCategoryContain = new Dictionary<OID, Object>(EqualityComparer.Instance);
                
                //Удаление дополнительных категорий.
                if (additionalCatigoriesOIDs != null && additionalCatigoriesOIDs.Length != 0)
                {
                    // The ViewCategory and StoredCategory properties on these categories' own
                    // attributes are cleared before the categories are removed and their objects
                    // deleted.
                    _RemoveViewAndContainedCategoryInAttributes(additionalCatigoriesOIDs);

                    foreach (var item in additionalCatigoriesOIDs)
                    {
                        _JalmeZoSession.ObjectDataCategoriesManager.RemoveCategory(item);
                        checkCategoryContain[item] = null;
                    }

                    _JalmeZoSession.ObjectDataManager.DeleteObjects(additionalCatigoriesOIDs);
                }

                // Collects the document types actually removed here, so their objects are deleted
                // in one call and an OID listed twice is deleted once.
                var checkedCategory = new Dictionary<OID, Object>(EqualityComparer.Instance);

                //Удаление категорий.
                _RemoveViewAndContainedCategoryInAttributes(documentTypesOIDs);

                foreach (var item in documentTypesOIDs)
                {
                    // A type that was also given as an additional category was already removed and
                    // deleted above, so it is skipped.
                    if (!checkCategoryContain.ContainsKey(item))
                    {
                        checkedCategory[item] = null;
                        _JalmeZoSession.ObjectDataCategoriesManager.RemoveCategory(item);
                    }
                }

                if (checkedCategory.Count != 0)
                {
                    _JalmeZoSession.ObjectDataManager.DeleteObjects(checkedCategory.GetKeyArray());
                }

                if (transaction != null)
                {
                    transaction.Commit();
                }
            }
        }

        /// <summary>
        /// For each category, deletes the ViewCategory and StoredCategory field properties from all
        /// of its attributes, with one DeleteProperties call per category. An empty description
        /// result, or a category without attributes, is passed over.
        /// </summary>
        private void _RemoveViewAndContainedCategoryInAttributes(OID[] categoriesOID)
        {
            var categoryDescriptions = _JalmeZoSession.ObjectDataCategoriesManager.GetCategoryDescriptions
                            (categoriesOID, 
                            CategoryDescription.Fields.All, 
                            AttributeDescription.Fields.All, 
                            false);

            if (categoryDescriptions == null || categoryDescriptions.Length == 0)
            {
                return;
            }

            for (int i = 0; i < categoryDescriptions.Length; i++)
            {
                if (categoryDescriptions[i].Attributes == null || categoryDescriptions[i].Attributes.Length == 0)
                {
                    continue;
                }

                var attributes = new List<OID>();
                var attributesProp = new List<TPropertyTag[]>();

                for (int j = 0; j < categoryDescriptions[i].Attributes.Length; j++)
                {
                    attributes.Add(categoryDescriptions[i].Attributes[j].AttributeOID);
                    // One tag pair per attribute keeps the tag list parallel to the attribute
                    // list.
                    attributesProp.Add(new[] { DocumentLibraryPropertyTags.Field.ViewCategory, DocumentLibraryPropertyTags.Field.StoredCategory });
                }

                _JalmeZoSession.ObjectDataManager.DeleteProperties(attributes.ToArray(), attributesProp.ToArray());
            }
        }

        /// <summary>
        /// Получает все зависимые объекты и прямые потомки - категории для типа документов.
        /// </summary>
        /// <param name="documentTypesOIDs">Уникальные идентификаторы типов документов.</param>
        /// <param name="documentTypeObjectsOIDs">Уникальные идентификаторы объектов, относящихся к типам документов.</param>
        /// <param name="objectsContanedDocumentTypesObjectsOIDs">Уникальные идентификаторы объектов, содержащие типы документов.</param>
        /// <param name="categoriesObjectsContanedDocumentTypesObjectsOIDs">Уникальные идентификаторы категорий, содержащих объект объекта, содержащий тип документов.</param>
        public void GetAllLinkedObjects(OID[] documentTypesOIDs, out OID[] documentTypeObjectsOIDs, out OID[] objectsContanedDocumentTypesObjectsOIDs, out OID[] categoriesObjectsContanedDocumentTypesObjectsOIDs)
        {
            //Объекты, относящиеся к типам документов.
            documentTypeObjectsOIDs = _JalmeZoSession.ObjectDataManager.GetParents(documentTypesOIDs, new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID }, default(TableRestriction), true, true);

            //Объекты, содержащие типы документов.
            OID[] categoriesObjectsWithTypeDocuments = _JalmeZoSession.ObjectDataManager.GetParents(documentTypesOIDs, 
                                                                                                    new[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ContainedCategory,
                                                                                                            ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ViewCategory
                                                                                                            }, default(TableRestriction), true, true);

            // documentTypeObjectsOIDs holds objects linked to the types through ObjectCategoryOID,
            // and categoriesObjectsWithTypeDocuments holds objects linked through
            // ContainedCategory or ViewCategory. When the latter is empty, both remaining outputs
            // become empty arrays, and documentTypeObjectsOIDs keeps what was found.
            if (categoriesObjectsWithTypeDocuments == null || categoriesObjectsWithTypeDocuments.Length == 0)
            {
                objectsContanedDocumentTypesObjectsOIDs = new OID[0];
                categoriesObjectsContanedDocumentTypesObjectsOIDs = new OID[0];
                return;
            }

            // Objects linked through AttributesContainer to those ContainedCategory or
            // ViewCategory holders are fetched next; the ordering helper treats them as
            // categories.
            var objectsOIDsWithTypeDocuments = _JalmeZoSession.ObjectDataManager.GetParents(categoriesObjectsWithTypeDocuments,
                                                                                                new[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer}, default(TableRestriction), true, true);

            List<OID> newcategoriesObjectsContanedDocumentTypesObjectsOIDs;
            _GetNewcategoriesObjectsContanedDocumentTypesObjectsOIDs(objectsOIDsWithTypeDocuments.ToArray(), out newcategoriesObjectsContanedDocumentTypesObjectsOIDs);
            // The ordered OIDs become the third output, and the objects linked to them through
            // ObjectCategoryOID become the second.
            categoriesObjectsContanedDocumentTypesObjectsOIDs = newcategoriesObjectsContanedDocumentTypesObjectsOIDs.ToArray();

            //Объекты содержащие типы документов.
            objectsContanedDocumentTypesObjectsOIDs = _JalmeZoSession.ObjectDataManager.GetParents(categoriesObjectsContanedDocumentTypesObjectsOIDs, new[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID }, default(TableRestriction), true, true);
        }

        /// <summary>
        /// Orders the given categories so that a category found in another's DependenceCategory set
        /// comes before it. For each category i, every input j in i's set that is not yet recorded
        /// is added, or inserted just ahead of i when i is already recorded; then i is added,
        /// keeping its place if present. Example: input {B, A} where B's set holds A gives {A, B}.
        /// </summary>
        private void _GetNewcategoriesObjectsContanedDocumentTypesObjectsOIDs(OID[] categoriesObjectsContanedDocumentTypesObjectsOIDs, out List<OID> categoriesObjectsContanedDocumentTypesObjectsOIDsNew)
        {
            categoriesObjectsContanedDocumentTypesObjectsOIDsNew = new List<OID>();

            var categoryInfos = new List<CategoryInfo>();
            for (int i = 0; i < categoriesObjectsContanedDocumentTypesObjectsOIDs.Length; i++)
            {
                // Each CategoryInfo queries the server only when its DependenceCategory is first
                // read, which happens inside the nested loop below.
                var item = new CategoryInfo(categoriesObjectsContanedDocumentTypesObjectsOIDs[i], _JalmeZoSession);
                categoryInfos.Add(item);
            }

            var catDictionary = new Dictionary<OID, object>();

            for (int i = 0; i < categoryInfos.Count; i++)
            {
                for (int j = 0; j < categoriesObjectsContanedDocumentTypesObjectsOIDs.Length; j++)
                {
                    object tmp;

                    // The second lookup leaves an already placed j where it is, so each OID
                    // appears once in the output.
                    if (categoryInfos[i].DependenceCategory.TryGetValue(categoriesObjectsContanedDocumentTypesObjectsOIDs[j], out tmp) && !catDictionary.TryGetValue(categoriesObjectsContanedDocumentTypesObjectsOIDs[j], out tmp))
                    {
                        if (catDictionary.TryGetValue(categoryInfos[i].CategoryOID, out tmp))
                        {
                            // To place j before i, the entries are copied to a list, j is inserted
                            // at i's index, and the dictionary is rebuilt from that list; keys are
                            // matched with IsEquals here.
                            var temp = catDictionary.ToList();
                            int index = temp.FindIndex(item => item.Key.IsEquals(categoryInfos[i].CategoryOID));
                            temp.Insert(index, new KeyValuePair<OID, object>(categoriesObjectsContanedDocumentTypesObjectsOIDs[j], null));
                            catDictionary = temp.ToDictionary(item => item.Key, item => item.Value);
                        }
                        else
                        {
                            catDictionary[categoriesObjectsContanedDocumentTypesObjectsOIDs[j]] = null;
                        }
                    }
                }

                // Adding i after its loop means any dependents of i found in this pass are
                // recorded before it; if i is already present, the indexer only resets its value.
                catDictionary[categoryInfos[i].CategoryOID] = null;
            }

            // The keys, read back in the dictionary's order, form the output.
            categoriesObjectsContanedDocumentTypesObjectsOIDsNew.AddRange(catDictionary.GetKeyArray());
        }

        public bool IsDocumentTypeExistInLibrary(string name, OID documentTypeOID, OID libraryOID)
        {
            // The restriction combines, with resOR, a DisplayName content match using the
            // flIgnoreNonSpace flag and an ObjectOID not-equal test against documentTypeOID.
            TableRestriction tableRestriction = new TableRestrictionHelper(
                                                    DS.resOR.ConstVal, 
                                                    new ContentRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName, name, DS.flIgnoreNonSpace.ConstVal),
                                                    new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID, documentTypeOID, DS.relopNE.ConstVal))
                                                .GetTableRestriction();

            int count;
            // An empty or unspecified library OID widens the search to all categories under the
            // categories storage. Otherwise only the library's DocumentTypes children, added by
            // _AddLinkToLibrary, are counted.
            if (libraryOID.IsEmptyOrUnspecified())
            {
                count = _JalmeZoSession.ObjectDataManager.GetChildrenCount(ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID, ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer, tableRestriction);
            }
            else
            {
                count = _JalmeZoSession.ObjectDataManager.GetChildrenCount(libraryOID, DocumentsLibrary.Attributes.DocumentTypes.Tag, tableRestriction);
            }

            // Any matching child makes the answer true; the count itself is not returned.
            return count != 0;
        }

        public bool IsDocumentTypeExist(string name, OID documentTypeOID)
        {
            // Same kind of check as IsDocumentTypeExistInLibrary without a library, but it matches
            // UniqueName instead of DisplayName, so the two methods test different names.
            return _JalmeZoSession.ObjectDataManager.GetChildrenCount(
                ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID,
                ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer,
                new TableRestrictionHelper(
                    DS.resOR.ConstVal,
                    new ContentRestrictionHelper(ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName, name, DS.flIgnoreNonSpace.ConstVal),
                    new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectOID, documentTypeOID, DS.relopNE.ConstVal))
                        .GetTableRestriction())
                        != 0;
        }

        /// <summary>
        /// Получает расширенные категории.
        /// </summary>
        public OID[] ExtendedCategoriesOIDs
        {
            get
            {
                // Selects categories under the categories storage whose ObjectCategoryOID equals
                // DocumentTypeExtenderCategory.Category.OID. The query runs on every get; nothing
                // is cached.
                var TableRestriction = new TableRestrictionHelper(DS.resAND.ConstVal, new PropertyRestrictionHelper(ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID, DocumentTypeExtenderCategory.Category.OID, DS.relopEQ.ConstVal)).GetTableRestriction();
                return _JalmeZoSession.ObjectDataManager.GetChildren(new[] { ApplicationServer.ObjectDataManagment.Categories.Schema.Objects.CategoriesStorageOID }, new[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.CategoriesContainer }, TableRestriction);
            }
        }
        #endregion

        /// <summary>
        /// Holds one category OID and gathers, through the session, the set of OIDs depending on
        /// it, which the ordering in _GetNewcategoriesObjectsContanedDocumentTypesObjectsOIDs uses.
        /// </summary>
        class CategoryInfo
        {
            #region private variable
            /// <summary>
            /// Used as a set: only keys matter and values stay null. It is filled when
            /// DependenceCategory is read.
            /// </summary>
            private Dictionary<OID, Object> _DependenceCategory = new Dictionary<OID, object>();
            #endregion

            #region .ctor
            /// <summary>
            /// Only stores the OID and the session; no server call happens until DependenceCategory
            /// is read.
            /// </summary>
            public CategoryInfo(OID categoryOID, IJalmeZoSession session)
            {
                CategoryOID = categoryOID;
                Session = session;
            }
            #endregion

            #region public property
            public OID CategoryOID { get; set; }
            public IJalmeZoSession Session { get; set; }
            public Dictionary<OID, Object> DependenceCategory
            {
                get
                {
                    // The set is returned from cache only when it is non-empty, so a category with
                    // no dependents is queried again on every read.
                    if (_DependenceCategory.Count != 0)
                    {
                        return _DependenceCategory;
                    }

                    var categoryOIDs = new List<OID>();

                    // First source: objects linked to the category through ObjectCategoryOID.
                    var Oids = Session.ObjectDataManager.GetParents(new[] { CategoryOID }, new TPropertyTag[] { ApplicationServer.ObjectDataManagment.Schema.PropertyTags.ObjectCategoryOID }, default(TableRestriction), true, true);
                    if (Oids != null && Oids.Length != 0)
                    {
                        categoryOIDs.AddRange(Oids);
                    }

                    // Second source: objects linked through ContainedCategory or ViewCategory, and
                    // then the objects linked to those through AttributesContainer. This mirrors
                    // the lookup in GetAllLinkedObjects for a single category.
                    var objectsWithTypeDocuments = Session.ObjectDataManager.GetParents(new[] { CategoryOID },
                                                                                        new[] { ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ContainedCategory,
                                                                                            ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ViewCategory
                                                                                            }, default(TableRestriction), true, true);

                    if (objectsWithTypeDocuments != null && objectsWithTypeDocuments.Length != 0)
                    {
                        var dependenceOids = Session.ObjectDataManager.GetParents(objectsWithTypeDocuments,
                                                                                    new[] { 
                                                                                        ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer
                                                                                    }, default(TableRestriction), true, true);
                        if (dependenceOids != null && dependenceOids.Length != 0)
                        {
                            categoryOIDs.AddRange(dependenceOids);
                        }
                    }

                    if (categoryOIDs != null && categoryOIDs.Count > 0)
                    {
                        for (int i = 0; i < categoryOIDs.Count; i++)
                        {
                            object oid;
                            // Entries found by both sources collapse into one key.
                            if (!_DependenceCategory.TryGetValue(categoryOIDs[i], out oid))
                            {
                                _DependenceCategory[categoryOIDs[i]] = null;
                            }
                        }
                    }

                    return _DependenceCategory;
                }
            }
            #endregion
        }
    }
}
