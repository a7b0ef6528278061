/*
 * Builds folder and document listings for the acting user from the object store. LoadRoot reads
 * the user's two entry-point folder OIDs and passes each to LoadFolder. LoadFolder fills a Folder
 * with its name, display counters, dictionary flag, direct subfolders and a page of documents.
 * Subfolders are loaded one level deep with child counts, not recursively, and documents come back
 * newest first by creation time, cut to an offset and count. One session and one
 * DisplayCountersLoader, both set in the constructor, serve every call.
 */
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.Messaging.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using JalmeZo.WebApi.Interfaces.Folders;
using DS;
using OID = DS.OID;
using SortOrderSet = DS.SortOrderSet;
using String = System.String;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using System;
using System.Collections.Generic;
using System.Linq;
using AccessControlPropertyTags = Dravodor.JalmeZo.ApplicationServer.AccessControl.Schema.PropertyTags;
using EdmsPropertyTags = Dravodor.JalmeZo.ExternalModules.EDMS.Schema.PropertyTags;


namespace JalmeZo.WebApi.Data.Folders
{
    public class FolderLoader
    {
        private ISession _Session;
        /// <summary>
        /// Created once from the same session and reused for the counters of every folder and
        /// subfolder this instance loads.
        /// </summary>
        private DisplayCountersLoader _DisplayCountersLoader;

        public FolderLoader(ISession session)
        {
            _Session = session;
            _DisplayCountersLoader = new DisplayCountersLoader(_Session);
        }

        /// <summary>
        /// Fills DocumentsRoot from UserEntryPoint and MailRoot from UserPrivateEntryPoint, loading
        /// every document of each root by passing int.MaxValue as the count. A root whose property
        /// is not set on the user stays unassigned; a null result throws ObjectNotExists naming the
        /// user OID.
        /// </summary>
        public RootFolders LoadRoot()
        {
            RootFolders rootFolders = new RootFolders();
            OID currentOID = _Session.AccessControlManager.RoleManager.ActAsUserOID;
            ObjectProperty[] objectProperties = _Session.ObjectDataManager.GetProperties(currentOID,
                                            AccessControlPropertyTags.UserEntryPoint,
                                            AccessControlPropertyTags.UserPrivateEntryPoint);
            if (objectProperties == null)
            {
                throw new ObjectNotExists(string.Format("UserID={0}", currentOID.ToStringRepresentation()));
            }

            // Results follow the requested tag order, so index 0 is checked against UserEntryPoint
            // and index 1 against UserPrivateEntryPoint.
            if (objectProperties[0].PropertyTag.IsEquals(AccessControlPropertyTags.UserEntryPoint)) //Документы
            {
                OID documentsRootFolderOID = objectProperties[0].Value.GetoidVal();
                rootFolders.DocumentsRoot = LoadFolder(documentsRootFolderOID, int.MaxValue);
            }

            if (objectProperties[1].PropertyTag.IsEquals(AccessControlPropertyTags.UserPrivateEntryPoint)) //Почта
            {
                OID mailRootFolderOID = objectProperties[1].Value.GetoidVal();
                rootFolders.MailRoot = LoadFolder(mailRootFolderOID, int.MaxValue);

            }
            return rootFolders;
        }

        /// <summary>
        /// documentsCount caps how many documents are loaded, always from offset 0; SubFolders
        /// holds only the folder's direct children.
        /// </summary>
        public Folder LoadFolder(OID folderID, int documentsCount)
        {
            Folder folder = new Folder();
            folder.OID = folderID.ToStringRepresentation();
            folder.DisplayName = _Session.ObjectDataManager.GetObjectDisplayName(folderID);
            folder.TypeCounter = _DisplayCountersLoader.GetTypeCounter(folderID);
            // GetCount takes the counter type read on the line before, so these two steps must
            // stay in this order.
            folder.DisplayCounter = _DisplayCountersLoader.GetCount(folderID, folder.TypeCounter);
            OID currentFolderCategoryID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(folderID);
            // IsDictionary is true when the folder's category is the Dictionary category or
            // inherits from it.
            folder.IsDictionary = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(currentFolderCategoryID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Category.OID);
            folder.SubFolders = LoadSubFolders(folderID);
            folder.Documents = LoadDocumentsFromFolder(folderID, 0, documentsCount);

            return folder;
        }

