/*
 * Builds and maintains the categories behind document libraries, dictionaries and folders through
 * one JalmeZo session. Every category created here goes through _CreateCategory. That method
 * derives a display name and a unique name, picks an icon, creates the category, can write a
 * search priority and an owning library, and then invalidates the category cache. Library and
 * dictionary setup then copy schema attributes into the new categories with
 * _CopyAttributeAndChangeContainedCategory, so those attributes point at the new child types, and
 * record the new types on the library object. Folder and dictionary categories derive from the
 * base categories stored on the library, falling back to fixed defaults when those attributes are
 * absent. The rename methods rewrite display names only, using the same prefix format as creation.
 */
using System;
using System.Collections.Generic;
using SchemaDocumentType = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType;
using Dravodor.JalmeZo.ObjectModel.Data.Library;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;

namespace Dravodor.JalmeZo.ObjectModel.Data.Library
{
    /// <summary>
    /// Предоставляет методы для работы с библиотеками.
    /// </summary>
    public class LibraryManager : MarshalByRefObject, ILibraryManager
    {
        /// <summary>
        /// Session used for every object open, copy, category and view operation in this class; it
        /// is set once in the constructor and not checked for null.
        /// </summary>
        private readonly JalmeZoSession _JalmeZoSession;

        /// <summary>
        /// Инициализирует <see cref="LibraryManager"/>.
        /// </summary>
        /// <param name="jalmeZoSession">Сессия для работы с JALMEZO.</param>
        public LibraryManager(JalmeZoSession jalmeZoSession)
        {
            _JalmeZoSession = jalmeZoSession;
        }

