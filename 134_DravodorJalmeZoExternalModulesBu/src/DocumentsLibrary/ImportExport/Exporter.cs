/*
 * Exports a library object and everything it owns as a set of XML files written to a new temporary
 * folder, then zips that folder and returns the archive as a read stream. Export collects the
 * library's child feeds recursively into a dictionary keyed by OID and adds every library category
 * not already reached. OrderResolver puts them in order, and each is then dispatched by its
 * ExportMethod to a category, object, folder, view or filter writer whose file name starts with
 * its position. After those come a library-links file and, for document types whose category has
 * an attribute named "Library", a document-type file plus one file per calculated field,
 * continuing the numbering. The file names are collected in a Sequence saved as SchemaOrder.xml,
 * and when SchemaGroupOID and SchemaGroupName are both set, the root tag of each written file is
 * rewritten with group and schema metadata.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;

using CategoryTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags;
using ObjectTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema.PropertyTags;
using VirtualContainerTags = Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema.PropertyTags;
using DS;
using Dravodor.JalmeZo.ApplicationServer;
using Dravodor.JalmeZo.ApplicationServer.IO;
using Dravodor.JalmeZo.ApplicationServer.Converters;
using StreamCopy = Dravodor.JalmeZo.ApplicationServer.Converters.StreamCopy;
using OID = DS.OID;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers;
using Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.VirtualContainers.Schema;
using Dravodor.JalmeZo.ExternalModules.BusinessLogic.Schema;
using Dravodor.TemplateLibrary;
using Dravodor.TemplateLibrary.IO;

namespace Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport
{
    /// <summary>
    /// класс для трансфера библиотеки на другую базу
    /// </summary>
    internal class Exporter
    {
        //---resourse's paths

        private const string CATEGORY_NAME = "CATEGORY_NAME";
        /// <summary>
        /// Placeholder tokens in the embedded XML templates, swapped in with plain String.Replace.
        /// Each later Replace also scans text inserted by earlier ones, and no token here is a
        /// substring of another token replaced in the same method.
        /// </summary>
        private const string OBJECT_ID = "OBJECT_ID";
        private const string LIBRARY_ID = "LIBRARY_ID";
        private const string FOLDER_TYPE_ID = "FOLDER_TYPE_ID";
        private const string FORMULA = "FORMULA";
        //---библиотека
        //LibraryLink on Library
        private const string XML_LIBRARY_CATEGORY_NAME = "LIBRARY CATEGORY NAME";
        /// <summary>
        /// Library tokens contain spaces rather than underscores and are replaced only in the
        /// library-links template.
        /// </summary>
        private const string XML_LIBRARY_OBJECT_ID = "LIBRARY OBJECT ID";
        //--папки
        //Folder
        private const string FOLDER_CATEGORY_PARENT_NAME = "CATEGORY_NAME";
        /// <summary>
        /// Same text as CATEGORY_NAME and OBJECT_ID, so they match the same placeholder in the
        /// folder template.
        /// </summary>
        private const string FOLDER_OBJECT_ID = "OBJECT_ID";
        private const string FOLDER_FOLDER_ID = "FOLDER_ID";
        /// <summary>
        /// Filled with the unique name of the folder's own category, while CATEGORY_NAME receives
        /// the parent's category name.
        /// </summary>
        private const string CATEGORY_FOLDER_NAME = "CATEGORY_FOLDER_NAME";
        private const string DISPLAY_NAME_FOLDER = "DISPLAY_NAME_FOLDER";
        //---виды
        //View
        private const string VIEW_CATEGORY_NAME = "CATEGORY_NAME";
        private const string VIEW_OBJECT_ID = "OBJECT_ID";
        private const string VIEW_VIEW_ID = "VIEW_ID";
        private const string VIEW_CATEGORY_VIEW_NAME = "CATEGORY_VIEW_NAME";
        private const string VIEW_DISPLAY_VIEW_NAME = "DISPLAY_VIEW_NAME";
        /// <summary>
        /// Replaced with bool.ToString(), so the template receives "True" or "False".
        /// </summary>
        private const string VIEW_IS_DEFAULT_VIEW = "IS_DEFAULT_VIEW";
        private const string VIEW_PR_MESSAGE_CLASS = "PR_MESSAGE_CLASS_VALUE";
        private const string VIEW_CONTAINER_TAG = "CONTAINER_TAG";
        /// <summary>
        /// Replaced with the Base64 form of the whole view body stream.
        /// </summary>
        private const string VIEW_BINARY_DATE_VALUE = "BINARY_DATE_VALUE";
        //--фильтры
        //Filters
        private const string FILTER_CATEGORY_NAME = "CATEGORY_NAME";
        private const string FILTER_OBJECT_ID = "OBJECT_ID";
        private const string FILTER_FILTER_ID = "FILTER_ID";
        private const string CATEGORY_FILTER_NAME = "CATEGORY_FILTER_NAME";
        private const string FILTER_ENABLE_OBJECT_CREATION = "ENABLE_OBJECT_CREATION";
        private const string FILTER_VIRTUAL_CONTAINER_TAG = "VIRTUAL_CONTAINER_TAG";
        private const string DISPLAY_NAME_FILTER = "DISPLAY_NAME_FILTER";
        /// <summary>
        /// Replaced with the Base64 form of the filter restriction binary stream.
        /// </summary>
        private const string FILTER_RESTRICTION = "RESTRICTION";
        /// <summary>
        /// These two tokens are replaced either with a whole ReferenceProperty XML fragment or with
        /// a bare newline when the property is absent.
        /// </summary>
        private const string SOURCE_OBJECTS_WITHOUT_CHILDREN_PROCESSING = "SOURCE_OBJECTS_WITHOUT_CHILDREN_PROCESSING";
        private const string SOURCE_OBJECTS_WITH_CHILDREN_PROCESSING = "SOURCE_OBJECTS_WITH_CHILDREN_PROCESSING";

        //дискриминаторы значений свойств и код ошибки "не найдено"
        private const int PT_ERROR = 10;
        private const int PT_BINARY = 258;
        private const int E_NOT_FOUND = -2147220731;

        /// <summary>
        /// Both deployers are fetched from the session once, in the constructor, and then reused
        /// for every file.
        /// </summary>
        private ApplicationServer.ObjectDataManagment.Categories.IDeployer _CategoryDeployer;
        private ISession _Session;
        /// <summary>
        /// Shared across all object exports. _ExportObject resets Flags, MaxDeepLevel and the
        /// exclusion list before each call, so one object's settings never carry over to the next.
        /// </summary>
        private IXmlObjectDeployer _ObjectDeployer;
        private DS.OID _LibraryOID; // must export Library object
        /// <summary>
        /// Requested together for each document-type attribute when looking for calculated fields.
        /// Their order in the request decides the slot order of the returned properties.
        /// </summary>
        private DS.TPropertyTag _DEPENDS_ON_CALCULATED_TAG = PropertyTag.FromUInt32(0x9A001F00);
        private DS.TPropertyTag _FORMULA_TAG = PropertyTag.FromUInt32(0x9A01001E);
        /// <summary>
        /// Requested as the third property of a view, and its value fills the
        /// PR_MESSAGE_CLASS_VALUE placeholder.
        /// </summary>
        private readonly DS.TPropertyTag _MessageClassTag = PropertyTag.FromInt32(0x001A001E);

        /// <summary>
        /// конструктор
        /// </summary>
        /// <param name="session">сесия</param>
        /// <param name="libraryOID">OID библиотеки, которую требуем экспортировать</param>
        public Exporter(ISession session, DS.OID libraryOID)
        {
            // The session is dereferenced on the next lines, so a null session fails here with
            // NullReferenceException.
            _Session = session;
            _LibraryOID = libraryOID;
            _ObjectDeployer = _Session.ObjectDataManager.XmlObjectDeployer;
            _CategoryDeployer = _Session.ObjectDataManager.CategoriesManager.Deployer;
        }

        /// <summary>
        /// метод экспорта
        /// </summary>
        /// <returns>поток, содержащий сжатые xml</returns>
        public StreamEx Export()
        {
            // The same host is handed to the library feed and to every Category built below, and
            // its LibraryCategories map is read after the child walk has run.
            ExportHost host = new ExportHost(_LibraryOID, _Session);

            // most part of objects are owns by object library
            Library current_lib = new Library(_LibraryOID, _Session, host);
            // The OID equality comparer makes an object reached along several parent paths land in
            // one entry.
            Dictionary<DS.OID, IDependenceFeed> allObjects = new Dictionary<DS.OID, IDependenceFeed>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            // Depth-first walk that fills allObjects, starting from the library itself.
            _GetAllChildObjects(current_lib, allObjects);

            // Library categories not met during the child walk are added as Category feeds, so
            // each category is exported exactly once.
            foreach (var catKvp in host.LibraryCategories)
            {
                DS.OID catOID = catKvp.Key;
                if (!allObjects.ContainsKey(catOID))
                {
                    Category cat = new Category(catOID, _Session, host);
                    allObjects[catOID] = cat;
                }
            }

            // Dictionary order carries no meaning, which is why the feeds go through OrderResolver
            // next.
            var unordered = allObjects.GetValueArray();

            // The position of a feed in the returned array becomes its file-name prefix and its
            // place in SchemaOrder.xml.
            OrderResolver resolver = new OrderResolver(_Session,  unordered);
            IDependenceFeed[] arr = resolver.GetOrdered();


            Sequence sequence = new Sequence();
            // A fresh temporary folder holds every file of this export, and the zip is built from
            // its top level.
            DirectoryInfo tempDir = new DirectoryInfo(TempFolder.CreateTempFolder("Dravodor-On-Line", "LibraryImportExport"));
            for (int i = 0; i < arr.Length; i++)
            {
                // Every ordered feed must implement IExportToXML, otherwise the cast throws
                // InvalidCastException.
                IExportToXML currentObj = (IExportToXML)arr[i];
                // When ExportMethod matches none of the five branches, fileName stays null and
                // nothing is recorded, but index i is still used up, so prefixes can have gaps.
                string fileName = null;
                if (currentObj.ExportMethod == ExportMethod.Category)
                {
                    fileName = _ExportCategory(currentObj, i, tempDir.FullName);
                }
                else if (currentObj.ExportMethod == ExportMethod.Object)
                {
                    fileName = _ExportObject(currentObj, i, tempDir.FullName);
                }
                else if (currentObj.ExportMethod == ExportMethod.Folder)
                {
                    fileName = _ExportFolder(currentObj, i, tempDir.FullName);
                }
                else if (currentObj.ExportMethod == ExportMethod.View)
                {
                    fileName = _ExportView(currentObj, i, tempDir.FullName);
                }
                else if (currentObj.ExportMethod == ExportMethod.Filter)
                {
                    fileName = _ExportFilter(currentObj, i, tempDir.FullName);
                }

                // Only writers that produced a name add to the processing order. Each name is a
                // bare file name, relative to the archive root.
                if (!string.IsNullOrWhiteSpace(fileName))
                {
                    sequence.Settings.Add(fileName);
                }
            }

            // Numbering continues after the ordered objects. For example, with 5 ordered feeds
            // (prefixes 0–4) the library-links file gets 5 and the first document-type file gets
            // 6.
            int countLibraryFiles = arr.Length;

            //добавить ссылки на ид. объекта библиотеки
            DS.OID[] catForAddRef;

            // The keys of host.LibraryCategories are the document types that the library links to.
            catForAddRef = host.LibraryCategories.GetKeyArray();

            // The links file references every key from catForAddRef, whichever way its category is
            // flagged below.
            string xmlLibraryLinks = _CreateDocTypeLinks(countLibraryFiles, tempDir.FullName, current_lib.CategoryName, current_lib.ID, catForAddRef);
            sequence.Settings.Add(xmlLibraryLinks);

            // The result is parallel to catForAddRef by index: cat_catForAddRef[i] is the category
            // of catForAddRef[i]. The loop below relies on this pairing.
            DS.OID[] cat_catForAddRef = _Session.ObjectDataManager.CategoriesManager.GetObjectsCategory(catForAddRef);
            // Keyed by category, so several document types sharing one category collapse into a
            // single entry, and a single check covers all of them.
            Dictionary<DS.OID, bool> dict_LibsToAddRef = new Dictionary<DS.OID, bool>(ApplicationServer.Converters.OID.EqualityComparer.Instance);
            dict_LibsToAddRef.FillDictionary(cat_catForAddRef);

            // Sets the flag to true for every category that has an attribute named "Library".
            _DetectLibraryLink(dict_LibsToAddRef);

            //----добавляем линки
            for (int i = 0; i < catForAddRef.Length; i++)
            {
                DS.OID docType = catForAddRef[i];
                DS.OID cat_DocType = cat_catForAddRef[i];
                // Only document types whose category was flagged get their own document-type and
                // calculated-field files.
                if (dict_LibsToAddRef[cat_DocType]) //добавляем к классам, которые должны
                {
                    // The counter is incremented before use, so the document-type file takes the
                    // next free number after the previous file.
                    countLibraryFiles++;
                    // Every key of LibraryCategories was put into allObjects earlier in Export, so
                    // this lookup finds a feed.
                    IDependenceFeed objFeed = allObjects[docType];
                    string xmlObjectDocType = _CreateObjectDocTypeXML(countLibraryFiles, tempDir.FullName, objFeed, current_lib.ID);
                    sequence.Settings.Add(xmlObjectDocType);
                    // Returns the last number used. For example, starting at 6 with two calculated
                    // fields, files 7 and 8 are written and 8 comes back, so the next document
                    // type gets 9.
                    countLibraryFiles = _CreateCalculatedFieldsXMLs(countLibraryFiles, tempDir.FullName, objFeed.ID, sequence.Settings);
                }
            }


            // SchemaOrder.xml is not listed in the sequence itself, but it sits in the same folder
            // and is therefore zipped with the rest.
            string fileNameList = tempDir.FullName + "\\SchemaOrder.xml";
            //запись файла очерёдности обработки схем
            var xmlserializer = new XmlSerializer(typeof(Sequence));
            // The writer must be closed before compression so that the serialized order is fully
            // flushed to disk when the folder is zipped.
            var writer = new StreamWriter(fileNameList);
            xmlserializer.Serialize(writer, sequence);
            writer.Close();

            // Zips every file written above.
            return _Compression(tempDir.FullName);
        }

        /// <summary>
        /// Writes one calculated-field file for each attribute of the document type that carries
        /// both the depends-on and formula properties. The names are added to the shared sequence,
        /// and the last index used is returned.
        /// </summary>
        private int _CreateCalculatedFieldsXMLs(int index, string path, DS.OID documentTypeID, List<string> sequence)
        {
            int result = index;
            DS.OID[] docTypeAttributesOID = _Session.ObjectDataManager.CategoriesManager.GetAttributes(documentTypeID, false);
            // With no attributes the index comes back unchanged, so the caller's numbering is not
            // advanced.
            if ((docTypeAttributesOID == null) || (docTypeAttributesOID.Length == 0))
            {
                return result;
            }

            // One row per attribute, in the same order as docTypeAttributesOID. Within a row, slot
            // 0 holds the depends-on property and slot 1 holds the formula, following the order of
            // the tags.
            DS.ObjectProperty[][] attributesPropsCollection = _Session.ObjectDataManager.GetProperties(docTypeAttributesOID,
                                                            new DS.TPropertyTag[] { _DEPENDS_ON_CALCULATED_TAG, 
                                                                                    _FORMULA_TAG });

            for (int i = 0; i < docTypeAttributesOID.Length; i++)
            {
                // An attribute is written only when both slots carry the requested tags. Otherwise
                // it is skipped without using up an index.
                if ((attributesPropsCollection[i] != null) && (attributesPropsCollection[i].Length > 0) &&
                    (attributesPropsCollection[i][0].PropertyTag.IsEquals(_DEPENDS_ON_CALCULATED_TAG)) &&
                    (attributesPropsCollection[i][1].PropertyTag.IsEquals(_FORMULA_TAG)))
                {
                    DS.OID[] dependFields = attributesPropsCollection[i][0].Value.GetMVoidVal();
                    string formula = attributesPropsCollection[i][1].Value.GetstrVal();

                    // The index is raised only for an attribute that is actually written, keeping
                    // file numbers consecutive.
                    result++;
                    string currentFileName = _CreateObjectCalculatedFieldsXML(result, path, docTypeAttributesOID[i],
                                                                    dependFields, formula);

                    sequence.Add(currentFileName);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds one calculated-field dump from the embedded template. It fills in the field's
        /// category name and OID, sets the Formula value, and adds one Reference element under
        /// "Depends on" for each dependent field.
        /// </summary>
        private string _CreateObjectCalculatedFieldsXML(int index, string path, DS.OID fieldID, DS.OID[] dependFields, string formula)
        {
            string resValue = string.Empty;

            // GetManifestResourceStream returns null for a name that does not match an embedded
            // resource, and StreamReader then throws ArgumentNullException. The name must match
            // the template's manifest resource name exactly.
            using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport.Object_CalculatedField.xml")))
            {
                resValue = sr.ReadToEnd();
            }

            // The feed is built without a host and only serves to look up the field's category
            // name.
            BaseDependenceFeed objFeed = new BaseDependenceFeed(fieldID, _Session, null);            
            resValue = resValue.Replace(CATEGORY_NAME, objFeed.CategoryName);
            resValue = resValue.Replace(OBJECT_ID, fieldID.ToStringRepresentation());

            // For example, index 7 gives "7_Object_CalculatedField_<field OID>.xml".
            string fileName = index.ToString() + "_Object_CalculatedField_" + fieldID.ToStringRepresentation() + ".xml";
            string fullPath = Path.Combine(path, fileName);

            XmlDocument docXml = new XmlDocument();
            docXml.LoadXml(resValue);

            // The formula is set through the DOM attribute rather than by text replacement, so
            // XmlDocument escapes any markup characters it contains.
            XmlNode node = docXml.SelectSingleNode("ObjectDump/ObjectDatas/ObjectData/Properties/SimpleProperty[@Name=\"Formula\"]");
            if (node != null)
            {
                XmlAttribute attr = node.Attributes["Value"];
                if (attr != null)
                {
                    attr.Value = formula;
                }
            }

            // If the template has no such Values node, the file is saved without any dependency
            // references.
            string xpathToNode = "ObjectDump/ParentObjectContainers/ParentObjectContainer/References/ReferenceProperty[@Name=\"Depends on\"]/Values";
            XmlNode dependFieldNode = docXml.SelectSingleNode(xpathToNode);
            if (dependFieldNode != null)
            {
                for (int i = 0; i < dependFields.Length; i++)
                {
                    XmlElement refXml = docXml.CreateElement("Reference");
                    XmlAttribute attrr = docXml.CreateAttribute("Value");
                    attrr.Value = dependFields[i].ToStringRepresentation();
                    refXml.Attributes.Append(attrr);

                    dependFieldNode.AppendChild(refXml);
                }
            }

            // The document is saved before the header rewrite, because _SetObjectSchemaVersion
            // works on the file on disk.
            docXml.Save(fullPath);

            _SetObjectSchemaVersion(fieldID, fullPath);

            return fileName;
        }

        /// <summary>
        /// Builds the document-type dump from the embedded template. It fills the category, object,
        /// library and folder-type tokens, adds LinksExist data and LinksData binaries for the
        /// attributes, then adds the card settings binary of the document type itself.
        /// </summary>
        private string _CreateObjectDocTypeXML(int index, string path, IDependenceFeed objFeed, DS.OID libraryID)
        {
            string resValue = string.Empty;

            using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport.Object_DocType.xml")))
            {
                resValue = sr.ReadToEnd();
            }
            // objFeed must implement IDocumentType, otherwise the cast throws
            // InvalidCastException.
            IDocumentType docType = (IDocumentType)objFeed;
            resValue = resValue.Replace(CATEGORY_NAME, objFeed.CategoryName);
            resValue = resValue.Replace(OBJECT_ID, objFeed.ID.ToStringRepresentation());
            resValue = resValue.Replace(LIBRARY_ID, libraryID.ToStringRepresentation());
            // The folder-type text is inserted even when it is empty. The reference that holds it
            // is then removed just below in that case.
            resValue = resValue.Replace(FOLDER_TYPE_ID, docType.FolderType.ToStringRepresentation());

            //---массив аттрибутов в виде .xml
            string fileName = index.ToString() + "_Object_DocType_" + objFeed.ID.ToStringRepresentation() + ".xml";
            string fullPath = Path.Combine(path, fileName);

            XmlDocument docXml = new XmlDocument();
            docXml.LoadXml(resValue);
            // When the document type has no folder type, the whole "Folder type" reference
            // property is removed, so the file carries no reference with an empty value.
            if (docType.FolderType.IsEmptyOrUnspecified())
            {
                string xpathToNode = "ObjectDump/ParentObjectContainers/ParentObjectContainer/References/ReferenceProperty[@Name=\"Folder type\"]";
                XmlNode node = docXml.SelectSingleNode(xpathToNode);
                if (node != null)
                {
                    node.ParentNode.RemoveChild(node);
                }
            }

            // Attributes
            DS.OID[] attributesID = _Session.ObjectDataManager.CategoriesManager.GetAttributes(objFeed.ID, false);
            // Without attributes, only the card settings are added to the dump.
            if ((attributesID != null) && (attributesID.Length > 0))
            {
                // Slot 0 of each row is LinksData and slot 1 is LinksExist, following this order.
                DS.TPropertyTag[] propTags = new DS.TPropertyTag[] { DocumentTypeField.Attributes.LinksData.Tag, DocumentTypeField.Attributes.LinksExist.Tag };
                DS.ObjectProperty[][] propsArr = _Session.ObjectDataManager.GetProperties(attributesID, propTags);
                if ((propsArr != null) && (propsArr.Length > 0))
                {
                    for (int i = 0; i < propsArr.Length; i++)
                    {
                        // The only attributes skipped here are those whose LinksData slot holds an
                        // error code other than E_NOT_FOUND.
                        if ((propsArr[i][0].Value.Discriminator == PT_BINARY) ||
                            (propsArr[i][0].Value.Discriminator != PT_ERROR) ||
                            (propsArr[i][0].Value.GetlErr() == E_NOT_FOUND))
                        {
                            // When LinksExist is present, a separate ObjectData entry is added for
                            // the attribute. It holds the unique name of the attribute's category,
                            // the attribute OID and a LinksExist SimpleProperty.
                            if (PropertyTag.Equals(propsArr[i][1].PropertyTag, DocumentTypeField.Attributes.LinksExist.Tag))
                            {
                                XmlNode nodeObjectDatas = docXml.SelectSingleNode("ObjectDump/ObjectDatas");
                                if (nodeObjectDatas != null)
                                {
                                    XmlElement newObjData = docXml.CreateElement("ObjectData");
                                    XmlElement nodeCatNameObj = docXml.CreateElement("CategoryName");
                                    // The category name comes from the attribute's own category,
                                    // not from the document type's category.
                                    DS.OID fieldCat = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(attributesID[i]);
                                    DS.ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(fieldCat, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName);
                                    nodeCatNameObj.InnerText = props[0].Value.GetwstrVal();
                                    newObjData.AppendChild(nodeCatNameObj);
                                    XmlElement nodeObjID = docXml.CreateElement("ObjectID");
                                    nodeObjID.InnerText = attributesID[i].ToStringRepresentation();
                                    newObjData.AppendChild(nodeObjID);
                                    XmlElement nodeProperties = docXml.CreateElement("Properties");
                                    newObjData.AppendChild(nodeProperties);
                                    XmlElement nodSimpleProperty = docXml.CreateElement("SimpleProperty");
                                    XmlAttribute attrName = docXml.CreateAttribute("Name");
                                    attrName.Value = "LinksExist";
                                    nodSimpleProperty.Attributes.Append(attrName);
                                    XmlAttribute attrDiscriminator = docXml.CreateAttribute("Discriminator");
                                    attrDiscriminator.Value = "11";
                                    nodSimpleProperty.Attributes.Append(attrDiscriminator);
                                    XmlAttribute attrValueLinkExist = docXml.CreateAttribute("Value");
                                    // bool.ToString() writes "True" or "False" into the Value
                                    // attribute.
                                    attrValueLinkExist.Value = propsArr[i][1].Value.GetbVal().ToString();
                                    nodSimpleProperty.Attributes.Append(attrValueLinkExist);

                                    nodeProperties.AppendChild(nodSimpleProperty);
                                    nodeObjectDatas.AppendChild(newObjData);
                                }
                            }

                            // The LinksData binary is attempted for every attribute that passed
                            // the check, whether or not LinksExist was present. Empty values add
                            // nothing, and a template without BinaryDatas throws.
                            _AddBinaryDataElement(docXml, attributesID[i], DocumentTypeField.Attributes.LinksData.Tag, "LinksData", objFeed.CategoryName);
                        }
                    }
                }
            }

            // Adds the public fields card settings of the document type as one more BinaryData
            // entry.
            _FillDocumentCardViewSettings(objFeed, docXml);

            docXml.Save(fullPath);

            // The header is stamped with the library OID, so every document-type file gets the
            // same schema-name.
            _SetObjectSchemaVersion(libraryID, fullPath);

            return fileName;
        }

        /// <summary>
        /// Adds the document type's public fields card settings as a binary entry, returning early
        /// when no property row comes back.
        /// </summary>
        private void _FillDocumentCardViewSettings(IDependenceFeed objFeed, XmlDocument xmlDoc)
        {
            DS.TPropertyTag[] propTags = new DS.TPropertyTag[] { DocumentType.Attributes.PublicFieldsCardSettings.Tag };
            DS.ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(objFeed.ID, propTags);

            if ((props == null) || (props.Length == 0))
            {
                return;
            }

            // _AddBinaryDataElement reads the property again itself. The fetch above only decides
            // whether to call it.
            _AddBinaryDataElement(xmlDoc, objFeed.ID, DocumentType.Attributes.PublicFieldsCardSettings.Tag, "Public fields card settings",
                objFeed.CategoryName);
        }

        /// <summary>
        /// Appends a BinaryData element holding the property value in Base64 under
        /// ObjectDump/BinaryDatas. The value is read inline, or through a binary stream when the
        /// inline read reports E_NOT_FOUND. categoryName is used only in the exception text.
        /// </summary>
        private void _AddBinaryDataElement(XmlDocument xmlDoc, DS.OID objectOID, DS.TPropertyTag attributeTag, string attributeName, string categoryName)
        {
            XmlNode nodeBinaryDatas = xmlDoc.SelectSingleNode("ObjectDump/BinaryDatas");
            // A missing BinaryDatas node stops the export with ApplicationException before any
            // property is read.
            if (nodeBinaryDatas == null)
            {
                throw new ApplicationException(string.Format(Resources.NotBinaryDatas, categoryName));
            }

            byte[] binValue = null;
            DS.TPropertyTag[] propTags = new DS.TPropertyTag[] { attributeTag };
            DS.ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(objectOID, propTags);
            if (props == null)
            {
                throw new ApplicationException(string.Format("ObjectNotExists {0}", objectOID.ToStringRepresentation()));
            }

            // A matching tag in the slot means the value came back inline.
            if (props[0].PropertyTag.IsEquals(attributeTag))
            {
                binValue = props[0].Value.GetbinVal();
            }
            else
            {
                // Only E_NOT_FOUND falls back to the stream. Any other error leaves binValue null,
                // and nothing is appended.
                if ((props[0].Value.Discriminator == PT_ERROR) && (props[0].Value.GetlErr() == E_NOT_FOUND))
                {
                    using (StreamEx newStream = _Session.ObjectDataManager.UpdateBinaryStream(objectOID, attributeTag, BinaryStreamAccessMode.Read))
                    {
                        using (MemoryStream memStream = new MemoryStream())
                        {
                            // Copies in 64 * 1024 = 65536-byte chunks into memory, then takes the
                            // whole buffer as the value.
                            StreamCopy.Perform(newStream, memStream, 64 * 1024);
                            binValue = memStream.ToArray();
                        }                            
                    }
                }
            }

            // Null or zero-length values add no element, so properties without content leave no
            // empty BinaryData entry.
            if ((binValue == null) || (binValue.Length == 0))
            {
                return;
            }

            XmlElement xmlRoot = xmlDoc.CreateElement("BinaryData");
            XmlAttribute xmlAttr = xmlDoc.CreateAttribute("ObjectID");
            xmlAttr.Value = objectOID.ToStringRepresentation();
            xmlRoot.Attributes.Append(xmlAttr);
            // The CategoryName attribute is the unique name of the object's own category, looked
            // up again here, not the categoryName argument.
            XmlAttribute xmlAttrCategoryName = xmlDoc.CreateAttribute("CategoryName");
            DS.OID cat = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(objectOID);
            DS.TPropertyTag[] catTags = new DS.TPropertyTag[] { CategoryTags.UniqueName };
            DS.ObjectProperty[] catProps = _Session.ObjectDataManager.GetProperties(cat, catTags);
            xmlAttrCategoryName.Value = catProps[0].Value.GetwstrVal();
            xmlRoot.Attributes.Append(xmlAttrCategoryName);
            XmlAttribute xmlAttrAttributeName = xmlDoc.CreateAttribute("AttributeName");
            xmlAttrAttributeName.Value = attributeName;
            xmlRoot.Attributes.Append(xmlAttrAttributeName);
            // Base64 keeps the binary safe as element text.
            xmlRoot.InnerText = Convert.ToBase64String(binValue);
            nodeBinaryDatas.AppendChild(xmlRoot);
        }

        /// <summary>
        /// Writes the library-links dump. It fills in the library's category name and OID, then
        /// adds one non-child Reference for each document type under the library's "Document types"
        /// values.
        /// </summary>
        private string _CreateDocTypeLinks(int index, string path, string libraryCategoryName, DS.OID libraryID, DS.OID[] categoriesForAddRef)
        {
            // For example, index 5 gives "5_Object_LibraryLinks.xml".
            string fileName = string.Format("{0}_Object_LibraryLinks.xml", index);
            string fullPath = Path.Combine(path, fileName);

            string resValue = string.Empty;

            using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport.Object_LibraryLinks.xml")))
            {
                resValue = sr.ReadToEnd();
            }

            resValue = resValue.Replace(XML_LIBRARY_CATEGORY_NAME, libraryCategoryName);
            resValue = resValue.Replace(XML_LIBRARY_OBJECT_ID, libraryID.ToStringRepresentation());

            XmlDocument docXml = new XmlDocument();
            docXml.LoadXml(resValue);

            // Selects the ParentObjectContainer whose CategoryName child equals the library's
            // category name. If there is none, the file is saved without any references.
            string xpath = string.Format("ObjectDump/ParentObjectContainers/ParentObjectContainer[CategoryName=\"{0}\"]", libraryCategoryName);
            XmlNode nodeLib = docXml.SelectSingleNode(xpath);
            if (nodeLib != null)
            {
                string xpathTo = "References/ReferenceProperty[@Name=\"Document types\"]/Values";
                XmlNode nodeRef = nodeLib.SelectSingleNode(xpathTo);
                if (nodeRef != null)
                {
                    for (int i = 0; i < categoriesForAddRef.Length; i++)
                    {
                        XmlElement eleRef = docXml.CreateElement("Reference");

                        XmlAttribute attrChild = docXml.CreateAttribute("Child");
                        XmlAttribute attrVal = docXml.CreateAttribute("Value");

                        // Child is set to "false" for every reference written here.
                        attrChild.Value = "false";
                        attrVal.Value = categoriesForAddRef[i].ToStringRepresentation();

                        eleRef.Attributes.Append(attrChild);
                        eleRef.Attributes.Append(attrVal);

                        nodeRef.AppendChild(eleRef);
                    }
                }
            }

            docXml.Save(fullPath);

            _SetObjectSchemaVersion(libraryID, fullPath);

            return fileName;
        }

        /// <summary>
        /// Marks a category true when any of its attribute descriptions is named exactly "Library".
        /// The match is case-sensitive and uses the first hit. No entry is ever set to false.
        /// </summary>
        private void _DetectLibraryLink(Dictionary<DS.OID, bool> catTypesNeedToAddRef)
        {
            // The loop runs over a copied key array, so values can be written back to the
            // dictionary without using the dictionary's own enumerator.
            DS.OID[] arrCatDocTypeToAddRef = catTypesNeedToAddRef.GetKeyArray();
            foreach (DS.OID catDocType in arrCatDocTypeToAddRef) //циклом по ид. схемам документов
            {
                // One request is made per category, asking for all description fields, although
                // only Name is checked.
                AttributeDescription[] attrsOfDocType = _Session.ObjectDataManager.CategoriesManager.GetCategoriesAttributeDescriptions(new DS.OID[] { catDocType }, AttributeDescription.Fields.All);
                if (attrsOfDocType != null)
                {
                    for (int j = 0; j < attrsOfDocType.Length; j++)
                    {
                        AttributeDescription currentAttrDocType = attrsOfDocType[j];//по аттрибутам - узнаем является ли ссылкой на библиотеку
                        if ((currentAttrDocType != null) && (currentAttrDocType.Name == "Library"))
                        {
                            catTypesNeedToAddRef[catDocType] = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Depth-first collection of a feed and all its descendants into resultDict.
        /// </summary>
        private void _GetAllChildObjects(IDependenceFeed startFeed, Dictionary<DS.OID, IDependenceFeed> resultDict)
        {
            // An OID already in the result stops the descent. This handles shared children and
            // cycles, and the first feed seen for an OID is kept.
            if (resultDict.ContainsKey(startFeed.ID))
            {
                return;
            }

            resultDict[startFeed.ID] = startFeed;

            var childFeeds = startFeed.ChildObjects;

            // Feeds without children end the branch.
            if (childFeeds == null)
            {
                return;
            }

            foreach (var kvp in childFeeds)
            {
                _GetAllChildObjects(kvp.Value, resultDict);
            }
        }

        //сжатие всех xml
        private StreamEx _Compression(string nameDirectory)
        {
            // Zips the top-level files of the folder, without subfolders, into a flat archive
            // named after the folder with ".zip" appended and placed beside it. The archive is
            // returned opened for reading.
            DirectoryInfo directory = new DirectoryInfo(nameDirectory);
            FileInfo[] files = directory.GetFiles();

            using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(nameDirectory + ".zip"))
            {
                for (int i = 0; i < files.Length; i++)
                {
                    // An empty archive directory puts every file at the root, which matches the
                    // bare names listed in SchemaOrder.xml.
                    zip.AddFile(files[i].FullName, "");
                }

                zip.Save();
                // The zip file is reopened after Save. Disposing ZipFile on return leaves this
                // read stream open, and the caller owns it.
                return new StreamExWrapper(new BufferedStream(File.Open(zip.Name, FileMode.Open, FileAccess.Read)));
            }
        }

        //выгрузка кат.папок в xml
        private string _ExportCategory(IExportToXML objectForExport, int index, string path)
        {
            // The name uses a double underscore and the converter's OID text. For example, index 0
            // gives "0_Category__<OID>.xml".
            string fileName = index.ToString() + "_Category__" + ApplicationServer.Converters.OID.ToString(objectForExport.ID) + ".xml";
            string f = path + "\\" + fileName;

            using (Stream fTarget = File.Open(f, FileMode.Create, FileAccess.Write))
            {
                using (StreamEx ssTargetinWrapper = new StreamExWrapper(new BufferedStream(fTarget)))
                {
                    // Exports only this one category, without its dependencies. Categories it
                    // depends on are expected to appear as separate entries in the order.
                    _CategoryDeployer.Export(ssTargetinWrapper, ExportFlags.WithoutDependencies, new DS.OID[] { objectForExport.ID });
                    // WriteDataComplete is called before the wrappers are disposed, so the whole
                    // export is finished before the header is rewritten.
                    ssTargetinWrapper.WriteDataComplete();
                }
            }

            // Runs after the file handle is closed, because the header rewrite reads and writes
            // the whole file.
            _SetCategorySchemaVersion(objectForExport.ID, f);

            return fileName;
        }

        //выгрузка объекта в xml
        private string _ExportObject(IExportToXML objectForExport, int index, string path)
        {
            string fileName = index.ToString() + "_Object_" + ApplicationServer.Converters.OID.ToString(objectForExport.ID) + ".xml";
            string f = Path.Combine(path, fileName);

            using (StreamEx ssTargetinWrapper = new StreamExWrapper(new BufferedStream(File.Open(f, FileMode.Create, FileAccess.Write))))
            {
                // Every deployer setting is assigned for each object, because _ObjectDeployer is
                // shared between calls.
                _ObjectDeployer.Flags = objectForExport.Flags;
                _ObjectDeployer.MaxDeepLevel = objectForExport.MaxDeepLevel;
                if (objectForExport.CategoryAndAttributeName != null)
                {
                    _ObjectDeployer.CategoryNameAndAttributeNamesToExclude = objectForExport.CategoryAndAttributeName;
                }
                else
                {
                    // A null exclusion list is assigned explicitly, so exclusions from an earlier
                    // object do not remain.
                    _ObjectDeployer.CategoryNameAndAttributeNamesToExclude = null;
                }

                _ObjectDeployer.Export(ssTargetinWrapper, null, new DS.OID[] { objectForExport.ID });
                // The data is completed inside the using block, before the stream is closed and
                // the header is rewritten.
                ssTargetinWrapper.WriteDataComplete();
            }

            _SetObjectSchemaVersion(objectForExport.ID, f);

            return fileName;
        }

        //выгрузка папки в xml
        private string _ExportFolder(IExportToXML objectForExport, int index, string path)
        {
            // Builds a folder dump from the embedded template. It gets the parent through
            // AccessControlManager.GetParent, then fills in the parent's category and OID, the
            // folder's OID and category, and its escaped display name.
            string resValue = string.Empty;
            using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport.Object_Folder.xml")))
            {
                resValue = sr.ReadToEnd();
            }

            DS.OID parentOID = _Session.ObjectDataManager.AccessControlManager.GetParent(objectForExport.ID);
            DS.OID parentCategoryOID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(parentOID);
            // Takes slot [0] of the result directly, so the parent's category must return its
            // unique name.
            string parentCategoryName = _Session.ObjectDataManager.GetProperties(parentCategoryOID, CategoryTags.UniqueName)[0].Value.GetwstrVal();

            DS.OID folderCategoryOID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(objectForExport.ID);
            DS.TPropertyTag[] propTagsCat = new DS.TPropertyTag[] { Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Categories.Schema.PropertyTags.UniqueName };
            DS.ObjectProperty[] propsCat = _Session.ObjectDataManager.GetProperties(folderCategoryOID, propTagsCat);

            DS.TPropertyTag[] propTags = new DS.TPropertyTag[] { ObjectTags.DisplayName };
            DS.ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(objectForExport.ID, propTags);

            // CATEGORY_NAME is replaced before CATEGORY_FOLDER_NAME. The longer token does not
            // contain the shorter one, so both placeholders survive until their own Replace.
            resValue = resValue.Replace(CATEGORY_NAME, parentCategoryName);
            resValue = resValue.Replace(OBJECT_ID, parentOID.ToStringRepresentation());
            resValue = resValue.Replace(FOLDER_FOLDER_ID, objectForExport.ID.ToStringRepresentation());
            resValue = resValue.Replace(CATEGORY_FOLDER_NAME, propsCat[0].Value.GetwstrVal());
            // The display name is escaped with SecurityElement.Escape because it is inserted as
            // raw text into XML. Category names are inserted without escaping.
            resValue = resValue.Replace(DISPLAY_NAME_FOLDER, System.Security.SecurityElement.Escape(props[0].Value.GetstrVal()));

            string fileName = index.ToString() + "_Object_Folder_" + objectForExport.ID.ToStringRepresentation() + ".xml";
            string fullPath = Path.Combine(path, fileName);

            XmlDocument docXml = new XmlDocument();
            // Parsing the substituted text checks that it is well formed, so bad markup throws
            // XmlException before any file is written.
            docXml.LoadXml(resValue);
            docXml.Save(fullPath);

            _SetObjectSchemaVersion(objectForExport.ID, fullPath);

            return fileName;
        }

        //выгрузка вида в xml
        private string _ExportView(IExportToXML objectForExport, int index, string path)
        {
            // Builds a view dump from the embedded template. It fills in the parent reference, the
            // view's category, display name, default flag, message class and container tag, plus
            // the Base64 body.
            string resValue = string.Empty;
            using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport.Object_View.xml")))
            {
                resValue = sr.ReadToEnd();
            }

            DS.OID parentOID = _Session.ObjectDataManager.AccessControlManager.GetParent(objectForExport.ID);
            DS.OID parentCategoryOID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(parentOID);
            string parentCategoryName = _Session.ObjectDataManager.GetProperties(parentCategoryOID, CategoryTags.UniqueName)[0].Value.GetwstrVal();

            DS.OID viewCategoryOID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(objectForExport.ID);
            string viewCategoryName = _Session.ObjectDataManager.GetProperties(viewCategoryOID, CategoryTags.UniqueName)[0].Value.GetwstrVal();

            DS.TPropertyTag[] propTags = new DS.TPropertyTag[] { ObjectTags.DisplayName, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag, _MessageClassTag, 
                                                                    StoredView.Attributes.ContainerTag.Tag };
            // Slots follow the order of the tags: display name, default view, message class,
            // container tag. Each slot is checked against its requested tag before use.
            DS.ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(objectForExport.ID, propTags);

            // A property that did not come back leaves its default: an empty string, false or 0.
            string displayViewName = string.Empty;
            if (props[0].PropertyTag.IsEquals(ObjectTags.DisplayName))
            {
                displayViewName = props[0].Value.GetstrVal();
            }

            bool isDefaultView = false;
            if (props[1].PropertyTag.IsEquals(Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.DefaultView.Tag))
            {
                isDefaultView = props[1].Value.GetbVal();
            }

            string prMessageClass = string.Empty;
            if (props[2].PropertyTag.IsEquals(_MessageClassTag))
            {
                prMessageClass = props[2].Value.GetstrVal();
            }

            long containerTag = 0;
            if (props[3].PropertyTag.IsEquals(StoredView.Attributes.ContainerTag.Tag))
            {
                containerTag = props[3].Value.GetlVal();
            }

            resValue = resValue.Replace(VIEW_CATEGORY_NAME, parentCategoryName);
            resValue = resValue.Replace(VIEW_OBJECT_ID, parentOID.ToStringRepresentation());
            resValue = resValue.Replace(VIEW_VIEW_ID, objectForExport.ID.ToStringRepresentation());
            resValue = resValue.Replace(VIEW_CATEGORY_VIEW_NAME, viewCategoryName);
            resValue = resValue.Replace(VIEW_DISPLAY_VIEW_NAME, System.Security.SecurityElement.Escape(displayViewName));
            resValue = resValue.Replace(VIEW_IS_DEFAULT_VIEW, isDefaultView.ToString());
            resValue = resValue.Replace(VIEW_PR_MESSAGE_CLASS, prMessageClass);
            resValue = resValue.Replace(VIEW_CONTAINER_TAG, containerTag.ToString());
            // The body is opened read-only through UpdateBinaryStream, and the using block closes
            // it after the read.
            using (StreamEx erBinary = _Session.ObjectDataManager.UpdateBinaryStream(objectForExport.ID, Dravodor.JalmeZo.ApplicationServer.ObjectDataManagment.Views.Schema.View.Attributes.Body.Tag, BinaryStreamAccessMode.Read))
            {
                // The buffer is sized to the whole stream, and Read is called until it is filled.
                byte[] bufBinary = new byte[erBinary.Length];
                int total = 0, n;
                while (total < bufBinary.Length && (n = erBinary.Read(bufBinary, total, bufBinary.Length - total)) > 0) total += n;
                resValue = resValue.Replace(VIEW_BINARY_DATE_VALUE, Convert.ToBase64String(bufBinary));
            }

            // For example, index 3 gives "3_Object_View_<view OID>.xml".
            string fileName = index.ToString() + "_Object_View_" + objectForExport.ID.ToStringRepresentation() + ".xml";
            string fullPath = Path.Combine(path, fileName);

            XmlDocument docXml = new XmlDocument();
            docXml.LoadXml(resValue);
            docXml.Save(fullPath);

            _SetObjectSchemaVersion(objectForExport.ID, fullPath);
            
            return fileName;
        }

        //выгрузка фильтра в xml
        private string _ExportFilter(IExportToXML objectForExport, int index, string path)
        {
            // Builds a filter dump from the embedded template. It fills in the parent reference,
            // the filter's category, display name, creation flag, container tag and the two source
            // lists, plus the Base64 restriction.
            string resValue = string.Empty;
            using (StreamReader sr = new StreamReader(Assembly.GetExecutingAssembly().
                GetManifestResourceStream("Dravodor.JalmeZo.ExternalModules.BusinessLogic.DocumentsLibrary.ImportExport.Object_Filter.xml")))
            {
                resValue = sr.ReadToEnd();
            }

            DS.OID parentOID = _Session.ObjectDataManager.AccessControlManager.GetParent(objectForExport.ID);
           
            DS.OID parentCategoryOID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(parentOID);
            string parentCategoryName = _Session.ObjectDataManager.GetProperties(parentCategoryOID, CategoryTags.UniqueName)[0].Value.GetwstrVal();

            DS.OID filterCategoryOID = _Session.ObjectDataManager.CategoriesManager.GetObjectCategory(objectForExport.ID);
            string filterCategoryName = _Session.ObjectDataManager.GetProperties(filterCategoryOID, CategoryTags.UniqueName)[0].Value.GetwstrVal();

            DS.TPropertyTag[] propTags = new DS.TPropertyTag[] { ObjectTags.DisplayName, 
                                                                 VirtualContainerTags.FilterEnableCreation,
                                                                 VirtualContainerTags.FilterContainerTag,
                                                                 VirtualContainerTags.FilterSourcesToNotProcessChildren,
                                                                 VirtualContainerTags.FilterSourcesToProcessChildren
                                                                };
            // Slots follow the order of the tags above. Slots 0–2 are read directly, and only
            // slots 3 and 4 are checked against their tags.
            DS.ObjectProperty[] props = _Session.ObjectDataManager.GetProperties(objectForExport.ID, propTags);

            resValue = resValue.Replace(CATEGORY_NAME, parentCategoryName);
            resValue = resValue.Replace(OBJECT_ID, parentOID.ToStringRepresentation());
            resValue = resValue.Replace(FILTER_FILTER_ID, objectForExport.ID.ToStringRepresentation());
            resValue = resValue.Replace(CATEGORY_FILTER_NAME, filterCategoryName);
            resValue = resValue.Replace(DISPLAY_NAME_FILTER, System.Security.SecurityElement.Escape(props[0].Value.GetstrVal()));            
            resValue = resValue.Replace(FILTER_ENABLE_OBJECT_CREATION, props[1].Value.GetbVal().ToString());
            resValue = resValue.Replace(FILTER_VIRTUAL_CONTAINER_TAG, props[2].Value.GetlVal().ToString());

            // Present sources become a whole ReferenceProperty fragment. For example, two OIDs
            // give a Values element with two Reference lines, and an absent property leaves only a
            // newline in place of the token.
            if (PropertyTag.Equals(props[3].PropertyTag, VirtualContainerTags.FilterSourcesToNotProcessChildren))
            {
                DS.OID[] sourcesToNotProcessChildren = props[3].Value.GetMVoidVal();
                StringBuilder sbSourcesToNotProcessChildren = new StringBuilder();
                sbSourcesToNotProcessChildren.Append("<ReferenceProperty Name=\"Source objects without children processing\">");
                sbSourcesToNotProcessChildren.Append(Environment.NewLine);
                sbSourcesToNotProcessChildren.Append("<Values>");
                sbSourcesToNotProcessChildren.Append(Environment.NewLine);
                for (int i = 0; i < sourcesToNotProcessChildren.Length; i++)
                {
                    sbSourcesToNotProcessChildren.Append(string.Format("<Reference Value=\"{0}\" />", sourcesToNotProcessChildren[i].ToStringRepresentation()));
                    sbSourcesToNotProcessChildren.Append(Environment.NewLine);
                }
                sbSourcesToNotProcessChildren.Append("</Values>");
                sbSourcesToNotProcessChildren.Append(Environment.NewLine);
                sbSourcesToNotProcessChildren.Append("</ReferenceProperty>");
                resValue = resValue.Replace(SOURCE_OBJECTS_WITHOUT_CHILDREN_PROCESSING, sbSourcesToNotProcessChildren.ToString());
            }
            else
            {
                resValue = resValue.Replace(SOURCE_OBJECTS_WITHOUT_CHILDREN_PROCESSING, Environment.NewLine);
            }

            // Same construction for the sources whose children are processed. The WITH token does
            // not occur inside the WITHOUT token, so the two replacements do not overlap.
            if (PropertyTag.Equals(props[4].PropertyTag, VirtualContainerTags.FilterSourcesToProcessChildren))
            {
                DS.OID[] sourcesToProcessChildren = props[4].Value.GetMVoidVal();
                StringBuilder sbSourcesToProcessChildren = new StringBuilder();
                sbSourcesToProcessChildren.Append("<ReferenceProperty Name=\"Source objects with children processing\">");
                sbSourcesToProcessChildren.Append(Environment.NewLine);
                sbSourcesToProcessChildren.Append("<Values>");
                sbSourcesToProcessChildren.Append(Environment.NewLine);
                for (int i = 0; i < sourcesToProcessChildren.Length; i++)
                {
                    sbSourcesToProcessChildren.Append(string.Format("<Reference Value=\"{0}\" />", sourcesToProcessChildren[i].ToStringRepresentation()));
                    sbSourcesToProcessChildren.Append(Environment.NewLine);
                }
                sbSourcesToProcessChildren.Append("</Values>");
                sbSourcesToProcessChildren.Append(Environment.NewLine);
                sbSourcesToProcessChildren.Append("</ReferenceProperty>");
                resValue = resValue.Replace(SOURCE_OBJECTS_WITH_CHILDREN_PROCESSING, sbSourcesToProcessChildren.ToString());
            }
            else
            {
                resValue = resValue.Replace(SOURCE_OBJECTS_WITH_CHILDREN_PROCESSING, Environment.NewLine);
            }

            // The restriction is read completely into a buffer sized to the stream length, as with
            // the view body.
            using (StreamEx erBinary = _Session.ObjectDataManager.UpdateBinaryStream(objectForExport.ID, VirtualContainerTags.FilterRestriction, BinaryStreamAccessMode.Read))
            {
                byte[] bufBinary = new byte[erBinary.Length];
                int total = 0, n;
                while (total < bufBinary.Length && (n = erBinary.Read(bufBinary, total, bufBinary.Length - total)) > 0) total += n;
                resValue = resValue.Replace(FILTER_RESTRICTION, Convert.ToBase64String(bufBinary));
            }

            string fileName = index.ToString() + "_Object_Filter_" + objectForExport.ID.ToStringRepresentation() + ".xml";
            string fullPath = Path.Combine(path, fileName);

            XmlDocument docXml = new XmlDocument();
            docXml.LoadXml(resValue);
            docXml.Save(fullPath);

            _SetObjectSchemaVersion(objectForExport.ID, fullPath);

            return fileName;
        }

        /// <summary>
        /// короткое имя группы схем, экспортируемых класса Library.
        /// </summary>
        public DS.OID SchemaGroupOID { get; set; }
        /// <summary>
        /// имя группы схем, экспортируемых класса Library.
        /// </summary>
        public string SchemaGroupName { get; set; }

        /// <summary>
        /// записывает в заголовок xml файла метаинформацию о категории
        /// (идентификатор группы схем, версию схемы)
        /// </summary>
        private void _SetCategorySchemaVersion(DS.OID categoryOID, string filePath)
        {
            // Does nothing unless both the group OID and name are set and a session exists. Files
            // then keep the root tag the deployer wrote.
            if (SchemaGroupOID.IsEmptyOrUnspecified() || string.IsNullOrWhiteSpace(SchemaGroupName) || (_Session == null))
            {
                return;
            }

            // Only the category's display name is needed, and it is used for schema-name.
            CategoryDescription[] catDesc = _Session.ObjectDataManager.CategoriesManager.
                                            GetCategoryDescriptions(new DS.OID[] { categoryOID }, 
                                            CategoryDescription.Fields.DisplayName,
                                            AttributeDescription.Fields.Name,
                                            false);

            // Anything other than exactly one description leaves the file unchanged.
            if ((catDesc == null) || (catDesc.Length != 1) ) //ошибка, не должно такого происходить
                {
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<ArrayOfCategoryDescriptionXml");
            sb.AppendLine("  xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"");
            sb.AppendLine("  xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"");
            sb.AppendLine(string.Empty);
            sb.AppendLine(string.Format("  group-name=\"{0}\" ", SchemaGroupName));
            sb.AppendLine(string.Format("  group-oid=\"{0}\" ", SchemaGroupOID.ToStringRepresentation()));
            // Double quotes in the display name become single quotes, so the attribute value stays
            // well formed. SchemaGroupName is inserted without such treatment.
            sb.AppendLine(string.Format("  schema-name=\"Category {0}\" ", catDesc[0].DisplayName.Replace('"', '\'')));
            sb.AppendLine(string.Format("  schema-oid=\"{0}\" ", ApplicationServer.Converters.OID.NewOID(0).ToStringRepresentation()));
            sb.AppendLine(string.Empty);
            sb.AppendLine("  schema-version=\"1.0.0.0\">");

            string fileContent = File.ReadAllText(filePath);

            // The non-greedy pattern replaces each opening tag that starts with this name with the
            // new header. Without RegexOptions.Singleline, "." does not match newlines, so the
            // original tag must sit on one line.
            fileContent = System.Text.RegularExpressions.Regex.Replace(fileContent, 
                            "<ArrayOfCategoryDescriptionXml.*?>", 
                            sb.ToString());

            // The whole file is read and rewritten in memory, which is why callers close their
            // streams before calling this.
            File.WriteAllText(filePath, fileContent);
        }

        /// <summary>
        /// записывает в заголовок xml файла метаинформацию об объекте
        /// (идентификатор группы схем, версию схемы)
        /// </summary>
        private void _SetObjectSchemaVersion(DS.OID objectOID, string filePath)
        {
            // Same gating as the category version, except that the session is not checked.
            // SchemaGroupOID and SchemaGroupName must be set before Export, because they are read
            // for every file.
            if (SchemaGroupOID.IsEmptyOrUnspecified() || string.IsNullOrWhiteSpace(SchemaGroupName))
            {
                return;
            }

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("<ObjectDump");
            sb.AppendLine("  xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"");
            sb.AppendLine("  xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"");
            sb.AppendLine(string.Empty);
            sb.AppendLine(string.Format("  group-name=\"{0}\" ", SchemaGroupName));
            sb.AppendLine(string.Format("  group-oid=\"{0}\" ", SchemaGroupOID.ToStringRepresentation()));
            // The schema name is "Object " followed by the OID text of the argument. Document-type
            // files pass the library OID here.
            sb.AppendLine(string.Format("  schema-name=\"Object {0}\" ", objectOID.ToStringRepresentation()));
            sb.AppendLine(string.Format("  schema-oid=\"{0}\" ", ApplicationServer.Converters.OID.NewOID(0).ToStringRepresentation()));
            sb.AppendLine(string.Empty);
            sb.AppendLine("  schema-version=\"1.0.0.0\">");

            string fileContent = File.ReadAllText(filePath);

            // Replaces the ObjectDump opening tag, which also must sit on one line to match. All
            // other content of the file is kept as is.
            fileContent = System.Text.RegularExpressions.Regex.Replace(fileContent,
                            "<ObjectDump.*?>",
                            sb.ToString());

            File.WriteAllText(filePath, fileContent);
        }
    }
}