        /// <summary>
        /// Lists the documents linked through the folder's Documents attribute, newest first, and
        /// returns the slice starting at offset with at most count items. Each Document gets its
        /// OID, folder OID, display string, category and TypeDocument, date and read flag. If the
        /// property read returns null or nothing, the result is an empty array.
        /// </summary>
        public Document[] LoadDocumentsFromFolder(OID folderID, int offset, int count)
        {
            // The server sorts ascending by CreationTime; the Reverse below turns that into newest
            // first.
            SortOrderSet sortOrderSet = new SortOrderSet();
            sortOrderSet.SortOrders = new SortOrder[1];
            sortOrderSet.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
            sortOrderSet.SortOrders[0].SortProperty.SetPropertyTag(EdmsPropertyTags.Object.CreationTime);

            OID[] childrenOIDFolder = _Session.ObjectDataManager.GetChildren(new[] { folderID },
                                                new[] { Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag }, default(TableRestriction), sortOrderSet, true);

            // Paging runs here, after the full child list is fetched. With children c1..c10 in
            // ascending order, offset 2 and count 3 give c8, c7, c6. An offset past the end gives
            // an empty page.
            childrenOIDFolder = childrenOIDFolder.Reverse().Skip(offset).Take(count).ToArray();

            List<Document> documentsFromFolder = new List<Document>();
            // Properties are read only for the page, one row per OID in the same order, with the
            // four tags at the fixed positions 0 to 3 used below.
            ObjectProperty[][] objectsProperty = _Session.ObjectDataManager.GetProperties(childrenOIDFolder,
                                                PropertyTags.ObjectCategoryOID,
                                                Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegDate.Tag,
                                                EdmsPropertyTags.Object.CreationTime,
                                                PropertyTags.ObjectReaded);



            // Display strings are indexed in step with childrenOIDFolder, so displayName[i]
            // belongs to childrenOIDFolder[i].
            String[] displayName = _Session.ObjectDataManager.GetObjectDisplayStrings(childrenOIDFolder);
            if (objectsProperty == null || objectsProperty.Length < 1)
            {
                return new Document[0];
            }
            for (int i = 0; i < childrenOIDFolder.Length; i++)
            {
                Document document = new Document();
                ObjectProperty[] currentObjectProperty = objectsProperty[i];

                document.OID = childrenOIDFolder[i].ToStringRepresentation();
                document.FolderID = folderID.ToStringRepresentation();
                document.DisplayName = displayName[i];

                if (currentObjectProperty[0].PropertyTag.IsEquals(PropertyTags.ObjectCategoryOID))
                {
                    OID currentDocumentCategoryOID = currentObjectProperty[0].Value.GetoidVal();
                    document.CategoryID = currentDocumentCategoryOID.ToStringRepresentation();
                    // CategoryID and TypeDocument stay unset when the category property is not
                    // returned for this document.
                    document.TypeDocument = _CheckTypesDocuments(currentDocumentCategoryOID);
                }

                // The registration date is preferred and the creation time is the fallback;
                // DateTime.MinValue marks a document with neither.
                if (currentObjectProperty[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ExternalModules.BusinessLogic.Registration.Schema.Document.Attributes.RegDate.Tag))
                {
                    // FromFileTime reads the value as a Windows file time, in 100-ns ticks since
                    // 1601 UTC, and returns local time; unchecked keeps the cast to long from
                    // throwing on overflow in a checked context.
                    document.Date = DateTime.FromFileTime(unchecked((long)currentObjectProperty[1].Value.GettVal())).ToLocalTime();
                }
                else if (currentObjectProperty[2].PropertyTag.IsEquals(EdmsPropertyTags.Object.CreationTime))
                {
                    document.Date = DateTime.FromFileTime(unchecked((long)currentObjectProperty[2].Value.GettVal())).ToLocalTime();
                }
                else
                {
                    document.Date = DateTime.MinValue;
                }

                if (currentObjectProperty[3].PropertyTag.Equals(PropertyTags.ObjectReaded))
                {
                    // IsRead keeps its default when the read-flag property is not returned.
                    document.IsRead = currentObjectProperty[3].Value.GetbVal();
                }


                
                documentsFromFolder.Add(document);
            }

            return documentsFromFolder.ToArray();

        }