        /// <summary>
        /// Создает категорию для библиотеки и связывает ее с библиотекой.
        /// </summary>
        /// <param name="library">Библиотека.</param>
        /// <param name="icon">Иконка.</param>
        /// <returns>Идентификатор категории.</returns>
        public DS.OID UpdateLibraryToNewCategory(IObjectHolder library, byte[] icon)
        {
            // Checked before library.Session is read to start the transaction, so a null argument
            // fails with a clear exception instead of a null dereference.
            if (library == null)
            {
                throw new ArgumentNullException("library");
            }
            // Commit happens at the end only when a non-null transaction came back. An exception
            // before that point leaves the using block without committing.
            using (var transaction = library.Session.TransactionManager.BeginTransactionIfNotExist())
            {
                // The library's own category is abstract, takes the library's current category as
                // its only parent and uses the given icon. Its priority is SearchPriority.None, so
                // _CreateCategory writes neither a search priority nor a library link for it. Its
                // OID becomes the library's category at the end of this method.
                DS.OID categoryOID = _CreateCategory(library.DisplayName,
                                                        Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.Library,
                                                        _GetUniquePrefix(library,
                                                                         Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.
                                                                             Library),
                                                        new[] {library.CategoryId},
                                                        true,
                                                        icon,
                                                        SearchPriority.None, 
                                                        ApplicationServer.Converters.OID.Unspecified);
                // Default parent for the folder template, used unless the library already names a
                // base folder category. The value must be read here, because the same attribute is
                // overwritten with the new template further down.
                DS.OID baseCategoryForFolderOID = PublishedFolder.Category.OID;
                if (library[DocumentsLibrary.Attributes.BaseCategoryForFolderType.Tag].Exists)
                {
                    baseCategoryForFolderOID =
                        library[DocumentsLibrary.Attributes.BaseCategoryForFolderType.Tag].OID;
                }
                var baseCategoryForFolderOIDs = new List<DS.OID>();
                baseCategoryForFolderOIDs.Add(baseCategoryForFolderOID);
                // Abstract folder-template category derived from the base folder category. A null
                // icon makes _CreateCategory take the icon of that base category.
                DS.OID folderCategoryOID = _CreateCategory(library.DisplayName,
                                                           Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.TemplateFolder,
                                                           _GetUniquePrefix(library,
                                                                            Dravodor.JalmeZo.ObjectModel.Data.Library.Resources
                                                                                .
                                                                                TemplateFolder),
                                                        baseCategoryForFolderOIDs.ToArray(),
                                                           true,
                                                           null,
                                                           SearchPriority.Folder, 
                                                           ApplicationServer.Converters.OID.Unspecified);

                // The default here is PublishedDictionary.Category, while CreateDictionaryCategory
                // falls back to Dictionary.Category when the attribute is missing.
                DS.OID baseCategoryForDictionaryOID = PublishedDictionary.Category.OID;
                if (library[DocumentsLibrary.Attributes.BaseCategoryForDictionaryType.Tag].Exists)
                {
                    baseCategoryForDictionaryOID =
                        library[DocumentsLibrary.Attributes.BaseCategoryForDictionaryType.Tag].OID;
                }
                // Abstract dictionary-template category derived from the base dictionary category.
                // With a null icon, it inherits the icon of that base category.
                DS.OID dictionaryCategoryOID = _CreateCategory(library.DisplayName,
                                                           Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.TemplateDictionary,
                                                           _GetUniquePrefix(library,
                                                                            Dravodor.JalmeZo.ObjectModel.Data.Library.Resources
                                                                                .
                                                                                TemplateDictionary),
                                                           new[] {baseCategoryForDictionaryOID},
                                                           true,
                                                           null,
                                                           SearchPriority.Dictionary, 
                                                           ApplicationServer.Converters.OID.Unspecified);
                // Заменяем классы типов папок и справочников в атрибутах категорий шаблонов
                _ChangeContainedCatigoriesInAttributes(categoryOID, folderCategoryOID, dictionaryCategoryOID);

                // Non-abstract dictionary type under the new dictionary template. Its icon comes
                // from the original base dictionary category, not from the template. The value
                // passed as the library link is the new library category OID, not the library
                // object's OID.
                DS.OID newDictionaryCategoryOID = _CreateCategory(library.DisplayName,
                                                           Resources.Dictionary,
                                                           _GetUniquePrefix(library, Resources.Dictionary),
                                                           new[] { dictionaryCategoryOID },
                                                           false,
                                                           _GetParentIcon(baseCategoryForDictionaryOID),
                                                           SearchPriority.Dictionary, 
                                                           categoryOID);
                // Dictionary-record type derived from DictionaryDocument.Category, with a null
                // icon, so its icon is taken from that parent.
                DS.OID newDocumentCategoryOID = _CreateCategory(library.DisplayName,
                                                        Resources.DictionaryDocument,
                                                        _GetUniquePrefix(library, Resources.DictionaryDocument),
                                                        new[] { DictionaryDocument.Category.OID },
                                                        false,
                                                        null,
                                                        SearchPriority.DictionaryRecord, 
                                                        categoryOID);
                // Заменяем классы типов документов в атрибутах по умолчанию
                using (var newDictionaryCategory = _JalmeZoSession.OpenObject(newDictionaryCategoryOID))
                {
                    // Gives the new dictionary category its own copies of the Documents and
                    // Dictionaries attributes. These point at the new record type and at the
                    // dictionary template, respectively.
                    _CopyAttributeAndChangeContainedCategory(newDictionaryCategory, Dictionary.Attributes.Documents.OID, newDocumentCategoryOID);
                    _CopyAttributeAndChangeContainedCategory(newDictionaryCategory, Dictionary.Attributes.Dictionaries.OID, dictionaryCategoryOID);
                }
                // From here on the library stores the two new templates as its base categories.
                // Later CreateFolderCategory and CreateDictionaryCategory calls for this library
                // will derive from them.
                library[DocumentsLibrary.Attributes.BaseCategoryForFolderType.Tag].OID = folderCategoryOID;
                library[DocumentsLibrary.Attributes.BaseCategoryForDictionaryType.Tag].OID = dictionaryCategoryOID;
                // Replaces the whole DocumentTypes list with exactly the four categories created
                // above; any earlier entries are dropped.
                library[DocumentsLibrary.Attributes.DocumentTypes.Tag].OIDs = new[]
                                                                                  {
                                                                                      folderCategoryOID,
                                                                                      dictionaryCategoryOID,
                                                                                      newDictionaryCategoryOID,
                                                                                      newDocumentCategoryOID
                                                                                };
                // Switches the library to its new abstract category. This write is persisted
                // together with the attribute changes by the SaveChanges below.
                library.CategoryId = categoryOID;

                // The library is saved inside the transaction, before the commit, so the category
                // and attribute writes and the library changes are committed together.
                library.SaveChanges();

                if (transaction != null)
                {
                    transaction.Commit();
                }
                return categoryOID;
            }
        }

        /// <summary>
        /// On the library category, installs copies of the DocumentsLibrary Folders and
        /// Dictionaries attributes that point at the new folder and dictionary template categories.
        /// </summary>
        private void _ChangeContainedCatigoriesInAttributes(DS.OID categoryOID, DS.OID newFolderCategoryOID, DS.OID newDictionaryCategoryOID)
        {
            using (var category = _JalmeZoSession.OpenObject(categoryOID))
            {
                _CopyAttributeAndChangeContainedCategory(category, DocumentsLibrary.Attributes.Folders.OID, newFolderCategoryOID);
                _CopyAttributeAndChangeContainedCategory(category, DocumentsLibrary.Attributes.Dictionaries.OID, newDictionaryCategoryOID);
            }
        }

