/*
 * Moves documents out of configured source folders into a tree of year, document-type and optional
 * month subfolders. Execute reads the settings records from a dictionary object and validates each
 * one. For every document in the record's source folder, it builds or reuses the destination path,
 * links the document there and unlinks it from the source, and in publish mode also changes the
 * document's owner. _FindOrCreateFolder does every unique-name lookup and creation and throws when
 * it finds duplicates; the two _CreateFolder helpers turn such exceptions into a logged false.
 * _StopRequested is shared with Stop and is polled between records and between documents.
 */
using System;
using System.Collections.Generic;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Converters.Restrictions;
using static Dravodor.JalmeZo.ApplicationServer.Converters.Properties;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentPublication;
using PropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.AccessControl.Schema.PropertyTags;
using CategoryPropertyTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using ConvertersOID = Dravodor.JalmeZo.ApplicationServer.Converters.OID;
using T_Folder = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder;
using T_DocumentType = Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DocumentType;
using T_Settings = Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders.MovingDocumentsToSubfolders.CategorySourceFolderSettings;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.MovingDocumentsToSubfolders
{
    /// <summary>
    /// Задача перемещения документов в подпапки.
    /// </summary>
    public class MovingDocumentsToSubfoldersTask
    {
        /// <summary>
        /// Формат дерева подпапок: сначала папка типа документа, затем папка месяца.
        /// </summary>
        private const int _DocumentTypeFolderFirstFormat = 1;

        /// <summary>
        /// Формат дерева подпапок: сначала папка месяца, затем папка типа документа.
        /// </summary>
        private const int _MonthFolderFirstFormat = 2;

        /// <summary>
        /// Операция сравнения "равно" в ограничении по свойству.
        /// </summary>
        private const int _RelationEqual = 4;

        /// <summary>
        /// Объединение ограничений по "И".
        /// </summary>
        private const int _RestrictionAnd = 4;

        /// <summary>
        /// Текущий сеанс.
        /// </summary>
        private ISession _Session;

        /// <summary>
        /// Была запрошена деактивация данной задачи.
        /// </summary>
        private volatile bool _StopRequested;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="session">Сервер приложений.</param>
        public MovingDocumentsToSubfoldersTask(ISession session)
        {
            // A null session is rejected here, so every later call can use _Session without
            // checking it.
            _Session = session ?? throw new ArgumentNullException(nameof(session));
        }

        /// <summary>
        /// Послать сигнал о запросе остановки работы задачи.
        /// </summary>
        public void Stop()
        {
            // This only sets the flag; it does not interrupt a move already in progress. Execute
            // polls the flag before each settings record and before each document, so a running
            // pass ends at the next check. The field is volatile so that a write from another
            // thread is seen by that loop.
            _StopRequested = true;
        }

        /// <summary>
        /// Выполнение задачи.
        /// </summary>
        internal void Execute()
        {
            // включить в лог файл запись: стартовала задача перемещения документов в подпапки. Причем, именно на этом проходе (итерации), а не в тот момент, когда объект был создан.
            TraceSources.Main.Instance.TraceInformation(string.Format(Resources.StartingMovingDocumentsToSubfolders));
            // считаем количество перемещенных документов за текущую итерацию данной задачи
            int numberOfMovedDocuments = 0;
            // Settings records are children of the dictionary object under the same documents
            // attribute tag that folders use for their documents. When there are none, the finish
            // message is logged with a count of 0 and the pass ends.
            DS.OID[] moveDocumentsToSubfoldersSettingsOIDs = _Session.ObjectDataManager.GetChildren(MovingDocumentsToSubfolders.Objects.MoveDocumentsToSubfoldersDictionaryOID, T_Folder.Attributes.Documents.Tag);
            if (moveDocumentsToSubfoldersSettingsOIDs == null || moveDocumentsToSubfoldersSettingsOIDs.Length == 0)
            {
                TraceSources.Main.Instance.TraceInformation(string.Format(Resources.FinishMovingDocumentsToSubfolders, numberOfMovedDocuments));
                return;
            }

            // The loop below reads these five properties by position, index 0 to 4, in this exact
            // order. Reordering or adding tags here without changing those indices, and the Length
            // != 5 check, would make every record fail validation or read the wrong values.
            DS.ObjectProperty[][] moveDocumentsToSubfoldersSettingsPropertyValues = _Session.ObjectDataManager.GetProperties(
                moveDocumentsToSubfoldersSettingsOIDs,
                new DS.TPropertyTag[] {
                    T_Settings.Attributes.SourceFolder.Tag,
                    T_Settings.Attributes.CopyLink.Tag,
                    T_Settings.Attributes.PublishToFolder.Tag,
                    T_Settings.Attributes.Format.Tag,
                    T_Settings.Attributes.CreateFolderWithMonth.Tag,
                });
            // A null result or a length mismatch would pair property rows with the wrong record
            // OIDs, so the whole pass is abandoned instead of guessing.
            if ((moveDocumentsToSubfoldersSettingsPropertyValues == null) || (moveDocumentsToSubfoldersSettingsPropertyValues.Length != moveDocumentsToSubfoldersSettingsOIDs.Length))
            {
                TraceSources.Main.Instance.TraceInformation(string.Format(Resources.FinishMovingDocumentsToSubfolders, numberOfMovedDocuments));
                return;
            }

            for (int i = 0; i < moveDocumentsToSubfoldersSettingsOIDs.Length; i++)
            {
                // This stop check runs once per settings record, before any of that record's
                // documents are touched.
                if (_StopRequested)
                {
                    TraceSources.Main.Instance.TraceInformation(string.Format(Resources.FinishMovingDocumentsToSubfolders, numberOfMovedDocuments));
                    return;
                }
                // A record whose property row is missing or does not have exactly five entries is
                // logged and skipped, and the remaining records are still processed.
                if (moveDocumentsToSubfoldersSettingsPropertyValues[i] == null || (moveDocumentsToSubfoldersSettingsPropertyValues[i].Length != 5))
                {
                    TraceSources.Main.Instance.TraceInformation(string.Format(Resources.NotReceivedPropertiesErrorText, moveDocumentsToSubfoldersSettingsOIDs[i].ToStringRepresentation()));
                    continue;
                }
                // Each slot's tag is compared before its value is read. The source folder is
                // mandatory, so a tag mismatch in slot 0 skips the record.
                if (!moveDocumentsToSubfoldersSettingsPropertyValues[i][0].PropertyTag.IsEquals(T_Settings.Attributes.SourceFolder.Tag))
                {
                    TraceSources.Main.Instance.TraceInformation(string.Format(Resources.SourceFolderNotSpecifiedErrorText, moveDocumentsToSubfoldersSettingsOIDs[i].ToStringRepresentation()));
                    continue;
                }
                DS.OID sourceFolderOID = moveDocumentsToSubfoldersSettingsPropertyValues[i][0].Value.GetoidVal();
                bool isCopyLink = false, isPublishToFolder = false;
                // CopyLink and PublishToFolder each stay false when their slot carries another
                // tag. A record therefore needs exactly one of the two flags to be readable and
                // true.
                if (moveDocumentsToSubfoldersSettingsPropertyValues[i][1].PropertyTag.IsEquals(T_Settings.Attributes.CopyLink.Tag))
                {
                    isCopyLink = moveDocumentsToSubfoldersSettingsPropertyValues[i][1].Value.GetbVal();
                }
                if (moveDocumentsToSubfoldersSettingsPropertyValues[i][2].PropertyTag.IsEquals(T_Settings.Attributes.PublishToFolder.Tag))
                {
                    isPublishToFolder = moveDocumentsToSubfoldersSettingsPropertyValues[i][2].Value.GetbVal();
                }
                // Both modes off is rejected here. The equality test below can then only match
                // when both modes are on.
                if (!isCopyLink && !isPublishToFolder)
                {
                    TraceSources.Main.Instance.TraceInformation(string.Format(Resources.DocumentTransferModeNotSetErrorText, moveDocumentsToSubfoldersSettingsOIDs[i].ToStringRepresentation()));
                    continue;
                }
                if (isCopyLink == isPublishToFolder)
                {
                    TraceSources.Main.Instance.TraceInformation(string.Format(Resources.TwoTransferModesCannotBeEnabledErrorText, moveDocumentsToSubfoldersSettingsOIDs[i].ToStringRepresentation()));
                    continue;
                }
                if (!moveDocumentsToSubfoldersSettingsPropertyValues[i][3].PropertyTag.IsEquals(T_Settings.Attributes.Format.Tag))
                {
                    TraceSources.Main.Instance.TraceInformation(string.Format(Resources.SubfolderTreeFormatNotSetErrorText, moveDocumentsToSubfoldersSettingsOIDs[i].ToStringRepresentation()));
                    continue;
                }
                // The format value is not checked here. An unsupported value only surfaces in the
                // switch's default branch, once for each document.
                int format = moveDocumentsToSubfoldersSettingsPropertyValues[i][3].Value.GetlVal();
                bool isCreateFolderWithMonth = false;
                // A missing month flag means no month level is created in either format.
                if (moveDocumentsToSubfoldersSettingsPropertyValues[i][4].PropertyTag.IsEquals(T_Settings.Attributes.CreateFolderWithMonth.Tag))
                {
                    isCreateFolderWithMonth = moveDocumentsToSubfoldersSettingsPropertyValues[i][4].Value.GetbVal();
                }
                // This single sort key on the creation time is passed to GetChildren below, so
                // documents are processed in creation-time order.
                DS.SortOrderSet sortOrderCreationTime = new DS.SortOrderSet();
                sortOrderCreationTime.SortOrders = new DS.SortOrder[1];
                sortOrderCreationTime.SortOrders[0].Order = 0;
                sortOrderCreationTime.SortOrders[0].SortProperty.SetPropertyTag(PropertyTags.ObjectCreationTime);

                // The empty TableRestriction applies no filter, so every document directly in the
                // source folder is returned.
                DS.OID[] foundDocumentsOIDs = _Session.ObjectDataManager.GetChildren(new DS.OID[] { sourceFolderOID }, new DS.TPropertyTag[] { T_Folder.Attributes.Documents.Tag }, new DS.TableRestriction(), sortOrderCreationTime);
                // An empty source folder, or a failed property read on the next check, skips the
                // record without writing any log entry.
                if (foundDocumentsOIDs == null || foundDocumentsOIDs.Length == 0)
                {
                    continue;
                }
                // These three properties are read by index 0 to 2 below: creation time, category
                // and current parent.
                DS.ObjectProperty[][] documentsPropertyValues = _Session.ObjectDataManager.GetProperties(foundDocumentsOIDs, new DS.TPropertyTag[] { PropertyTags.ObjectCreationTime, PropertyTags.ObjectCategoryOID, AccessControlPropertyTags.ParentObjectOID });
                if (documentsPropertyValues == null || documentsPropertyValues.Length != foundDocumentsOIDs.Length)
                {
                    continue;
                }
                // to avoid multiple coverage of the yearFolder
                Dictionary<int /*Year*/, DS.OID /*yearFolder*/> _yearsFoldersUsed = new Dictionary<int, DS.OID>();
                // The year-folder cache declared above is local to one settings record and maps a
                // year to its folder under that source folder. Each year folder is therefore
                // looked up or created once per record instead of once per document.
                for (int j = 0; j < foundDocumentsOIDs.Length; j++)
                {
                    if (_StopRequested)
                    {
                        // write to log the record: - the task of moving documents to subfolders is completed. Moreover, just at this point (iteration), not at the moment when the object was created.
                        TraceSources.Main.Instance.TraceInformation(string.Format(Resources.FinishMovingDocumentsToSubfolders, numberOfMovedDocuments));
                        return;
                    }
                    // A document with a missing or short property row, or with an unexpected tag
                    // in any slot, is logged and skipped while the rest continue.
                    if (documentsPropertyValues[j] == null || (documentsPropertyValues[j].Length != 3))
                    {
                        TraceSources.Main.Instance.TraceInformation(string.Format(Resources.NotReceivedPropertiesErrorText, foundDocumentsOIDs[j].ToStringRepresentation()));
                        continue;
                    }
                    if (!documentsPropertyValues[j][0].PropertyTag.IsEquals(PropertyTags.ObjectCreationTime))
                    {
                        TraceSources.Main.Instance.TraceInformation(string.Format(Resources.DoesNotContainCreationTimeErrorText, foundDocumentsOIDs[j].ToStringRepresentation()));
                        continue;
                    }
                    if (!documentsPropertyValues[j][1].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                    {
                        TraceSources.Main.Instance.TraceInformation(string.Format(Resources.DocumentCategoryNotReceivedErrorText, foundDocumentsOIDs[j].ToStringRepresentation()));
                        continue;
                    }
                    if (!documentsPropertyValues[j][2].PropertyTag.IsEquals(AccessControlPropertyTags.ParentObjectOID))
                    {
                        TraceSources.Main.Instance.TraceInformation(string.Format(Resources.DocumentParentNotReceivedErrorText, foundDocumentsOIDs[j].ToStringRepresentation()));
                        continue;
                    }
                    // The stored value is a Windows file time, and DateTime.FromFileTime converts
                    // it to local time. The year and month folders therefore follow the server's
                    // time zone: a document created just before midnight UTC on 31 December can
                    // land in the next year's folder on a server east of UTC.
                    DateTime creationTime = DateTime.FromFileTime(documentsPropertyValues[j][0].Value.GettVal());
                    DS.OID documentCategoryOID = documentsPropertyValues[j][1].Value.GetoidVal();
                    DS.OID documentParentOID = documentsPropertyValues[j][2].Value.GetoidVal();
                    
                    // The category properties are fetched again for every document; there is no
                    // per-category cache.
                    DS.ObjectProperty[] documentCategoryPropertyValue = _Session.ObjectDataManager.GetProperties(documentCategoryOID, new DS.TPropertyTag[] { T_DocumentType.Attributes.FolderType.Tag, PropertyTags.DisplayName });
                    if (documentCategoryPropertyValue == null || documentCategoryPropertyValue.Length != 2)
                    {
                        TraceSources.Main.Instance.TraceInformation(string.Format(Resources.DocumentCategoryPropertiesNotRetrievedErrorText, documentCategoryOID.ToStringRepresentation()));
                        continue;
                    }
                    // Unspecified is the marker that the category has no FolderType. It makes
                    // _CreateFolderDocumentType fall back to a unique-name lookup and makes
                    // _CreateFolderMonth use the plain folder category.
                    DS.OID documentCategoryFolderType = ConvertersOID.Unspecified;
                    if (documentCategoryPropertyValue[0].PropertyTag.IsEquals(T_DocumentType.Attributes.FolderType.Tag))
                    {
                        documentCategoryFolderType = documentCategoryPropertyValue[0].Value.GetoidVal();
                    }
                    string documentCategoryDisplayName;
                    // When the DisplayName slot carries another tag, a separate call fetches the
                    // name instead.
                    if (documentCategoryPropertyValue[1].PropertyTag.IsEquals(PropertyTags.DisplayName))
                    {
                        documentCategoryDisplayName = documentCategoryPropertyValue[1].Value.GetstrVal();
                    }
                    else
                    {
                        documentCategoryDisplayName = _Session.ObjectDataManager.GetObjectDisplayName(documentCategoryOID);
                    }

                    DS.OID resultOID;
                    // For the first document of a year, the year folder is found or created
                    // directly under the source folder, with both its unique name and its display
                    // name set to the four-digit year. For example, a document created on 5 March
                    // 2023 uses "2023". Later documents of 2023 in the same record reuse the
                    // cached OID.
                    if (!_yearsFoldersUsed.TryGetValue((creationTime.Year), out resultOID))
                    {
                        // create folder year
                        try
                        {
                            resultOID = _FindOrCreateFolder(sourceFolderOID, creationTime.ToString("yyyy"), T_Folder.Category.OID, creationTime.ToString("yyyy"));
                            _yearsFoldersUsed[creationTime.Year] = resultOID;
                        }
                        catch (Exception e)
                        {
                            // On a failure, such as two folders sharing the year's unique name,
                            // nothing is cached. The next document of that year therefore retries
                            // the lookup, and the error is logged again.
                            TraceSources.Main.Instance.TraceInformation(e.Message);
                            continue;
                        }
                    }
                    // Every path starts at the year folder. destinationFolderOID is always
                    // replaced by a real folder before it is used, because each branch that fails
                    // to assign it leaves the document with continue.
                    DS.OID destinationFolderOID = ConvertersOID.Unspecified, docTypeFolderOID, parentFolderOID = resultOID;
                    switch (format)
                    {
                        // Format 1 builds the path year / type / month. For example, a document
                        // created in May 2023 with the month flag on goes to source/2023/<type
                        // folder>/05.
                        case _DocumentTypeFolderFirstFormat:
                            {   // first, must be created or find a folder for the type of document
                                if (!_CreateFolderDocumentType(parentFolderOID, documentCategoryOID, documentCategoryFolderType, documentCategoryDisplayName, out docTypeFolderOID))
                                {
                                    continue;
                                }
                                destinationFolderOID = docTypeFolderOID;
                                // if enabled, must be created or find a folder for the month
                                if (isCreateFolderWithMonth)
                                {
                                    DS.OID monthFolderOID;
                                    // Here the month folder takes the document category's
                                    // FolderType as its category, when one is set. The month
                                    // folder in format 2 always uses the plain folder category.
                                    if (!_CreateFolderMonth(destinationFolderOID, documentCategoryFolderType, creationTime, out monthFolderOID))
                                    {
                                        continue;
                                    }
                                    destinationFolderOID = monthFolderOID;
                                }
                                break;
                            }
                        // Format 2 builds the path year / month / type. Without the month flag, it
                        // places the document in year / type, the same place format 1 gives
                        // without the flag.
                        case _MonthFolderFirstFormat:
                            {
                                DS.OID parentForDocumentFolderOID;
                                if (isCreateFolderWithMonth)
                                {
                                    DS.OID monthFolderOID;
                                    if (!_CreateFolderMonth(parentFolderOID, ConvertersOID.Unspecified, creationTime, out monthFolderOID))
                                    {
                                        continue;
                                    }
                                    parentForDocumentFolderOID = monthFolderOID;
                                }
                                else
                                {
                                    parentForDocumentFolderOID = resultOID;
                                }
                                if (!_CreateFolderDocumentType(parentForDocumentFolderOID, documentCategoryOID, documentCategoryFolderType, documentCategoryDisplayName, out docTypeFolderOID))
                                {
                                    continue;
                                }
                                destinationFolderOID = docTypeFolderOID;
                                break;
                            }
                        default:
                            {
                                
                                // Because the format is checked per document, an unsupported value
                                // logs this message once for every document in the source folder,
                                // and none of them are moved.
                                TraceSources.Main.Instance.TraceInformation(string.Format(Resources.UnknownFolderTreeFormatErrorText, format));
                                continue;
                            }
                    }
                    
                    // In publish mode, a document whose parent is already the destination is left
                    // alone, so repeated passes do not move or re-own it. Copy-link mode has no
                    // such check.
                    if (isPublishToFolder && DS.OIDExtensions.IsEquals(documentParentOID, destinationFolderOID))
                    {
                        // if isPublishToFolder enabled and documentParentOID is equal to destinationFolderOID no need to transfer document to destination folder
                        continue;
                    }

                    // The document is added to the destination before it is removed from the
                    // source, so it is never without a parent in between. These calls sit outside
                    // any try block, so an exception here leaves Execute without writing the
                    // finish log.
                    _Session.ObjectDataManager.AddChild(destinationFolderOID, T_Folder.Attributes.Documents.Tag, foundDocumentsOIDs[j]);
                    _Session.ObjectDataManager.RemoveChild(sourceFolderOID, T_Folder.Attributes.Documents.Tag, foundDocumentsOIDs[j]);
                    // The counter counts every document linked into a destination in either mode,
                    // not only published ones.
                    numberOfMovedDocuments++;

                    if (isPublishToFolder)
                    {
                        // change owner to destination folder to create links for this documents
                        Publisher publisher = new Publisher(_Session);
                        // The destination folder's current owner becomes the document's new owner.
                        // The ownership change runs after the move, so it applies to a document
                        // that already sits in the destination.
                        DS.OID newOwnerOID = _Session.ObjectDataManager.AccessControlManager.GetOwner(destinationFolderOID);
                        publisher.RecursiveChangeOwner(foundDocumentsOIDs[j], newOwnerOID, destinationFolderOID, null);
                    }
                }
            }

            // This is the same finish message that every early return writes, carrying the count
            // reached so far.
            TraceSources.Main.Instance.TraceInformation(string.Format(Resources.FinishMovingDocumentsToSubfolders, numberOfMovedDocuments));
        }

        /// <summary>
        /// Creates a folder document type.
        /// </summary>
        /// <param name="parentFolderOID">Specifies the identifier of the folder node in which the folder should be created.</param>
        /// <param name="categoryDocumentOID">Specifies the identifier of the document category.</param>
        /// <param name="folderTypeOID">Related to the previous one. For the category of documents that has the "Folder category" attribute specified, the value specified.
        /// Otherwise, it is required to specify an unspecified OID</param>
        /// <param name="folderName">The name of the folder to be created.</param>
        /// <param name="docTypeFolderOID">Returns the identifier of the created folder document type.</param>
        private bool _CreateFolderDocumentType(DS.OID parentFolderOID, DS.OID categoryDocumentOID, DS.OID folderTypeOID, string folderName, out DS.OID docTypeFolderOID)
        {
            // The out value is reset first, so every false return leaves it Unspecified.
            docTypeFolderOID = ConvertersOID.Unspecified;
            // Without a FolderType, the type folder is keyed by the category OID's string form as
            // its unique name, and it shows the category's display name. Each document category
            // therefore gets its own folder under each parent.
            if (DS.OIDExtensions.IsEmptyOrUnspecified(folderTypeOID))
            {
                try
                {
                    // Exceptions from the unique-name lookup, including the duplicate-name case,
                    // become a logged false here. The other branch has no catch, so its server
                    // exceptions reach Execute.
                    docTypeFolderOID = _FindOrCreateFolder(parentFolderOID, categoryDocumentOID.ToStringRepresentation(), T_Folder.Category.OID, folderName);
                }
                catch (Exception e)
                {
                    TraceSources.Main.Instance.TraceInformation(e.Message);
                    return false;
                }
            }
            else
            {
                // With a FolderType, subfolders are matched by category rather than by name. All
                // document categories that share a FolderType therefore share one folder, and its
                // display name comes from the first document that created it.
                PropertyRestrictionHelper categoryFolderResHelper = new PropertyRestrictionHelper(PropertyTags.ObjectCategoryOID, folderTypeOID, _RelationEqual);
                TableRestrictionHelper tableResHelper = new TableRestrictionHelper(_RestrictionAnd, new IRestrictionHelper[] { categoryFolderResHelper });

                DS.OID[] subfolders = _Session.ObjectDataManager.GetChildren(new DS.OID[] { parentFolderOID }, new DS.TPropertyTag[] { T_Folder.Attributes.Folders.Tag }, tableResHelper);

                // When no match is found, a folder is created with the FolderType category and the
                // display name but no unique name. A later call still finds it through the
                // category match.
                if (subfolders == null || subfolders.Length == 0)
                {
                    List<DS.ObjectProperty> objectProperty = new List<DS.ObjectProperty>();
                    objectProperty.Add(ObjectPropertyBuilder.Create(folderTypeOID, PropertyTags.ObjectCategoryOID));
                    objectProperty.Add(ObjectPropertyBuilder.Create(folderName, PropertyTags.DisplayName));
                    docTypeFolderOID = _Session.ObjectDataManager.CreateObject(parentFolderOID, T_Folder.Attributes.Folders.Tag, objectProperty.ToArray());
                }
                else if (subfolders.Length == 1)
                {
                    docTypeFolderOID = subfolders[0];
                }
                else
                {
                    // Two or more folders of the same category under one parent are ambiguous, so
                    // the document is skipped rather than moved into an arbitrary one.
                    TraceSources.Main.Instance.TraceInformation(string.Format(Resources.FoundMoreThanOneFolderWithCategoryErrorText, parentFolderOID, folderTypeOID));
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Checks if there is a month subfolder with the passed creation time in the entered folder, if not, creates it.
        /// </summary>
        /// <param name="parentFolderOID">Specifies the parent OID of the folder in which the existence of the month folder should be checked.</param>
        /// <param name="folderTypeOID">OID of the object indicating what type of folder should be created.</param>
        /// <param name="creationTime">Indicates the time at which the object was created.</param>
        /// <param name="monthFolderOID">Returns the OID of the month folder.</param>
        private bool _CreateFolderMonth(DS.OID parentFolderOID, DS.OID folderTypeOID, DateTime creationTime, out DS.OID monthFolderOID)
        {
            // The out value is reset first, so a false return leaves it Unspecified.
            monthFolderOID = ConvertersOID.Unspecified;
            try
            {
                // A missing folder type falls back to the plain folder category. Format 2 always
                // passes Unspecified, so its month folders always take this path.
                if (DS.OIDExtensions.IsEmptyOrUnspecified(folderTypeOID))
                {
                    folderTypeOID = T_Folder.Category.OID;
                }
                // The unique name and the display name are both the two-digit month, for example
                // "05" for May. The leading zero keeps the month folders sorted in calendar order
                // by name.
                monthFolderOID = _FindOrCreateFolder(parentFolderOID, creationTime.ToString("MM"), folderTypeOID, creationTime.ToString("MM"));
            }
            catch (Exception e)
            {
                TraceSources.Main.Instance.TraceInformation(e.Message);
                // Any failure, including duplicate month folders, is logged. The caller then skips
                // only the current document.
                return false;
            }            
            return true;
        }

        /// <summary>
        /// Search for an existing child of <paramref name="parentFolderID"/> with unique name <paramref name="folderUniqueName"/> to find it or create it.
        /// </summary>
        private DS.OID _FindOrCreateFolder(DS.OID parentFolderID, string folderUniqueName, DS.OID folderCategoryIDForCreate, string folderDisplayNameForCreate)
        {
            // The lookup searches only the parent's Folders children, so documents with the same
            // unique name are never matched.
            DS.OID folderID;
            // check that there is no folder with the required unique name in the parent folder

            // specify the condition for the search for an existing folder
            PropertyRestrictionHelper resHelper = new PropertyRestrictionHelper(
                        CategoryPropertyTags.UniqueName, folderUniqueName, _RelationEqual);
            // The unique-name equality test is wrapped in an AND restriction because GetChildren
            // takes a table restriction; with a single condition, the AND has no further effect.
            TableRestrictionHelper tableResHelper = new TableRestrictionHelper(_RestrictionAnd, new IRestrictionHelper[] { resHelper });

            DS.OID[] subfolders = _Session.ObjectDataManager.GetChildren(new DS.OID[] { parentFolderID }, new DS.TPropertyTag[] { T_Folder.Attributes.Folders.Tag }, tableResHelper);

            // A new folder gets its category, display name and unique name. Setting the unique
            // name is what lets the next call with the same name find this folder instead of
            // creating another one.
            if (subfolders == null || subfolders.Length == 0)
            {
                // got nothing so create new

                List<DS.ObjectProperty> objectProperty = new List<DS.ObjectProperty>
                {
                    ObjectPropertyBuilder.Create(folderCategoryIDForCreate, PropertyTags.ObjectCategoryOID),
                    ObjectPropertyBuilder.Create(folderDisplayNameForCreate, PropertyTags.DisplayName),
                    ObjectPropertyBuilder.Create(folderUniqueName, CategoryPropertyTags.UniqueName)
                };

                folderID = _Session.ObjectDataManager.CreateObject(parentFolderID, T_Folder.Attributes.Folders.Tag, objectProperty.ToArray());
            }
            else
            {
                // More than one match throws rather than picking one of them. Every caller in
                // Execute and in both helpers catches the exception, logs it and skips the current
                // document.
                if (subfolders.Length > 1)
                {
                    throw new Exception(String.Format(Resources.FoundMoreThanOneFolderWithUniqueNameErrorText,
                                            parentFolderID.ToStringRepresentation(), folderUniqueName));
                }
                // got proper folder
                folderID = subfolders[0];
            }
            // This is either the existing folder's OID or the newly created one; it is never
            // Unspecified on a normal return.
            return folderID;
        }

    }
}