        /// <summary>
        /// Returns the direct subfolders of foldersID sorted by display name, each with counters,
        /// dictionary flag and the counts of its own documents and subfolders. Every subfolder
        /// costs several more server calls, but none of them goes into deeper levels.
        /// </summary>
        public SubFolder[] LoadSubFolders(OID foldersID)
        {


            SortOrderSet sortOrderSet = new SortOrderSet();
            sortOrderSet.SortOrders = new SortOrder[1];
            sortOrderSet.SortOrders[0].Order = DS.TABLE_SORT_ASCEND.ConstVal;
            sortOrderSet.SortOrders[0].SortProperty.SetPropertyTag(PropertyTags.DisplayName);

            // Subfolders are the children under PR_FOLDER_CONTENTS, the same link counted below
            // for CountFolders.
            OID[] childrenSubFolderOID = _Session.ObjectDataManager.GetChildren(new[] { foldersID },
                                                new[] { MessagesFolder.PR_FOLDER_CONTENTS }, default(TableRestriction), sortOrderSet, true);

            List<SubFolder> subFolders = new List<SubFolder>();

            String[] displayName = _Session.ObjectDataManager.GetObjectDisplayNames(childrenSubFolderOID);

            for (int i = 0; i < childrenSubFolderOID.Length; i++)
            {
                SubFolder subFolder = new SubFolder();
                subFolder.OID = childrenSubFolderOID[i].ToStringRepresentation();
                subFolder.DisplayName = displayName[i];
                subFolder.TypeCounter = _DisplayCountersLoader.GetTypeCounter(childrenSubFolderOID[i]);
                subFolder.DisplayCounter = _DisplayCountersLoader.GetCount(childrenSubFolderOID[i], subFolder.TypeCounter);
                OID currentSubFolderCategoryID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(childrenSubFolderOID[i]);
                subFolder.IsDictionary = _Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(currentSubFolderCategoryID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Dictionary.Category.OID);
                // Both counts use no restriction, so they cover every document child and every
                // subfolder child of that subfolder.
                subFolder.CountDocuments = _Session.ObjectDataManager.GetChildrenCount(childrenSubFolderOID[i],
                                                    Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Folder.Attributes.Documents.Tag, default(TableRestriction));
                subFolder.CountFolders = _Session.ObjectDataManager.GetChildrenCount(childrenSubFolderOID[i],
                                                    MessagesFolder.PR_FOLDER_CONTENTS, default(TableRestriction));
                subFolders.Add(subFolder);
            }

            return subFolders.ToArray();
        }

        /// <summary>
        /// Order matters: the first matching base category wins, so a category inheriting from
        /// several is typed by the earliest check. Route points and tasks both map to Task;
        /// anything unmatched is None.
        /// </summary>
        private TypeDocument _CheckTypesDocuments(OID categoryID)
        {

            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.Routes.BasicPoint.Category.OID))
            {
                return TypeDocument.Task;
            }

            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, Dravodor.JalmeZo.ExternalModules.EDMS.Schema.CA_Task.CategoryId))
            {
                return TypeDocument.Task;
            }
            // DictionaryDocument is tested before Document, so a dictionary record category that
            // also inherits from Document is typed DictionaryRecord.
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.DictionaryDocument.Category.OID))
            {
                return TypeDocument.DictionaryRecord; 
            }
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema.Document.Category.OID))
            {
                return TypeDocument.Document;
            }
            // Inbound, digitally signed, encrypted and outbound message categories all give
            // Message.
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, InboundMessage.CategoryOID))
            {
                return TypeDocument.Message;
            }
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, InboundMessageDigitallySigned.Category.OID))
            {
                return TypeDocument.Message;
            }
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, InboundMessageEncrypted.Category.OID))
            {
                return TypeDocument.Message;
            }
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, OutboundMessage.CategoryOID))
            {
                return TypeDocument.Message;
            }

            // Read, unread, delivery and non-delivery report categories all give ReportMessage.
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, ReadReport.Category.OID))
            {
                return TypeDocument.ReportMessage;
            }
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, UnreadReport.Category.OID))
            {
                return TypeDocument.ReportMessage;
            }
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, DeliveryReport. Category.OID))
            {
                return TypeDocument.ReportMessage;
            }
            if (_Session.ObjectDataManager.CategoriesManager.IsOrInheritedFrom(categoryID, NondeliveryReport.Category.OID))
            {
                return TypeDocument.ReportMessage;
            }

            return TypeDocument.None;
        }

    }
}