        /// <summary>
        /// Copies the attribute object attributeOID into the attributes container of the category
        /// behind the category object. The copy's contained and view categories are then set to
        /// containingCategoryOID. Each call adds another copy; it does not edit the source
        /// attribute.
        /// </summary>
        private void _CopyAttributeAndChangeContainedCategory(IObjectHolder category, DS.OID attributeOID, DS.OID containingCategoryOID)
        {
            // The container is looked up on the category's own category description, and it is the
            // target that CopyObjects places the copy in.
            IAttributeDescriptionHolder attributesContaner = category.Category[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.AttributesContainer];
            using (var attribute = _JalmeZoSession.OpenObject(attributeOID))
            {
                // Only one attribute is copied, so the first returned OID is taken as the copy's
                // OID.
                DS.OID attributeCopyOID = _JalmeZoSession.CopyObjects(category, attributesContaner, new[] { attribute })[0];
                using (var attributeCopy = _JalmeZoSession.OpenObject(attributeCopyOID))
                {
                    // Contained and view category are set to the same OID, so the attribute both
                    // holds and displays objects of that type.
                    attributeCopy[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ContainedCategory].OID = containingCategoryOID;
                    attributeCopy[ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.ViewCategory].OID = containingCategoryOID;

                    attributeCopy.SaveChanges();
                }
            }
        }

        /// <summary>
        /// Shared creation path for all categories. The display name comes from _CreateName, the
        /// unique name from prefixEN and name, and a fresh OID from a new Guid. The parents are
        /// parentCategoryOID. The icon is the given one or else that of the first parent. When
        /// searchPriority is not None, the search priority and an optional library link are written
        /// afterwards. The cache entry for the category is invalidated on every path.
        /// </summary>
        private DS.OID _CreateCategory(string name,
                                        string prefix,
                                        string prefixEN,
                                        DS.OID[] parentCategoryOID,
                                        bool abstractedness,
                                        byte[] icon,
                                        SearchPriority searchPriority, 
                                        DS.OID libraryID)
        {
            // For example, prefix P and name Reports give the display name P "Reports".
            string displayName = _CreateName(prefix, name);

            var categoryDescription = new CategoryDescription(CreateCategoryUniqueName(prefixEN, name), displayName,
                                                              string.Empty, abstractedness, new DS.TPropertyTag(),
                                                              ApplicationServer.ObjectDataManagment.Categories.Schema.Categories.AttributeDisplayNameOID, Dravodor.JalmeZo.ApplicationServer.Converters.OID.FromGuid(4, Guid.NewGuid()));
            // A non-null icon is used as is. Otherwise the icon comes from the first parent, so
            // parentCategoryOID must have at least one element or indexing it throws.
            if (icon != null)
            {
                categoryDescription.Icon = icon;
            }
            else
            {
                categoryDescription.Icon = _GetParentIcon(parentCategoryOID[0]);
            }
            categoryDescription.ParentCategoryOIDs = parentCategoryOID;

            DS.OID categoryOID = _JalmeZoSession.ObjectDataCategoriesManager.CreateCategory(categoryDescription,
                                                                                            (CategoryDescription.Fields)1439,
                                                                                            0);

            // With SearchPriority.None nothing is written after creation, and libraryID is then
            // ignored even when it is specified.
            if (searchPriority != SearchPriority.None)
            {
                using (var dictionaryCategory = _JalmeZoSession.OpenObject(categoryOID))
                {
                    dictionaryCategory[SchemaDocumentType.Attributes.SearchPriority.Tag].IntValue = (int)searchPriority;

                    // An empty or unspecified libraryID leaves the Library attribute untouched
                    // while the search priority is still saved.
                    if (!DS.OIDExtensions.IsEmptyOrUnspecified(libraryID))
                    {
                        dictionaryCategory[SchemaDocumentType.Attributes.Library.Tag].OID = libraryID;
                    }

                    dictionaryCategory.SaveChanges();
                }
            }
            // Runs after all writes to the new category, including the priority and library
            // update, so cached descriptions reflect the final state.
            _JalmeZoSession.CategoriesManager.InvalidateCache(new[]{categoryOID});
            return categoryOID;
        }

        /// <summary>
        /// Returns null when the first description returned for the OID is null. Otherwise it
        /// returns that description's icon, which may itself be null.
        /// </summary>
        private byte[] _GetParentIcon(DS.OID parentCategoryOID)
        {
            CategoryDescription parentCategoryDescription =
                _JalmeZoSession.CategoriesManager.GetCategoriesDescription(new[] {parentCategoryOID})[0];
            if (parentCategoryDescription == null)
            {
                return null;
            }
            return parentCategoryDescription.Icon;
        }

        /// <summary>
        /// The prefix is followed by a space and the name in double quotes. This is the same format
        /// every rename method uses, so renamed and newly created types match.
        /// </summary>
        private string _CreateName(string prefix, string name)
        {
            return string.Format("{0} \"{1}\"", prefix, name);
        }

        /// <summary>
        /// Создает уникальное имя категории.
        /// </summary>
        /// <param name="prefix">Префикс имени.</param>
        /// <param name="name">Имя.</param>
        /// <returns>Уникальное имя категории.</returns>
        public static string CreateCategoryUniqueName(string prefix, string name)
        {
            // Only the name is sanitized. The prefix, which the callers here build from the
            // library display name, keeps its spaces and dots.
            name = _ReplaceIncorectCharsInCategoryUniqueName(name);
            // The suffix is x followed by the hash code of a newly allocated object. For example,
            // prefix Docs.R and name My Lib give Docs.R.My_Lib.x plus that number.
            return string.Format("{0}.{1}.x{2}", prefix, name, new object().GetHashCode());
        }

        /// <summary>
        /// Replaces each character that is not a letter or digit with an underscore. For example,
        /// 2023 plan! becomes 2023_plan_. An empty name yields an empty string, and a null name
        /// throws when enumerated.
        /// </summary>
        private static string _ReplaceIncorectCharsInCategoryUniqueName(string name)
        {
            var result = new System.Text.StringBuilder();
            foreach (var symbol in name)
            {
                result.Append(char.IsLetterOrDigit(symbol) ? symbol : '_');
            }
            // A leading digit gets an underscore in front, so 2023_plan_ becomes _2023_plan_. An
            // empty result is left as it is.
            if (result.Length > 0 && char.IsDigit(result[0]))
            {
                result.Insert(0, '_');
            }
            return result.ToString();
        }

        /// <summary>
        /// Переименовывает библиотеку.
        /// </summary>
        /// <param name="library">Библиотека.</param>
        /// <param name="name">Новое имя.</param>
        public void RenameLibrary(IObjectHolder library, string name)
        {
            // The new name is set on the library object first. It is saved only at the end, after
            // the category renames have been saved one by one, and no transaction is opened here.
            library[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = name;
            _RenameCategory(library, DocumentsLibrary.Attributes.BaseCategoryForFolderType.Tag, name, Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.TemplateFolder);
            _RenameCategory(library, DocumentsLibrary.Attributes.BaseCategoryForDictionaryType.Tag, name, Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.TemplateDictionary);
            // The library's own category is renamed unconditionally, while the two template
            // categories are skipped when their attributes are absent. Unique names are not
            // regenerated.
            _RenameCategory(library.CategoryId, name, Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.Library);

            library.SaveChanges();
        }

        private void _RenameCategory(IObjectHolder library, DS.TPropertyTag tag, string name, string prefix)
        {
            // A library without this base-category attribute is left alone, so libraries never run
            // through UpdateLibraryToNewCategory can still be renamed.
            if (!library[tag].Exists)
            {
                return;
            }
            DS.OID dictionaryCOategoryOID = library[tag].OID;
            _RenameCategory(dictionaryCOategoryOID, name, prefix);
        }

        private void _RenameCategory(DS.OID categoryOID, string name, string prefix)
        {
            // The display name is rebuilt as prefix plus the quoted new name and saved at once on
            // the category object.
            string displayName = _CreateName(prefix, name);
            using (var categoryObject = _JalmeZoSession.OpenObject(categoryOID))
            {
                categoryObject[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = displayName;
                categoryObject.SaveChanges();
            }
        }

        /// <summary>
        /// Проверяет, существует ли библиотека с определенным именем.
        /// </summary>
        /// <param name="name">Имя библиотеки.</param>
        /// <param name="libraryOID">ОИД библиотеки, имя которой сравнивается.</param>
        /// <returns><c>true</c> - библиотека с определенным именем существует; иначе - <c>false</c>.</returns>
        public bool IsLibraryExist(string name, DS.OID libraryOID)
        {
            // Builds two restrictions: a case-insensitive content restriction on display name, and
            // an object-OID restriction with a not-equal operator against libraryOID. Both are
            // combined by TableRestrictionHelper into one table restriction.
            DS.TableRestriction tableRestriction = new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(0
                , new ApplicationServer.Converters.Restrictions.IRestrictionHelper[]
                      {
                          new ApplicationServer.Converters.Restrictions.ContentRestrictionHelper(PropertyTags.DisplayName, name
                              , DS.flIgnoreCase.ConstVal)
                          , new ApplicationServer.Converters.Restrictions.PropertyRestrictionHelper(PropertyTags.ObjectOID, libraryOID
                              , DS.relopNE.ConstVal)
                      }).GetTableRestriction();
            // Counts matching entries in the Libraries list of the single library storage object;
            // any nonzero count means true.
            return _JalmeZoSession.ObjectDataManager.GetChildrenCount(
                       DocumentsLibraryStorage.Objects.OID, DocumentsLibraryStorage.Attributes.Libraries.Tag, tableRestriction)
                   != 0;
        }

        /// <summary>
        /// Создает категорию для справочника и связывает ее с ним.
        /// </summary>
        /// <param name="dictionary">Справочник.</param>
        /// <param name="libraryOID">Библиотека, в которой создается справочник.</param>
        /// <param name="icon">Иконка.</param>
        /// <returns>Идентификатор категории.</returns>
        public DS.OID UpdateDictionaryToNewCategory(IObjectHolder dictionary, DS.OID libraryOID, byte[] icon)
        {
            // Validated before dictionary.Session is used to start the transaction.
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }
            using (var transaction = dictionary.Session.TransactionManager.BeginTransactionIfNotExist())
            {
                // The dictionary's current display name seeds the names of both created
                // categories, the dictionary type and its record type.
                DS.OID categoryOID = CreateDictionaryCategory(libraryOID,
                                                       dictionary.DisplayName, icon);
                dictionary.CategoryId = categoryOID;

                dictionary.SaveChanges();

                // Commit runs only when a transaction object was returned. The SaveChanges above
                // comes first, so the new category link is inside it.
                if (transaction != null)
                {
                    transaction.Commit();
                }
                return categoryOID;
            }
        }

        /// <summary>
        /// Переименовывает справочник.
        /// </summary>
        /// <param name="dictionary">Справочник.</param>
        /// <param name="name">Новое имя.</param>
        public void RenameDictionary(IObjectHolder dictionary, string name)
        {
            // Renames the dictionary object, its category and, when one can be found, the record
            // category referenced by its Documents attribute. The dictionary object is saved last.
            dictionary[Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags.DisplayName].StringValue = name;
            _RenameCategory(dictionary.CategoryId, name, Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.Dictionary);
            // The record category is found through the contained category of the dictionary
            // category's Documents attribute. CreateDictionaryCategory points that attribute at
            // the record type.
            DS.OID docummentCategoryOID = _GetDictionaryDocumentCategoryOID(dictionary.Category);
            if (!DS.OIDExtensions.IsEmptyOrUnspecified(docummentCategoryOID))
            {
                _RenameCategory(docummentCategoryOID, name, Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.DictionaryDocument);
            }
            dictionary.SaveChanges();
        }

        /// <summary>
        /// Returns Unspecified when there is no category description or no Documents attribute on
        /// it, so RenameDictionary skips the second rename.
        /// </summary>
        private DS.OID _GetDictionaryDocumentCategoryOID(ICategoryDescriptionHolder categoryDescriptionHolder)
        {
            if (categoryDescriptionHolder == null)
            {
                return ApplicationServer.Converters.OID.Unspecified;
            }
            IAttributeDescriptionHolder attribute = categoryDescriptionHolder[Dictionary.Attributes.Documents.Tag];
            if (attribute == null)
            {
                return ApplicationServer.Converters.OID.Unspecified;
            }
            return attribute.AttributeDescription.ContainedCategoryOID;
        }

        /// <summary>
        /// Создает категорию справочника.
        /// </summary>
        /// <param name="libraryOID">Идентификатор библиотеки.</param>
        /// <param name="dictionaryName">Имя справочника.</param>
        /// <param name="icon">Иконка.</param>
        /// <returns>Идентификатор категории справочника.</returns>
        public DS.OID CreateDictionaryCategory(DS.OID libraryOID, string dictionaryName, byte[] icon)
        {
            // The library is opened only to read its base dictionary category and its display name
            // for the unique prefix. The method opens no transaction, and
            // UpdateDictionaryToNewCategory supplies one when it is the caller.
            using (var library = _JalmeZoSession.OpenObject(libraryOID))
            {
                // Used when the library has no base dictionary category, for example before
                // UpdateLibraryToNewCategory has run for it.
                DS.OID baseCategoryForDictionaryOID = Dictionary.Category.OID;
                if (library[DocumentsLibrary.Attributes.BaseCategoryForDictionaryType.Tag].Exists)
                {
                    baseCategoryForDictionaryOID =
                        library[DocumentsLibrary.Attributes.BaseCategoryForDictionaryType.Tag].OID;
                }

                // Non-abstract dictionary type with the given icon, Dictionary search priority and
                // a link to the library object.
                DS.OID dictionaryCategoryOID = _CreateCategory(dictionaryName,
                                           Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.Dictionary,
                                           _GetUniquePrefix(library, Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.Dictionary),
                                           new[] { baseCategoryForDictionaryOID },
                                           false,
                                           icon,
                                           SearchPriority.Dictionary, 
                                           libraryOID);
                // Record type derived from DictionaryDocument.Category. Its null icon means it
                // takes the icon of that parent.
                DS.OID documentCategoryOID = _CreateCategory(dictionaryName,
                                                        Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.DictionaryDocument,
                                                        _GetUniquePrefix(library, Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.DictionaryDocument),
                                                        new[] { DictionaryDocument.Category.OID },
                                                        false,
                                                        null,
                                                        SearchPriority.DictionaryRecord,
                                                        libraryOID);
                using (IObjectHolder documentCategory = _JalmeZoSession.OpenObject(documentCategoryOID))
                {
                    // Ties the record type to its dictionary type, so records know which folder
                    // type holds them.
                    documentCategory[SchemaDocumentType.Attributes.FolderType.Tag].OID = dictionaryCategoryOID;
                    documentCategory[SchemaDocumentType.Attributes.Library.Tag].OID = libraryOID;
                    documentCategory.SaveChanges();
                }
                // Appends both new types to the library's DocumentTypes list, unlike
                // UpdateLibraryToNewCategory, which replaces the list.
                _JalmeZoSession.ObjectDataManager.AddChildren(
                    libraryOID, DocumentsLibrary.Attributes.DocumentTypes.Tag,
                    new[] { dictionaryCategoryOID, documentCategoryOID });

                using (var dictionaryCategory = _JalmeZoSession.OpenObject(dictionaryCategoryOID))
                {
                    // The Documents copy holds the new record type. The Dictionaries copy points
                    // at the dictionary category itself, so nested dictionaries are of the same
                    // type.
                    _CopyAttributeAndChangeContainedCategory(
                        dictionaryCategory, Dictionary.Attributes.Documents.OID, documentCategoryOID);
                    _CopyAttributeAndChangeContainedCategory(
                        dictionaryCategory, Dictionary.Attributes.Dictionaries.OID, dictionaryCategoryOID);
                    dictionaryCategory[SchemaDocumentType.Attributes.Library.Tag].OID = libraryOID;

                    dictionaryCategory.SaveChanges();
                }

                // The folder type is set on the fetched description just before building the
                // default view, with an empty list of extra property tags.
                var documentTypeDescription =
                    _JalmeZoSession.DocumentTypeManager.GetDocumentTypes(new[] { documentCategoryOID })[0];
                documentTypeDescription.FolderTypeOID = dictionaryCategoryOID;
                _JalmeZoSession.ViewManager.CreateDefaultView(documentTypeDescription, new DS.TPropertyTag[0]);

                return dictionaryCategoryOID;
            }
        }

        /// <summary>
        /// Создает дочерний для библиотеки объект и связывает его с категорией <see cref="Dictionary"/>
        /// </summary>
        /// <param name="libraryOID">Библиотека, в которой создается объект.</param>
        /// <param name="dictionaryName">Имя создаваемого объекта.</param>
        /// <param name="createCategory"><c>true</c> - создавать категорию; иначе <c>false</c>.</param>
        /// <returns>ОИД созданного объекта.</returns>
        public DS.OID CreateDictionary(DS.OID libraryOID, string dictionaryName, bool createCategory)
        {
            // Without createCategory the dictionary object uses the shared Dictionary.Category
            // instead of a type of its own.
            DS.OID dictionaryCategoryOID = Dictionary.Category.OID;
            if (createCategory)
            {
                dictionaryCategoryOID = CreateDictionaryCategory(libraryOID, dictionaryName, null);
            }
            ICategoryDescriptionHolder[] categories =
                _JalmeZoSession.CategoriesManager.GetCategories(new[]
                                                                    {
                                                                        dictionaryCategoryOID,
                                                                        DocumentsLibrary.Category.OID
                                                                    });
            // When either description is missing, this returns Unspecified instead of throwing.
            // When createCategory was true, the categories created above already exist at this
            // point.
            if (categories == null || categories.Length != 2 || categories[0] == null || categories[1] == null)
            {
                return ApplicationServer.Converters.OID.Unspecified;
            }
            // The Dictionaries attribute of the DocumentsLibrary category is the slot the new
            // dictionary object is created in under the library.
            IAttributeDescriptionHolder containingCategoryAttribute =
                categories[1][DocumentsLibrary.Attributes.Dictionaries.Tag];

            using (IObjectHolder library = _JalmeZoSession.OpenObject(libraryOID))
            using (IObjectHolder dictionary = library.CreateObject(containingCategoryAttribute, categories[0]))
            {
                // The name is set on the new object and saved before its Id is returned, while
                // both holders are still open.
                dictionary[PropertyTags.DisplayName].StringValue = dictionaryName;

                dictionary.SaveChanges();

                return dictionary.Id;
            }
        }

        /// <summary>
        /// Joins the library display name and name with a dot; for example, library Docs and text R
        /// give Docs.R. This is used as the unique-name prefix.
        /// </summary>
        private string _GetUniquePrefix(IObjectHolder library, string name)
        {
            return string.Format("{0}.{1}", library.DisplayName, name);
        }

        /// <summary>
        /// Создает категорию папки.
        /// </summary>
        /// <param name="libraryOID">Идентификатор библиотеки.</param>
        /// <param name="folderName">Имя папки.</param>
        /// <param name="containedCategoryOID">Идентификатор категории, внутри которой происходит создание папки.</param>
        /// <param name="addLinkOnCategoryUserCreatableFolder">Добавлять ссылку на категорию <see cref="CreatableFolder"/></param>
        /// <returns>Идентификатор категории папки.</returns>
        public DS.OID CreateFolderCategory(DS.OID libraryOID, string folderName, DS.OID containedCategoryOID, bool addLinkOnCategoryUserCreatableFolder)
        {
            // Opened to read the base folder category and the display name for the unique prefix.
            using (IObjectHolder library = _JalmeZoSession.OpenObject(libraryOID))
            {
                // Falls back to PublishedFolder.Category when the library names no base folder
                // category.
                DS.OID baseCategoryForFolderOID = PublishedFolder.Category.OID;
                if (library[DocumentsLibrary.Attributes.BaseCategoryForFolderType.Tag].Exists)
                {
                    baseCategoryForFolderOID =
                        library[DocumentsLibrary.Attributes.BaseCategoryForFolderType.Tag].OID;
                }

                var baseCategoryOIDs = new List<DS.OID>();
                baseCategoryOIDs.Add(baseCategoryForFolderOID);
                // The CreatableFolder category becomes a second parent only on request. The icon
                // still comes from the first parent, the base folder category.
                if (addLinkOnCategoryUserCreatableFolder)
                {
                    baseCategoryOIDs.Add(CreatableFolder.Category.OID);
                }
                
                DS.OID categoryFolderOID = _CreateCategory(folderName,
                                                       Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.Folder,
                                                       _GetUniquePrefix(library, Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.Folder),
                                                           baseCategoryOIDs.ToArray(),
                                                       false,
                                                       null,
                                                       SearchPriority.Folder,
                                                       libraryOID);
                // Appends the new folder type to the library's DocumentTypes list.
                _JalmeZoSession.ObjectDataManager.AddChild(
                    libraryOID, DocumentsLibrary.Attributes.DocumentTypes.Tag, categoryFolderOID);

                using (var templateFolder = _JalmeZoSession.OpenObject(categoryFolderOID))
                {
                    // The folder's Documents attribute copy holds containedCategoryOID. The
                    // Folders copy points at the new category itself, so subfolders get the same
                    // folder type.
                    _CopyAttributeAndChangeContainedCategory(templateFolder, Folder.Attributes.Documents.OID, containedCategoryOID);
                    _CopyAttributeAndChangeContainedCategory(templateFolder, Folder.Attributes.Folders.OID, templateFolder.Id);
                }
                return categoryFolderOID;
            }
        }

        /// <summary>
        /// Создает папку.
        /// </summary>
        /// <param name="libraryOID">Библиотека, в которой создается объект.</param>
        /// <param name="folderName">Имя.</param>
        /// <param name="createCategory"><c>true</c> - создавать категорию; иначе <c>false</c>.</param>
        /// <param name="containedCategoryOID">Категория хранимых документов.</param>
        /// <param name="addLinkOnCategoryUserCreatableFolder"><c>true</c> - добавлять на категорию <see cref="CreatableFolder"/>; иначе - <c>false</c>.</param>
        /// <returns>ОИД созданного объекта.</returns>
        public DS.OID CreateFolder(DS.OID libraryOID, string folderName, bool createCategory, DS.OID containedCategoryOID, bool addLinkOnCategoryUserCreatableFolder)
        {
            // Without createCategory the folder is created with the shared
            // PublishedFolder.Category, and containedCategoryOID and
            // addLinkOnCategoryUserCreatableFolder are then unused.
            DS.OID categoryOID = PublishedFolder.Category.OID;
            if (createCategory)
            {
                categoryOID = CreateFolderCategory(libraryOID, folderName, containedCategoryOID, addLinkOnCategoryUserCreatableFolder);
            }
            // Both paths end in the three-argument overload, which creates the folder object
            // itself.
            return CreateFolder(libraryOID, folderName, categoryOID);
        }

        /// <summary>
        /// Создает папку.
        /// </summary>
        /// <param name="libraryOID">Библиотека, в которой создается объект.</param>
        /// <param name="folderName">Имя.</param>
        /// <param name="folderCategoryOID">Категория папки.</param>
        /// <returns>ОИД созданного объекта.</returns>
        public DS.OID CreateFolder(DS.OID libraryOID, string folderName, DS.OID folderCategoryOID)
        {
            // Fetches the folder type and the DocumentsLibrary category together; both
            // descriptions are needed to create the object.
            ICategoryDescriptionHolder[] categories =
                _JalmeZoSession.CategoriesManager.GetCategories(new[]
                                                                    {
                                                                        folderCategoryOID,
                                                                        DocumentsLibrary.Category.OID
                                                                    });
            // Returns Unspecified instead of throwing when either description is missing.
            if (categories == null || categories.Length != 2 || categories[0] == null || categories[1] == null)
            {
                return ApplicationServer.Converters.OID.Unspecified;
            }
            // The DocumentsLibrary Folders attribute is the slot the new folder is created in
            // under the library.
            IAttributeDescriptionHolder containingCategoryAttribute =
                categories[1][DocumentsLibrary.Attributes.Folders.Tag];
            using (IObjectHolder library = _JalmeZoSession.OpenObject(libraryOID))
            using (IObjectHolder folder = library.CreateObject(containingCategoryAttribute, categories[0]))
            {
                folder[PropertyTags.DisplayName].StringValue = folderName;
                folder.SaveChanges();

                return folder.Id;
            }
        }

        /// <summary>
        /// Идентификаторы библиотек, которые есть в БД.
        /// </summary>
        public DS.OID[] LibraryOIDs
        {
            get
            {
                // Only the Libraries attribute is requested when the storage object is opened.
                using (
                    IObjectHolder libraryStorage = _JalmeZoSession.OpenObject(
                        DocumentsLibraryStorage.Objects.OID, 
                        new[] { DocumentsLibraryStorage.Attributes.Libraries.Tag }))
                {
                    if (libraryStorage[DocumentsLibraryStorage.Attributes.Libraries.Tag].Exists)
                    {
                        return libraryStorage[DocumentsLibraryStorage.Attributes.Libraries.Tag].OIDs;
                    }
                }
                // Returns an empty array instead of null when the storage object has no Libraries
                // attribute.
                return new DS.OID[0];
            }
        }

        /// <summary>
        /// Проверяет, существует ли справочник с определенным именем в библиотеке.
        /// </summary>
        /// <param name="dictionaryName">Имя справочника.</param>
        /// <param name="libraryOID">OID библиотеки, в которой будет происходить проверка.</param>
        /// <returns><c>true</c> - справочник с определенным именем существует; иначе - <c>false</c>.</returns>
        public bool IsDicitionaryExist(string dictionaryName, DS.OID libraryOID)
        {
            // An empty or unspecified library OID yields false without querying.
            if (DS.OIDExtensions.IsEmptyOrUnspecified(libraryOID))
            {
                return false;
            }
            // Case-insensitive content restriction on display name, applied to the library's
            // Dictionaries list. Any nonzero match count returns true.
            DS.TableRestriction tableRestriction = new ApplicationServer.Converters.Restrictions.TableRestrictionHelper(0
                , new ApplicationServer.Converters.Restrictions.IRestrictionHelper[]
                      {
                          new ApplicationServer.Converters.Restrictions.ContentRestrictionHelper(PropertyTags.DisplayName, dictionaryName
                              , DS.flIgnoreCase.ConstVal)
                      }).GetTableRestriction();
            return _JalmeZoSession.ObjectDataManager.GetChildrenCount(
                       libraryOID, DocumentsLibrary.Attributes.Dictionaries.Tag, tableRestriction)
                   != 0;
        }

        /// <summary>
        /// Переименовывает категорию папки.
        /// </summary>
        /// <param name="folderTypeOID">ОИД категории папки.</param>
        /// <param name="name">Новое имя папки.</param>
        public void RenameFolderCategory(DS.OID folderTypeOID, string name)
        {
            // Uses the Folder prefix, so the renamed display name has the same form
            // CreateFolderCategory gave it.
            _RenameCategory(folderTypeOID, name, Dravodor.JalmeZo.ObjectModel.Data.Library.Resources.Folder);
        }
    }
}
